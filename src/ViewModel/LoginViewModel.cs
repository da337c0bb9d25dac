/*
 * Holds the login state and the main ticket-list state. LoginViewModel restores the last user from
 * LastUser.xml in the app data folder, without a password. It builds a login User from the
 * installation settings, and on success it creates a MainViewModel and saves that user.
 * MainViewModel keeps an in-memory ticket list. It fills the list from the local repository and
 * refreshes it from the server every minute with a timer. It adds customer names and truck plate
 * numbers and reports changes through TicketListUpdated and WarningMessageUpdated. Loaded or
 * updated tickets replace list entries by ticket number, and LogOff stops the timer.
 */
using GenLib.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using WeighbridgeModule.Config;
using WeighbridgeModule.Model;
using WeighbridgeModule.Repository;

namespace WeighbridgeModule.ViewModel
{
    /// <summary>
    /// SetWarningMessage compares Message and MessageType, not Detail, to decide whether the
    /// warning changed.
    /// </summary>
    public class WarningMessage
    {
        public string Message { get; set; }
        public string Detail { get; set; }
        public WarningMessageType MessageType { get; set; }
    }

    class LoginViewModel
    {
        private string _lastUserFilename;

        /// <summary>
        /// Built once with Password ignored, so LastUser.xml never holds the password and a
        /// restored User carries none from the file.
        /// </summary>
        private static readonly XmlSerializer LastUserSerializer = CreateLastUserSerializer();

        private static XmlSerializer CreateLastUserSerializer()
        {
            XmlAttributeOverrides overrides = new XmlAttributeOverrides();
            overrides.Add(typeof(User), "Password", new XmlAttributes { XmlIgnore = true });
            return new XmlSerializer(typeof(User), overrides);
        }

        /// <summary>
        /// A missing, unreadable or malformed file, or content that is not a User, makes
        /// GetLastUser log and return null. User then becomes an empty User, so it is never null
        /// after construction.
        /// </summary>
        public LoginViewModel()
        {
            _lastUserFilename = Path.Combine(Program.AppDataPath, "LastUser.xml");
            this.User = GetLastUser();
            if (this.User == null)
            {
                this.User = new User();
            }
        }

        public User User { get; private set; }

        private User GetLastUser()
        {
            User lastUser = null;
            try
            {
                using (StreamReader reader = new StreamReader(_lastUserFilename))
                {
                    lastUser = LastUserSerializer.Deserialize(reader) as User;
                }
            }
            catch(Exception ex)
            {
                Log.Add(string.Format("Error while loading user: {0}", ex.Message), "LoginViewModel");
            }
            return lastUser;
        }

