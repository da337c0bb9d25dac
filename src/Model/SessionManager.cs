/*
 * Logs a user in on a worker thread, then sets up a local folder for attachments. LoginAsync
 * checks the inputs in a fixed order and returns a LoginResult with a message at the first
 * failure. It then authenticates through a ticket service, which is created lazily and cached in
 * m_service, and makes sure a ticket sequence number is stored. Progress text passes through
 * ReportProgress to LoginProgressChanged subscribers. Attachment folder setup runs only after the
 * background work finishes, and only when the result carries a Session.
 */
using GenLib.Utils;
using System;
using System.Threading.Tasks;
using System.IO;
using System.Web;

namespace WeighbridgeModule.Model
{
    using Service;
    
    class SessionManager
    {
        private static SessionManager _instance;

        private static readonly String LogSource = "SessionManager";

        private SessionManager()
        {
        }

        /// <summary>
        /// Creates the single instance on first access, so the cached m_service is shared by every
        /// login.
        /// </summary>
        public static SessionManager Instance 
        { 
            get
            {
                if (_instance == null)
                    _instance = new SessionManager();
                return _instance;
            }
        }

        public event EventHandler<Model.DownloadManager.ProgressChangedEventArgs> LoginProgressChanged;
        private void ReportProgress(string msg)
        {
            var ev = new Model.DownloadManager.ProgressChangedEventArgs{ Message = msg };
            // Passes the event and its arguments to ThreadMarshaller.InvokeOnMainThread rather
            // than raising LoginProgressChanged from the worker thread.
            ThreadMarshaller.InvokeOnMainThread(LoginProgressChanged, this, ev);
        }
        
        /// <summary>
        /// Logins the.
        /// </summary>
        /// <returns>User.</returns>
        public async Task<LoginResult> LoginAsync(User user)
        {
            var loginResult = await Task.Run(() =>
            {
                // Artifacially slow down login so that user knows for sure that the program is actually trying to login
                System.Threading.Thread.Sleep(500);
                
                if (!Program.InstallationSettings.IsValidSiteNumber)
                {
                    return new LoginResult("Invalid Site Number. Please correct it in Settings.");
                }

                if (String.IsNullOrEmpty(user.Company))
                {
                    return new LoginResult("Company name cannot be empty.");
                }
                
                try
                {
                    // The Uri object is unused. Construction serves only as a check: a null or
                    // malformed ServerUrl throws, and any exception becomes the invalid-URL
                    // message.
                    var uri = new Uri(user.ServerUrl);
                }
                catch (Exception)
                {
                    return new LoginResult("Server URL is invalid.");
                }

                if (String.IsNullOrEmpty(user.UserName) || String.IsNullOrEmpty(user.Password))
                {
                    return new LoginResult("User name and password cannot be empty.");
                }

                if (m_service == null)
                    m_service = WeighbridgeModule.Service.ServiceFatory.GetTicketService();

                if (user.ServerIsDifferentFromLast)
                {
                    // Clear the database to Reset Ticket Seq #
                    Repository.SessionRepository.Clear();
                }

                ReportProgress( "Authenticating...");
                // ReportProgress is passed as a callback so the service can post its own progress
                // messages.
                var result = m_service.Login(user, ReportProgress);
                if(result.Succ)
                {
                    // Only Get Ticket No if the server is different or if ticket no doesn't exist
                    TicketNumber tickNumSession = null;
                    if (!user.ServerIsDifferentFromLast)
                        tickNumSession = Repository.SessionRepository.GetCurrentTicketNumber();

                    // Null here means either the server changed or no ticket number was stored
                    // yet.
                    if (tickNumSession == null)
                    {
                        ReportProgress("Getting Unique Sequence Number...");
                        int uniqueSeqNum;
                        var error = m_service.GetNewUniqueSeqNum(out uniqueSeqNum);
                        // Both conditions are required: an empty error with a sequence number of 0
                        // still fails, and the message then ends with an empty error text.
                        if (string.IsNullOrEmpty(error) && uniqueSeqNum > 0)
                        {
                            tickNumSession = Repository.SessionRepository.ResetTicketNumber(uniqueSeqNum);
                        }
                        else
                        {
                            return new LoginResult(String.Format("Failed to get Unique Sequence Number: {0}", error));
                        }
                    }
                    Logger.Info(LogSource, "Current Ticket Number is: " + tickNumSession);
                }
                else
                {
                    Logger.Error(LogSource, "Login failed: " + result.ErrorMessage);
                }
                // A failed login only logs here; the service's result is still returned unchanged.
                return result;
            });

            // A non-null Session marks a successful login. If creating the folder fails, the error
            // is logged and the login still succeeds.
            if (loginResult.Session != null)
            {
                string folder = GetAttachmentFileFolder();
                loginResult.Session.AttachmentFileFolder = folder;
                if (!Directory.Exists(folder))
                {
                    try
                    {
                        Logger.Info(LogSource, String.Format("Creating attachment folder: \"{0}\"...", folder));
                        Directory.CreateDirectory(folder);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(LogSource, string.Format("Error when creating attachment folder: {0}", ex.Message));
                    }
                }
            }

            return loginResult;
        }

        private ITicketService m_service;

        internal static string GetAttachmentFileFolder()
        {
            // For example, an AppDataPath of C:\Data gives C:\Data\Attachments.
            return Path.Combine(Program.AppDataPath, "Attachments");
        }
    }
}