        /// <summary>
        /// Only IOException is caught; other exceptions from writing or serializing reach the
        /// caller of LoginAsync after the session already exists.
        /// </summary>
        private void SaveCurrentUser()
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(_lastUserFilename))
                {
                    LastUserSerializer.Serialize(writer, this.User);
                }
            }
            catch(IOException ex)
            {
                Log.Add(string.Format("Error while saving user: {0}", ex.Message), "LoginViewModel");
            }
        }

        /// <summary>
        /// Uses case-sensitive culture comparison: two nulls compare equal, but null against a
        /// value does not. A fresh empty User against a configured ServerUrl therefore gives true.
        /// </summary>
        public bool ServerHasChanged(InstallationSettings server)
        {
            return string.Compare(this.User.ServerUrl, server.ServerUrl) != 0 ||
                string.Compare(this.User.Company, server.Company) != 0 ||
                this.User.SiteNumber != server.SiteNumber ||
                string.Compare(this.User.BranchTitles, server.BranchTitles) != 0;
        }

        public bool OfflineAuthenticateFirst { get; set; }

        public async Task<LoginAsyncResult> LoginAsync(string username, string password)
        {
            User loginUser = new User();

            // Computed against the previous User, before a successful login replaces it below.
            loginUser.ServerIsDifferentFromLast = this.ServerHasChanged(Program.InstallationSettings);
            loginUser.UserName = username;
            loginUser.Password = password;
            loginUser.Company = Program.InstallationSettings.Company;
            loginUser.BranchTitles = Program.InstallationSettings.BranchTitles;
            loginUser.ServerUrl = Program.InstallationSettings.ServerUrl;
            loginUser.SiteNumber = Program.InstallationSettings.SiteNumber;
            loginUser.ScaleSiteName = Program.InstallationSettings.ScaleSiteName;
            loginUser.OfflineAuthenticateFirst = this.OfflineAuthenticateFirst;

            // When no session comes back, User and the saved file stay as they were and the result
            // carries a null view model.
            var result = await SessionManager.Instance.LoginAsync(loginUser);
            MainViewModel mainViewModel = null;

            if (result.Session != null)
            {
                mainViewModel = new MainViewModel(result.Session);
                this.User = loginUser;
                // Saving after replacing User makes the next ServerHasChanged compare against this
                // login's settings.
                SaveCurrentUser();
            }

            return new LoginAsyncResult(result, mainViewModel);
        }
    }

    class LoginAsyncResult
    {
        public readonly LoginResult Result;
        public readonly MainViewModel SessionViewModel;
        internal LoginAsyncResult(LoginResult result, MainViewModel mainViewModel)
        {
            this.Result = result;
            this.SessionViewModel = mainViewModel;
        }
    }

    class MainViewModel
    {
        /// <summary>
        /// Every constructed view model starts its own one-minute auto refresh here; the public
        /// constructor assigns the session before any tick can arrive.
        /// </summary>
        private MainViewModel()
        {
            this.Filter = new TicketSearchFilter();
            this.InitAutoRefreshTimer();
        }
        public MainViewModel(Session session)
            : this()
        {
            // The filter starts limited to the installed site; SearchLocalTickets may later
            // replace the whole filter.
            this.Filter.SiteNumber = Program.InstallationSettings.SiteNumber;
            this.Session = session;
            this.Session.TicketUpdated += OnSession_TicketUpdated;
        }

        /// <summary>
        /// Replaces the list entry that has the same ticket number, and ignores a ticket not in the
        /// current list. Warnings are recalculated either way, but TicketListUpdated is not raised.
        /// </summary>
        private void OnSession_TicketUpdated(object sender, TicketUpdatedEventArgs e)
        {
            if(e.Ticket == null)
            {
                return;
            }
            // Update the ticket on memory
            int idx = _tickets.FindIndex(item => item.TicketNumber == e.Ticket.TicketNumber);
            if (idx >= 0)
            {
                _tickets[idx] = e.Ticket;
            }
            // refresh warnings
            this.CheckWarning();
        }

        private Session _session;

        public Session Session
        {
            get { return _session; }
            private set { _session = value; }
        }

        /// <summary>
        /// The timer is stopped and disposed first, even without a session, so no later tick starts
        /// a download.
        /// </summary>
        public void LogOff()
        {
            this._autoRefreshTimer.Enabled = false;
            this._autoRefreshTimer.Dispose();
            if (this._session == null)
            {
                return;
            }
            this._session.LogOff();
            Logger.Info(LogSource, string.Format("User \"{0}\" is logging off.", this._session.Token.User.UserName));
        }

        public TicketSearchFilter Filter { get; private set; }

        public async Task SearchLocalTickets()
        {
            await this.SearchLocalTickets(this.Filter);
        }

        /// <summary>
        /// Stores the filter before searching, so it becomes current even if the search fails. The
        /// query runs on a thread-pool thread, and the list is cleared only after it returns. An
        /// InvalidOperationException leaves the old list in place and is logged; warnings and
        /// TicketListUpdated still follow. Other exceptions propagate and skip both.
        /// </summary>
        public async Task SearchLocalTickets(TicketSearchFilter filter)
        {
            if (filter == null) throw new ArgumentNullException("filter");

            this.Filter = filter;

            try
            {
                List<Ticket> tickets = new List<Ticket>();
                await Task.Run(() => tickets = Repository.TicketRepository.GetTickets(this.Filter));

                _tickets.Clear();
                _tickets.AddRange(tickets);

                TicketComparer comparer = new TicketComparer(SortOrder.Descending);
                // Descending puts the newest GenerationTime first and, on equal times, the higher
                // ticket number first.
                _tickets.Sort(comparer);
            }
            catch(InvalidOperationException ex)
            {
                Logger.Warn(LogSource, string.Format("InvalidOperationException thrown when searching local tickets: {0}", Shared.FindInnerMostException(ex).Message));
            }

            this.CheckWarning();
            OnTicketListUpdated();
        }

        /// <summary>
        /// CheckWarning replaces the loading message on success; on failure the error text replaces
        /// it. Plates and customer names are filled in either way, on whatever list is current, and
        /// exceptions from those two steps reach the caller.
        /// </summary>
        public async Task DownloadLatestTickets()
        {
            SetWarningMessage("Retrieving latest data from server...", WarningMessageType.Loading);
            try
            {
                await this.Session.GetLatestTickets();
                await this.SearchLocalTickets(this.Filter);
            }
            catch(Exception e1)
            {
                string errMsg = string.Format("Failed to get latest tickets from server: {0}", e1.Message);
                SetWarningMessage(errMsg, WarningMessageType.Warning);
            }
            this.UpdateTicketsTruckPlateNumbers();
            await this.UpdateTicketsCustomerNames();
        }

        private System.Windows.Forms.Timer _autoRefreshTimer;
        private void InitAutoRefreshTimer()
        {
            this._autoRefreshTimer = new System.Windows.Forms.Timer();
            // 60000 ms gives one refresh per minute; a Windows Forms timer raises Tick on the
            // thread running the message loop.
            this._autoRefreshTimer.Interval = 60000;
            this._autoRefreshTimer.Tick += async (sender, e) =>
            {
                Logger.Info(LogSource, "Auto refreshing...");
                await this.DownloadLatestTickets();
            };
            this._autoRefreshTimer.Enabled = true;
        }

        private List<Ticket> _tickets = new List<Ticket>();
        /// <summary>
        /// Returns the live list, so callers see the in-place replacements and re-sorting made by
        /// this class.
        /// </summary>
        public List<Ticket> Tickets { get { return _tickets; } }

        public event EventHandler TicketListUpdated;
        private void OnTicketListUpdated()
        {
            if (this.TicketListUpdated != null)
            {
                this.TicketListUpdated(this, EventArgs.Empty);
            }
        }

        public string CurrentTruckNumber { get; set; }

        /// <summary>
        /// Picks one message by priority: any critical upload error, then any upload error, then a
        /// truck-filtered count as a warning, else a plain count. Ten tickets with two errors, one
        /// of them critical, give the Critical message. With no errors and truck filter "T12"
        /// matching 3 tickets, the text is Found 3 item(s) for truck "T12".
        /// </summary>
        private void CheckWarning()
        {
            int errorCount = 0;
            int criticalErrorCount = 0;

            foreach (Model.Ticket t in _tickets)
            {
                // Only tickets with a non-empty LastError count, and the critical flag is checked
                // only for those.
                if (!string.IsNullOrEmpty(t.Sync.LastError))
                {
                    errorCount++;
                    if (t.Sync.LastErrorIsCritical)
                    {
                        criticalErrorCount++;
                    }
                }
            }

            if (criticalErrorCount > 0)
            {
                SetWarningMessage(string.Format("Critical error occured while uploading tickets.", criticalErrorCount), WarningMessageType.Critical);
            }
            else if (errorCount > 0)
            {
                SetWarningMessage(string.Format("Error occured while uploading tickets.", errorCount), WarningMessageType.Warning);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(this.Filter.TruckNumber))
                {
                    SetWarningMessage(string.Format("Found {0} item(s) for truck \"{1}\".", _tickets.Count, this.Filter.TruckNumber), WarningMessageType.Warning);
                }
                else
                {
                    SetWarningMessage(string.Format("Found {0} item(s).", _tickets.Count), WarningMessageType.Normal);
                }
            }
        }
        public WarningMessage CurrentWarning { get; private set; }

        public event EventHandler WarningMessageUpdated;
        /// <summary>
        /// Repeating the same text and type raises no event, so refreshes with unchanged results
        /// stay quiet; Detail is left null.
        /// </summary>
        private void SetWarningMessage(string msg, WarningMessageType type)
        {
            if(this.CurrentWarning != null)
            {
                if (this.CurrentWarning.Message == msg && this.CurrentWarning.MessageType == type)
                {
                    return;
                }
            }
            this.CurrentWarning = new WarningMessage() { Message = msg, MessageType = type };
            OnWarningMessageUpdated();
        }

        private void ClearWarningMessage()
        {
            if (this.CurrentWarning == null)
            {
                return;
            }
            this.CurrentWarning = null;
            OnWarningMessageUpdated();
        }

        private void OnWarningMessageUpdated()
        {
            // Unlike the other events, this one is handed to ThreadMarshaller.InvokeOnMainThread
            // instead of being invoked directly.
            ThreadMarshaller.InvokeOnMainThread(this.WarningMessageUpdated, this, EventArgs.Empty);
        }

        /// <summary>
        /// Collects each distinct customer number of tickets lacking a name and looks them up in
        /// one batch. It then sets the name and address on every ticket whose non-zero number came
        /// back, including tickets already named. For tickets of customers 5 (unnamed), 5 (unnamed)
        /// and 7 (named), the lookup asks only for 5; if it is found, both tickets for 5 are
        /// updated and saved.
        /// </summary>
        public async Task UpdateTicketsCustomerNames()
        {
            List<decimal> customersToFind = new List<decimal>();
            foreach (Ticket t in _tickets)
            {
                decimal custNum = t.CustomerNumber;
                if (string.IsNullOrEmpty(t.CustomerName) && !customersToFind.Contains(custNum))
                {
                    customersToFind.Add(custNum);
                }
            }

            if (customersToFind.Count == 0) return;

            var customers = await this.Session.Customers.FindCustomers(customersToFind);
            List<Ticket> updatedTickets = new List<Ticket>();
            foreach (Ticket t in _tickets)
            {
                // Customer number 0 can be part of the lookup but is never applied.
                if (t.CustomerNumber != 0)
                {
                    Customer c = null;
                    customers.TryGetValue(t.CustomerNumber, out c);
                    if (c != null)
                    {
                        t.CustomerName = c.Name;
                        t.CustomerAddress = c.GetFormatedAddress();
                        updatedTickets.Add(t);
                    }
                }
            }

            TicketRepository.SaveTicketsWithoutChecking(updatedTickets);

            OnTicketListUpdated();
        }

        /// <summary>
        /// Follows the customer update, but the lookup is synchronous and keyed by truck number,
        /// and tickets without one are skipped. An empty lookup result ends the method with no save
        /// and no TicketListUpdated.
        /// </summary>
        public void UpdateTicketsTruckPlateNumbers()
        {
            List<string> trucksToFind = new List<string>();
            foreach (Ticket t in _tickets)
            {
                string truckNum = t.TruckNumber;
                if (!string.IsNullOrEmpty(truckNum) && string.IsNullOrEmpty(t.TruckPlateNumber) && !trucksToFind.Contains(truckNum))
                {
                    trucksToFind.Add(truckNum);
                }
            }

            if (trucksToFind.Count == 0)
            {
                return;
            }

            var trucks = Session.Trucks.FindTrucksPlateNumbers(trucksToFind);
            if (trucks.Count == 0)
            {
                return;
            }

            List<Ticket> updatedTickets = new List<Ticket>();
            foreach (Ticket t in _tickets)
            {
                if (!string.IsNullOrEmpty(t.TruckNumber))
                {
                    Truck tk = null;
                    if (trucks.TryGetValue(t.TruckNumber, out tk) && tk != null)
                    {
                        t.TruckPlateNumber = tk.PlateNumber;
                        updatedTickets.Add(t);
                    }
                }
            }

            TicketRepository.SaveTicketsWithoutChecking(updatedTickets);

            OnTicketListUpdated();
        }

        #region Edit ticket
        public bool EditTicketEnabled { get { return _selectedTicketNum != null; } }
        /// <summary>
        /// Swaps the list entry for the loaded detail so later reads of Tickets see it; a null
        /// result leaves the list unchanged, and no TicketListUpdated is raised.
        /// </summary>
        public Ticket LoadTicketDetails(string num)
        {
            Ticket t = this.Session.LoadTicketDetail(num);
            if (t != null)
            {
                int idx = _tickets.FindIndex(e => e.TicketNumber == t.TicketNumber);
                if (idx >= 0)
                {
                    _tickets[idx] = t;
                }
            }
            return t;
        }

        #endregion

        #region ticket selection

        private string _selectedTicketNum;
        public void SelectTicket(string num)
        {
            this.SelectedTicketNum = num;
        }

        /// <summary>
        /// SelectedTicketChanged fires only when the number actually changes, synchronously on the
        /// caller's thread; EditTicketEnabled follows this value.
        /// </summary>
        internal string SelectedTicketNum
        {
            get { return _selectedTicketNum; }
            private set
            {
                if (_selectedTicketNum != value)
                {
                    _selectedTicketNum = value;
                    if (this.SelectedTicketChanged != null)
                    {
                        this.SelectedTicketChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public event EventHandler SelectedTicketChanged;
        #endregion

        #region New and Edit Tickets: Weighing viewmodels

        /// <summary>
        /// The ANPR scale also becomes the selected scale, and the initializer sets these before
        /// Init runs.
        /// </summary>
        public TicketViewModel AddTicket(string truckNumber, string anprScaleId, WeighbridgeModule.Config.Scale.ScaleDirection anprScaleDirection)
        {
            Ticket t = this.Session.CreateNewTicket(truckNumber);
            TicketViewModel ticketVM = new TicketViewModel(this.Session, t)
            {
                SelectedScaleId = anprScaleId,
                AnprScaleId = anprScaleId,
                AnprScaleDirection = anprScaleDirection
            };
            ticketVM.Init();
            return ticketVM;
        }

        public TicketViewModel EditTicket(string ticketNum, string anprScaleId, WeighbridgeModule.Config.Scale.ScaleDirection anprScaleDirection)
        {
            // A null number returns null without touching the session; otherwise a null from
            // LoadTicketDetails is passed to the view model as is.
            if (ticketNum == null) return null;

            Ticket t = LoadTicketDetails(ticketNum);
            TicketViewModel ticketVM = new TicketViewModel(this.Session, t)
            {
                SelectedScaleId = anprScaleId,
                AnprScaleId = anprScaleId,
                AnprScaleDirection = anprScaleDirection
            };
            ticketVM.Init();

            return ticketVM;
        }
        #endregion

        public string UploadStatusText
        {
            get
            {
                DateTime? lastUploadTime = this.Session.LastUploadTimeUTC;
                if (!lastUploadTime.HasValue)
                {
                    return "No upload yet.";
                }

                return string.Format("Uploaded {0}.", GetFriendlyTimespan(lastUploadTime.Value));
            }
        }

        /// <summary>
        /// t is a UTC time. 30 s ago gives "just now" and 45 min gives "45 min ago (local time)".
        /// 60.5 min gives "1 hour ago", 95 min gives "1 hour 35 min ago" and 185 min gives "3 hours
        /// 5 min ago". A future t makes the difference negative, which also gives "just now".
        /// </summary>
        private string GetFriendlyTimespan(DateTime t)
        {
            string localTimeStr = t.ToLocalTime().ToShortTimeString();

            TimeSpan ts = DateTime.UtcNow - t;
            double totalDiffMinutes = ts.TotalMinutes;
            if (totalDiffMinutes < 1)
            {
                return "just now";
            }
            if (totalDiffMinutes < 60)
            {
                return string.Format("{0} min ago ({1})", ts.Minutes, localTimeStr);
            }
            if (totalDiffMinutes < 61)
            {
                return string.Format("1 hour ago ({0})", localTimeStr);
            }
            if (totalDiffMinutes < 120)
            {
                return string.Format("{0} hour {1} min ago ({2})", ts.Hours, ts.Minutes, localTimeStr);
            }
            return string.Format("{0} hours {1} min ago ({2})", (int)ts.TotalHours, ts.Minutes, localTimeStr);
        }

        public string UploadingStatusText
        {
            get
            {
                if (this.Session.UploadInProgress)
                {
                    // Shows a 1-based position: with 3 uploads done and 10 pending it reads
                    // Uploading 4 of 10...
                    return string.Format("Uploading {0} of {1}...", this.Session.UploadSuccCount + 1, this.Session.UploadPendingCount);
                }
                return string.Empty;
            }
        }

        private static readonly string LogSource = "MainViewModel";

        /// <summary>
        /// Orders by GenerationTime, with a missing time treated as the oldest, then by ticket
        /// number parsed as an integer; Descending negates the result. Tickets "12" and "9" with
        /// the same time compare numerically as 12 &gt; 9, not as strings.
        /// </summary>
        private class TicketComparer : IComparer<Ticket>
        {
            public TicketComparer()
                : this(SortOrder.Ascending)
            { }

            private SortOrder _order = SortOrder.Ascending;
            public TicketComparer(SortOrder order)
            {
                this._order = order;
            }

            public int Compare(Ticket x, Ticket y)
            {
                DateTime t1 = (x.GenerationTime.HasValue) ? x.GenerationTime.Value : DateTime.MinValue;
                DateTime t2 = (y.GenerationTime.HasValue) ? y.GenerationTime.Value : DateTime.MinValue;

                int result = t1.CompareTo(t2);

                if (result == 0)
                {
                    // compare by ticket numnber
                    int tnx = 0;
                    // A number that does not parse stays 0 and sorts together with other
                    // unparsable numbers.
                    int.TryParse(x.TicketNumber, out tnx);
                    int tny = 0;
                    int.TryParse(y.TicketNumber, out tny);

                    result = tnx.CompareTo(tny);
                }
                if (this._order == System.Windows.Forms.SortOrder.Descending)
                {
                    result = -result;
                }
                return result;
            }
        }
    }
}
