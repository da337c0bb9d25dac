/*
 * Keeps one user's working state for a weighbridge ticket client. It creates, numbers, saves and
 * deletes tickets and their photos through the repositories. A one-shot timer drives a loop that
 * uploads modified tickets and new photos to the ticket service, then reschedules itself. It also
 * downloads recent tickets, caches reference lists that are read from the local repository after
 * an optional refresh from the service, and works out tiered ticket charges. Start must be called
 * to begin uploads and downloads. Upload events are raised from the timer thread and are
 * marshalled to the main thread before handlers run.
 */
namespace WeighbridgeModule.Model
{
    using GenLib.Camera;
    using GenLib.Periphery.Scale;
    using GenLib.Utils;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using WeighbridgeModule.Helper;
    using WeighbridgeModule.Model.DownloadManager;
    using WeighbridgeModule.Repository;
    using WeighbridgeModule.Service;

    /// <summary>
    /// Reference lists are exposed as the same list instances, which loaders clear and refill.
    /// Upload counters and UploadInProgress are written on the timer callback thread.
    /// </summary>
    class Session
    {
        /// <summary>
        /// Source tag passed to every Logger call in this class, including the static methods.
        /// </summary>
        private static readonly string LogSource = "Session";
        private SessionToken m_token;
        /// <summary>
        /// Set by the first Start call, so later calls return at once and do not reschedule uploads
        /// or restart downloads.
        /// </summary>
        private bool _started;
        /// <summary>
        /// Created lazily by StartUploadModifiedTickets and always armed with no period. Each
        /// DoUpload pass therefore schedules the next pass itself.
        /// </summary>
        private System.Threading.Timer _retryUploadTimer;
		/// <summary>
		/// Filled by LoadServiceCodes, which also runs from LoadContainerTypes.
		/// UpdateContainerServiceTypes reads it to derive container service flags.
		/// </summary>
		private List<ServiceCode> _serviceCodes = new List<ServiceCode>();
		private List<ContainerType> _containerTypes = new List<ContainerType>();
        private List<WasteType> _wasteTypes = new List<WasteType>();
        private List<Suburb> _suburbs = new List<Suburb>();
        /// <summary>
        /// Distinct states taken from the suburbs. LoadSuburbs replaces this with a new list on
        /// each call, so a caller holding the old States list does not see later loads.
        /// </summary>
        private List<string> _states = new List<string>();
        private List<Vendor> _haulers = new List<Vendor>();
        private List<Vendor> _subLocations = new List<Vendor>();
        /// <summary>
        /// Created on first access to Customers or Trucks.
        /// </summary>
        private CustomerManager _customerManager;
        private TruckManager _truckManager;
        /// <summary>
        /// Row limit passed to SessionRepository.GetBookings by both booking searches.
        /// </summary>
        public int BookingSearchMaxCount = 1000;
        private object _billingInfoLocker = new object();

        /// <summary>
        /// Only wires up state; nothing uploads or downloads until Start is called. The retry
        /// interval defaults to 5 seconds.
        /// </summary>
        public Session(ITicketService service, SessionToken token)
        {
            this.Service = service;
            this.m_token = token;

            this.RetryUploadIntervalSec = 5;

            // Both managers receive this session, so they are built after Service and the token
            // are set.
            this.DownloadManager = new DatasetDownloadManager(this);
            this.WasteInventoryManager = new WasteInventoryManager(this);
        }

        public SessionToken Token
        {
            get => this.m_token;
            private set => this.m_token = value;
        }


        /// <summary>
        /// Only logs the log-off and cancels running dataset downloads.
        /// </summary>
        public void LogOff()
        {
            Logger.Info(LogSource, "===============================");
            Logger.Info(LogSource, "User logged off.");
            Logger.Info(LogSource, "===============================");

            this.DownloadManager.CancelAll();
        }

        public DatasetDownloadManager DownloadManager
        {
            get;
            private set;
        }

        public WasteInventoryManager WasteInventoryManager
        {
            get;
            private set;
        }

        public InvoiceSetting InvoiceSetting
        {
            get;
            set;
        }

        internal ITicketService Service
        {
            get;
            private set;
        }

        public DateTime? LastUploadTimeUTC
        {
            get;
            set;
        }

        /// <summary>
        /// Set at the start of each DoUpload pass to the number of tickets plus photos found. It
        /// goes back to 0 only after a pass in which every item succeeded.
        /// </summary>
        public int UploadPendingCount
        {
            get;
            private set;
        } //Number of tickets need to upload


        /// <summary>
        /// Incremented by UploadTicket and UploadPhoto on each successful service call, and
        /// compared with UploadPendingCount to decide when to retry.
        /// </summary>
        public int UploadSuccCount
        {
            get;
            private set;
        } //Number of tickets up-loaded succ.


        public event EventHandler UploadStatusChanged; // For all status of tickets

        /// <summary>
        /// Uploads run on a timer thread, so handlers are invoked through ThreadMarshaller on the
        /// main thread.
        /// </summary>
        private void OnUploadStatusChanged()
        {
            ThreadMarshaller.InvokeOnMainThread(this.UploadStatusChanged, this, EventArgs.Empty);
        }

        public event EventHandler<TicketUpdatedEventArgs> TicketUpdated; //For individual ticket

        /// <summary>
        /// Raised before and after each ticket or photo sync so the UI can show its sync state.
        /// </summary>
        private void OnTicketUpdated(Ticket ticket)
        {
            ThreadMarshaller.InvokeOnMainThread(this.TicketUpdated, this, new TicketUpdatedEventArgs(ticket));
        }


        /// <summary>
        /// Order matters: uploading marks are reset in the repository first, then the first upload
        /// pass is scheduled one second later, and then dataset downloads start.
        /// </summary>
        public void Start()
        {
            if (_started)
                return;
            _started = true;

            Logger.Info(LogSource, "Starting the session.");

            TicketRepository.ResetUploadingTickets();

            StartUploadModifiedTickets();

            this.DownloadManager.StartAll();
        }

        /// <summary>
        /// Schedules an upload pass one second from now, replacing any pending schedule.
        /// </summary>
        public void StartUploadModifiedTickets()
        {
            this.StartUploadModifiedTickets(1);
        }

        /// <summary>
        /// Changing an existing timer replaces its pending due time, so calls made in quick
        /// succession lead to one pass. For example, delaySec 60 gives a due time of 60000 ms.
        /// </summary>
        public void StartUploadModifiedTickets(int delaySec)
        {
            if (_retryUploadTimer == null)
            {
                _retryUploadTimer = new System.Threading.Timer(this.OnRetryUploadTimerCallback);
            }
            // A period of Timeout.Infinite makes the timer fire once. DoUpload then re-arms it.
            _retryUploadTimer.Change(delaySec * 1000, Timeout.Infinite); //Timer will not auto retry
        }

        /// <summary>
        /// Runs one pass: it takes a snapshot of modified tickets and new photos, uploads tickets
        /// first and then photos, and saves each item after its attempt. It then re-arms the timer
        /// for RetryUploadIntervalSec after any failure, or for 60 seconds when all succeeded.
        /// </summary>
        private void DoUpload()
        {
            // A pass that starts while another is running returns at once, for example when a
            // caller schedules an upload during a long pass.
            if (this.UploadInProgress) //Prevent concurrent upload
                return;

            this.UploadInProgress = true;

            // Items modified after these queries are picked up by a later pass.
            List<Ticket> tickets = TicketRepository.GetModifiedTickets();
            List<Photo> photos = PhotoRepository.GetNewPhotos();

            Logger.Info(LogSource, string.Format("Found {0} modified tickets and {1} photos to upload", tickets.Count, photos.Count));

            // Pending and success counts are reset at the start of every pass, so the UI shows
            // progress for this pass only.
            this.UploadPendingCount = tickets.Count + photos.Count;
            this.UploadSuccCount = 0;
            OnUploadStatusChanged();

            // With nothing to upload the timer is not re-armed. Uploads then resume only when
            // someone calls StartUploadModifiedTickets again.
            if (this.UploadPendingCount == 0)
            {
                Logger.Info(LogSource, "Nothing to upload.");
                this.UploadInProgress = false;
                OnUploadStatusChanged();
                return;
            }

            //Upload tickets first

            int curIdx = 0;
            int totalCnt = tickets.Count;
            int succCnt = 0;

            Logger.Info(LogSource, string.Format("Uploading {0} tickets -------- ", tickets.Count));

            // Each ticket has its own try block, so one failure does not stop the rest. Service
            // errors are caught inside UploadTicket. This catch sees errors thrown outside that
            // try, such as during the save.
            foreach (Ticket ticket in tickets)
            {
                curIdx++;

                try
                {
                    Logger.Info(LogSource, string.Format("Uploading {0} of {1} tickets: {2}", curIdx, totalCnt, ticket));
					// UploadTicket records success or failure on the ticket itself. The save below
					// runs in both cases, which stores the error, the sync times and any re-opened
					// status.
					this.UploadTicket(ticket);

                    //After upload, set sync state back to null
                    List<Ticket> ticketsToSave = new List<Ticket>();
                    ticketsToSave.Add(ticket);
                    // Sub-tickets are saved with their master because UploadTicket changes their
                    // sync state, logs and status as well.
                    ticketsToSave.AddRange(ticket.SubTickets);
                    TicketRepository.SaveTicketsWithoutChecking(ticketsToSave);

                    succCnt++;

                }
                catch (Exception ex)
                {
                    // CrashReporter gets a fixed event name here, so events are counted rather
                    // than told apart.
                    Logger.Warn(LogSource, string.Format("We have a conflict! Error: {0}", ex.Message));
                    CrashReporter.TrackEvent("Row Conflict");
                }
            }

            Logger.Info(LogSource, string.Format("Ticket upload finished, {0} of {1} succ -------- ", curIdx, totalCnt));

            //Upload Photos
            {
                curIdx = 0;
                totalCnt = photos.Count;
                succCnt = 0;

				Logger.Info(LogSource, string.Format("Uploading {0} photos ... ", photos.Count));

                foreach (Photo photo in photos)
                {
                    curIdx++;

                    try
                    {
                        // The photo and ticket are re-read from the repositories so the upload
                        // uses their current stored state. A photo with no Id throws here, which
                        // the catch below logs.
                        Photo freshPhoto = PhotoRepository.GetById(photo.Id.Value);
                        Ticket ticket = TicketRepository.GetTicketWithSyncStatus(photo.TicketNumber);

                        Logger.Info(LogSource, string.Format("Uploading {0} of {1} photos. Ticket:{2}, File:{3}", curIdx, totalCnt, ticket.TicketNumber, freshPhoto.FileName));

                        this.UploadPhoto(ticket, freshPhoto);

                        //After upload, set sync state back to null
                        PhotoRepository.Save(freshPhoto);
                        // Saving the ticket again lets the repository recalculate anything that
                        // depends on its photos.
                        TicketRepository.SaveTicket(ticket); //Just to recalc detail level

                        succCnt++;
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn(LogSource, string.Format("We have a conflict! Error: {0}", ex.Message));
                    }
                }
                if (totalCnt > 0)
                    Logger.Info(LogSource, string.Format("Photo upload finished, {0} of {1} succ.", succCnt, totalCnt));
            }

            //Start a retry later if necessary
            int retryAfterSec = 60;
            // Uses the counters that UploadTicket and UploadPhoto increment on service success,
            // not the local succCnt. For example, with 3 pending and 2 succeeded, the next pass
            // runs after RetryUploadIntervalSec and the counters stay at 2 of 3 for the UI.
            if (this.UploadSuccCount < this.UploadPendingCount)
            {
                retryAfterSec = this.RetryUploadIntervalSec;
                Logger.Info(LogSource, string.Format("Only {0} of {1} tickets uploaded succ, will try in {2} seconds.",
                    this.UploadSuccCount, this.UploadPendingCount, retryAfterSec));
            }
            else
            {
                //All succ.
                this.UploadSuccCount = 0;
                this.UploadPendingCount = 0;
                OnUploadStatusChanged();
            }

            // Every pass that had work re-arms the timer, so uploads keep polling every 60 seconds
            // even after full success.
            StartUploadModifiedTickets(retryAfterSec);

            // Cleared after re-arming. A retry interval shorter than the rest of the pass would
            // find the flag still set and skip that pass.
            this.UploadInProgress = false;
        }

        /// <summary>
        /// Marks the master and its sub-tickets as syncing and notifies the UI. It then sends one
        /// service call, plus UpdateCompletedTicket for completed tickets with local changes after
        /// their last confirmed completion, and stamps the sync state with the result. Errors are
        /// stored on the tickets rather than thrown, and EndSync always runs at the end.
        /// </summary>
        private void UploadTicket(Ticket ticket)
        {
            //Start ...
            ticket.Sync.StartSync();
            foreach (Ticket sub in ticket.SubTickets)
            {
                sub.Sync.StartSync();
            }
            OnTicketUpdated(ticket);
            //End Start

            try
            {

                // Precedence: a ticket not yet on the server is always created, even when its
                // status is Deleted. Delete is sent only for tickets already on the server.
                if (ticket.Sync.IsNewlyCreated) //Not exists on server
                    this.Service.CreateTicket(ticket);
                else if (ticket.Status == TicketStatus.Deleted)
                    this.Service.DeleteTicket(ticket);
                else
					this.Service.UpdateTicket(ticket);

                //If the ticket status is successfully uploaded, update the last confirmed status time.
                DateTime now;
                // Example: completion confirmed at 10:00 and the ticket edited locally at 10:05
                // means the billing data is sent again. With no edit after 10:00 it is skipped.
                if (ticket.HasCompleted) //Only there are changes to the ticket after the loading status got confirmed, it will be re-uploaded
                {
                    // This comparison is what stops repeat billing uploads. The confirmed time is
                    // advanced below on each success.
                    if (ticket.Sync.LocalModifiedTimeUTC > ticket.CompletedStatusConfirmedTimeUTC)
                        this.Service.UpdateCompletedTicket(ticket); //Only upload billing info on the completed ticket
                }

                // One timestamp is shared by the master and all sub-tickets so their confirmed and
                // upload times match.
                now = DateTime.UtcNow;

                //Update ticket status: confirmed, timing
                if (ticket.HasCompleted)
                {
                    ticket.CompletedStatusConfirmedTimeUTC = now;
                    ticket.AppendLog(LogType.Succ, "Confirmed completed on server.");
                }
                ticket.Sync.UploadTimeUTC = now;
                ticket.Sync.ResetLastError();
                ticket.AppendLog(LogType.Succ, "Uploaded successfully.");

                //Update timing for sub ticket
                foreach (Ticket sub in ticket.SubTickets)
                {
                    if (sub.HasCompleted)
                    {
                        sub.CompletedStatusConfirmedTimeUTC = now;
                        sub.AppendLog(LogType.Succ, "Confirmed completed on server.");
                    }
                    sub.Sync.UploadTimeUTC = now;
                    sub.Sync.ResetLastError();
                }

                Logger.Info(LogSource, string.Format("Upload succ: \"{0}\".", ticket));

                this.UploadSuccCount++;
                this.LastUploadTimeUTC = DateTime.UtcNow;
                OnUploadStatusChanged();

            }
            catch (Exception ex)
            {
                // The service marks failures through exception Data entries. Convert.ToBoolean of
                // a missing entry, which is null, gives false, so both flags default to off.
                ticket.Sync.LastError = ex.Message;
                // DoNotRetry is stored on the ticket's sync state. The retry timing in DoUpload
                // does not read it.
                ticket.Sync.DoNotRetry = Convert.ToBoolean(ex.Data["DoNotRetry"]);
                bool reOpen = Convert.ToBoolean(ex.Data["ReOpenTicket"]);

                Logger.Warn(LogSource, string.Format("Failed to upload ticket \"{0}\". Error: {1}, DoNotRetry: {2}, ReOpenTicket: {3}",
                    ticket, ex.Message, ticket.Sync.DoNotRetry, reOpen));

                //Append a log for each ticket no matter is succ or failed
                string msgBody = string.Format("Failed to upload: {0}", ex.Message);
                ticket.AppendLog(LogType.Error, msgBody);
                foreach (Ticket sub in ticket.SubTickets)
                {
                    sub.Sync.LastError = ex.Message;
                    sub.AppendLog(LogType.Error, msgBody);
                }

                //Must re-open the ticket and notify the user to retry.
                if (ticket.Sync.LastErrorIsCritical)
                    CrashReporter.TrackEvent(string.Format("CriticalError: {0}", ticket.Sync.LastError));

                // Re-opening changes Status only in memory. DoUpload's save afterwards stores it,
                // and sub-tickets are re-opened together with the master.
                if (reOpen)
                {
                    Logger.Warn(LogSource, string.Format("Re-opened ticket \"{0}\" due to critical error: {1}",
                        ticket.TicketNumber, ticket.Sync.LastError));

                    //Re-open the ticket and its sub tickets.
                    ticket.Status = TicketStatus.Open;
                    string msg = string.Format("Re-opened due to critical error: {0}", ticket.Sync.LastError);
                    ticket.AppendLog(LogType.Error, msg);
                    foreach (Ticket sub in ticket.SubTickets)
                    {
                        sub.Status = TicketStatus.Open;
                        sub.AppendLog(LogType.Error, msg);
                    }
                }
            }

            // Runs after both success and failure, sub-tickets first and the master last, so the
            // master's sync state ends last before the UI is notified.
            foreach (Ticket sub in ticket.SubTickets)
            {
                sub.Sync.EndSync();
            }

            ticket.Sync.EndSync();

            OnTicketUpdated(ticket);
        }

        /// <summary>
        /// Same pattern as UploadTicket for one photo. Errors are stored on the photo and logged on
        /// the ticket instead of being thrown, and the ticket is notified before and after because
        /// its photo state changes.
        /// </summary>
        private void UploadPhoto(Ticket ticket, Photo photo)
        {
            photo.Sync.StartSync();
            OnTicketUpdated(ticket);

            try
            {
                // Service exceptions go to the catch below, so UploadSuccCount and
                // LastUploadTimeUTC change only on success.
                this.Service.CreateTicketPhoto(ticket, photo);

                DateTime now = DateTime.UtcNow;
                photo.Sync.UploadTimeUTC = now;
                photo.Sync.ResetLastError();

                ticket.AppendLog(LogType.Succ, string.Format("Photo \"{0}\" uploaded successfully.", photo.FileName));
                CrashReporter.TrackEvent("PhotoUpload: Succ");

                this.UploadSuccCount++;
                this.LastUploadTimeUTC = DateTime.UtcNow;
                OnUploadStatusChanged();
            }
            catch (Exception ex)
            {
                photo.Sync.LastError = ex.Message;

                ticket.AppendLog(LogType.Error, string.Format("Failed to upload photo \"{0}\": {1}", photo.FileName, ex.Message));
                CrashReporter.TrackEvent("PhotoUpload: Failed");
            }

            // EndSync runs whether the upload succeeded or failed.
            photo.Sync.EndSync();
            OnTicketUpdated(ticket);
        }

        public bool UploadInProgress
        {
            get;
            private set;
        }

        /// <summary>
        /// Runs on a thread-pool thread, which is why events are marshalled in
        /// OnUploadStatusChanged and OnTicketUpdated.
        /// </summary>
        private void OnRetryUploadTimerCallback(object state)
        {
            this.DoUpload();
        }

        public int RetryUploadIntervalSec
        {
            get;
            set;
        }


        /// <summary>
        /// Downloads tickets changed since the newest locally stored update and merges them. It
        /// then re-downloads every ticket that has a stored error, prunes tickets older than the
        /// display window and refreshes waste inventory. Failed downloads are logged and rethrown,
        /// so pruning and the inventory update are skipped then.
        /// </summary>
        public async Task GetLatestTickets()
        {
            //Get optimized start date
            DateTime? mostRecent = TicketRepository.GetMostRecentUpdatedTime();
            // With an empty cache the start is today minus the display window. For example, a
            // setting of 7 on the 20th fetches from midnight of the 13th.
            if (mostRecent == null || mostRecent == DateTime.MinValue)
                mostRecent = DateTime.Today.AddDays(-Program.Settings.DisplayTicketsUpdatedInDays); //Get all tickets if local cache is empty

            List<Ticket> newTickets;
            try
            {
                // The cast is valid because mostRecent is always set by the check above. The
                // service call runs on a worker thread so the caller's thread stays free.
                newTickets = await Task.Run<List<Ticket>>(() => Service.GetTickets((DateTime)mostRecent)); //Download latest tickets
                TicketRepository.SaveAndMergeDownloadedTickets(newTickets);
            }
            catch (Exception ex)
            {
                Logger.Error(LogSource, string.Format("Failed to get latest tickets from server: {0}",
                    ex.Message));
                throw;
            }

            //Get error tickets which are not updated recently
            var errorTickets = TicketRepository.GetTicketsWithError();
            // Error tickets are fetched by number, since their server copy may be older than the
            // date window above covers.
            if (errorTickets.Count() > 0)
            {
                try
                {
                    string[] errorTicketNums = errorTickets.Select(e => e.TicketNumber).ToArray();
                    // Merging replaces newTickets from the first download. That list is not used
                    // after this point.
                    newTickets = await Task.Run<List<Ticket>>(() => Service.GetTickets(errorTicketNums)); //Download them
                    TicketRepository.SaveAndMergeDownloadedTickets(newTickets);
                }
                catch (Exception ex)
                {
                    Logger.Error(LogSource, string.Format("Failed to get error tickets from server: {0}",
                        ex.Message));
                    throw;
                }
            }

            //Delete old tickets
            TicketRepository.RemoveOldTickets(DateTime.Now.AddDays((-Program.Settings.DisplayTicketsUpdatedInDays)));

            //Update waste inventory
            this.WasteInventoryManager.UpdateWasteInventory();
        }

        public Ticket LoadTicketDetail(string num)
        {
            return TicketRepository.GetTicketDetails(num);
        }

        /// <summary>
        /// Looks up trucks by number and takes the customer of the first match. With no match the
        /// default customer number 1 is used.
        /// </summary>
        private decimal GetLinkedCustomer(string truckNumber)
        {
            decimal defaultCustomer = 1;
            var trucks = TruckRepository.GetTrucks(truckNumber);
            if (trucks != null && trucks.Count > 0) //Got linked to customer -- set as the billing customer.
            {
                defaultCustomer = trucks[0].CustomerNumber;
            }
            return defaultCustomer;
        }

        /// <summary>
        /// Returns the next ticket number. A new unique sequence is requested from the server when
        /// none is stored or the local sequence has reached 9999. For example, LocalSeqNum 9998
        /// gives 9999, and the next call resets. The increment is made on the object from the
        /// repository; callers that keep the number then call
        /// SessionRepository.GenerateNextTicketNumber.
        /// </summary>
        private string GetCurrentTicketNumber()
        {
            TicketNumber numInfo = SessionRepository.GetCurrentTicketNumber();
            // A null number, as on first use, and an exhausted local sequence both take the server
            // path.
            if (numInfo == null || numInfo.LocalSeqNum >= 9999) //Need to register for new number
            {
                int uniqueSeqNum;
                string result = this.Service.GetNewUniqueSeqNum(out uniqueSeqNum);
                // A non-empty result string is treated as the server's error message, and a
                // sequence of 0 or less is rejected as well. Either case throws, so no ticket is
                // created.
                if (!string.IsNullOrEmpty(result) || uniqueSeqNum <= 0)
                {
                    throw new ApplicationException(string.Format("Failed to generate new ticket number: {0}", result));
                }
                numInfo = SessionRepository.ResetTicketNumber(uniqueSeqNum);
            }

            //Set the current ticket number
            numInfo.LocalSeqNum++;

            Logger.Info(LogSource, string.Format("Current ticket number: {0}", numInfo));

            // The text form of the number comes from TicketNumber.ToString.
            return numInfo.ToString();
        }

        /// <summary>
        /// Generate a output-only ticket number which hasn't be saved to database.
        /// </summary>
        /// <returns></returns>
        public static string GetTemporaryTicketNumber()
        {
            // The GUID_ prefix is what IsTemporaryTicketNumber looks for when numbers are swapped
            // on save.
            return string.Format("GUID_{0}", Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Throws if the ticket has no number, since StartsWith is called on it directly.
        /// </summary>
        public static bool IsTemporaryTicketNumber(Ticket ticket)
        {
            return ticket.TicketNumber.StartsWith("GUID_");
        }

        /// <summary>
        /// InvoiceSetting must be set before this is called, because its TaxRate is read. The
        /// number may come from the server through GetCurrentTicketNumber.
        /// </summary>
        public Ticket CreateNewTicket(string truckNumber)
        {
            if (string.IsNullOrWhiteSpace(truckNumber))
                throw new ArgumentNullException("truckNumber");

            // The ticket starts with status New, as DoAddTicket asserts. The counter is only
            // advanced when it is added.
            Ticket ret = new Ticket
            {
                TicketNumber = this.GetCurrentTicketNumber(),
                TaxRate = this.InvoiceSetting.TaxRate, //Must be the same as on POS system.
                SiteNumber = Program.InstallationSettings.SiteNumber,
                TruckNumber = truckNumber,
                CustomerNumber = this.GetLinkedCustomer(truckNumber),
            };

            //Add default logs
            ret.AppendLog(LogType.Info, "Created.");

            return ret;
        }

		/// <summary>
		/// Creates a new subticket based on its master
		/// </summary>
		/// <param name="master"></param>
		/// <returns></returns>
		public Ticket CreateNewSubTicket(Ticket master)
		{
			// The sub-ticket copies the master's truck, generation time, customer, container type
			// and hauler, and is linked through MasterTicketNumber.
			if (master == null)
				throw new ArgumentNullException("master");

			// The number from CreateNewTicket is replaced by a temporary one. A real number is
			// assigned when the master is added or saved.
			var ret = CreateNewTicket(master.TruckNumber);
            //Sub tickets use temp ticket number
            ret.TicketNumber = GetTemporaryTicketNumber();

			// The link uses the master's number as it is now, so the master should already have
			// its real number.
			ret.MasterTicketNumber = master.TicketNumber;
            ret.GenerationTime = master.GenerationTime;
			ret.CustomerNumber = master.CustomerNumber;
			ret.ContainerType = master.ContainerType;
			ret.HaulerNumber = master.HaulerNumber;

			return ret;
    }


    /// <summary>
    /// Static: it clears the session repository and the attachment folder of SessionManager without
    /// needing a Session instance.
    /// </summary>
    public static void ClearCache()
        {
            SessionRepository.Clear();
            ClearAttachments();
        }

        /// <summary>
        /// Deletes the files directly in the attachment folder, not subfolders. A file that cannot
        /// be deleted is logged and skipped. A failure to open the folder, such as a missing
        /// directory, is logged and not thrown.
        /// </summary>
        private static void ClearAttachments()
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(SessionManager.GetAttachmentFileFolder());

                Logger.Info(LogSource, string.Format("Deleting all files in '{0}'...", dir.FullName));

                // EnumerateFiles reads entries lazily, so deleting during the loop is allowed.
                foreach (FileInfo fileInfo in dir.EnumerateFiles())
                {
                    try
                    {
                        Logger.Info(LogSource, string.Format("Deleting file '{0}'", fileInfo.FullName));
                        fileInfo.Delete();
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn(LogSource, string.Format("Failed to delete file '{0}': {1}",
                            fileInfo.FullName, ex.Message));
                    }

                }

            }
            catch (Exception ex)
            {
                Logger.Warn(LogSource, string.Format("Failed to clear attachment folder: {0}",
                    ex.Message));
            }
        }

        /// <summary>
        /// Adds the ticket as Open; DoAddTicket requires status New and a master ticket.
        /// </summary>
        public void AddTicket(Ticket ticket)
        {
            CrashReporter.TrackEvent("AddTicket");
            this.DoAddTicket(ticket, TicketStatus.Open);
        }

        /// <summary>
        /// Same as AddTicket, but the ticket and its sub-tickets are stored as Completed.
        /// </summary>
        public void AddTicketAndComplete(Ticket ticket)
        {
            CrashReporter.TrackEvent("AddTicketAndComplete");
            this.DoAddTicket(ticket, TicketStatus.Completed);
        }

        /// <summary>
        /// Stamps local modification times, sets the status on the master and all sub-tickets, and
        /// assigns real numbers to sub-tickets that still have temporary ones. Sub-tickets are
        /// added to the repository before their master.
        /// </summary>
        private void DoAddTicket(Ticket ticket, TicketStatus status)
        {
            // Rejects null tickets, tickets not in New status and sub-tickets.
            AssertTicketStatus(ticket, TicketStatus.New);

            // A local modification time is what makes a ticket count as modified for upload.
            ticket.Sync.LocalModifiedTimeUTC = DateTime.UtcNow;
            ticket.Status = status;

            // Commits the master's number taken in CreateNewTicket, so the next
            // GetCurrentTicketNumber returns a new one.
            SessionRepository.GenerateNextTicketNumber();

            foreach (Ticket subTicket in ticket.SubTickets)
            {
                subTicket.Sync.LocalModifiedTimeUTC = DateTime.UtcNow;
                subTicket.Status = status;

                // Photos already attached still carry the temporary number and are rewritten to
                // the real one. The counter advances once per renumbered sub-ticket.
                if (IsTemporaryTicketNumber(subTicket))
                {
                    subTicket.TicketNumber = this.GetCurrentTicketNumber();
                    foreach (var p in subTicket.Photos)
                    {
                        p.TicketNumber = subTicket.TicketNumber; //Update photo's ticket number
                    }
                    SessionRepository.GenerateNextTicketNumber();
                }

				TicketRepository.AddTicket(subTicket);
            }

            // The master is added last, after all its sub-tickets.
            TicketRepository.AddTicket(ticket);
        }

        /// <summary>
        /// Purges photos removed since the last save, renumbers any temporary sub-tickets and
        /// stamps modification times. It then saves the master and sub-tickets in one SaveTickets
        /// call.
        /// </summary>
        private void SaveTicket(Ticket ticket)
        {
            var ticketsToSave = new List<Ticket>();
            ticketsToSave.Add(ticket);

            Logger.Debug(LogSource, string.Format("SaveTicket: Number={0}, RowVersion={1}", ticket.TicketNumber, ticket.RowVersion));

            // This stamp marks the master as modified so DoUpload picks it up.
            ticket.Sync.LocalModifiedTimeUTC = DateTime.UtcNow;

            // Purging here is global, so photos removed from any ticket are deleted on the next
            // save of any ticket.
            PurgeRemovedPhotos();

            // Sub-tickets added after the master was first saved still have temporary numbers and
            // get real ones here, as in DoAddTicket.
            foreach (Ticket subTicket in ticket.SubTickets)
            {
                if (IsTemporaryTicketNumber(subTicket))
                {
                    subTicket.TicketNumber = this.GetCurrentTicketNumber();
                    foreach (var p in subTicket.Photos)
                    {
                        p.TicketNumber = subTicket.TicketNumber; //Update photo's ticket number
                    }
                    SessionRepository.GenerateNextTicketNumber();
                }
                Logger.Debug(LogSource, string.Format("     Save sub-ticket: Number={0}, RowVersion={1}", subTicket.TicketNumber, subTicket.RowVersion));

                subTicket.Sync.LocalModifiedTimeUTC = DateTime.UtcNow;
                ticketsToSave.Add(subTicket);
            }

            // The master comes first in the list, followed by its sub-tickets in order.
            TicketRepository.SaveTickets(ticketsToSave);
        }

        /// <summary>
        /// Photos removed in RemovePhotoFromTicket wait here until the next SaveTicket, so deleting
        /// a photo takes effect only when the ticket is saved.
        /// </summary>
        private List<Photo> _removedPhotos = new List<Photo>();

        /// <summary>
        /// For each photo it deletes the database row, then the JPEG file under
        /// AttachmentFileFolder. File errors are logged and skipped. A repository error propagates
        /// before the list is cleared, so those photos stay queued.
        /// </summary>
        private void PurgeRemovedPhotos()
        {
            if (_removedPhotos.Count == 0)
                return;

            //Delete from database
            foreach (Photo item in _removedPhotos)
            {
                // The row is deleted before the file, so a failed file delete leaves a file with
                // no row.
                PhotoRepository.DeletePhoto(item);

                string fileFullPath = Path.Combine(this.AttachmentFileFolder, item.FileName);

                Logger.Info(LogSource, string.Format("Deleting image file \"{0}\"...", fileFullPath));
                try
                {
                    File.Delete(fileFullPath);
                }
                catch (Exception ex)
                {
                    Logger.Error(LogSource, string.Format("Error when deleting image file: {0}", ex.Message));
                }
            }

            // Cleared only after every photo was handled without a repository exception.
            _removedPhotos.Clear();
        }

        /// <summary>
        /// Same as ModifyOpenTicket except that no usage event is tracked. The status is not
        /// checked.
        /// </summary>
        public void SaveTicketWithoutChecking(Ticket ticket)
        {

            ticket.AppendLog(LogType.Info, "Ticket is modified.");
            ticket.Sync.ResetLastError();

            this.SaveTicket(ticket);
        }

        /// <summary>
        /// Logs the change, clears the last sync error so a new upload can be judged on its own,
        /// and saves the ticket.
        /// </summary>
        public void ModifyOpenTicket(Ticket ticket)
        {
            ticket.AppendLog(LogType.Info, "Ticket is modified.");
            ticket.Sync.ResetLastError();

            this.SaveTicket(ticket);
            CrashReporter.TrackEvent("ModifyOpenTicket");
        }

        /// <summary>
        /// Completes the master and every sub-ticket together and clears their errors. The current
        /// status is not checked here.
        /// </summary>
        public void CompleteOpenTicket(Ticket ticket)
        {
            ticket.Status = TicketStatus.Completed;
            ticket.Sync.ResetLastError();
            ticket.AppendLog(LogType.Succ, "Ticket is completed.");
            //If this is a master ticket, all sub tickets must be completed at the same time.
            foreach (Ticket subTicket in ticket.SubTickets)
            {
                subTicket.Status = TicketStatus.Completed;
                subTicket.Sync.ResetLastError();
                subTicket.AppendLog(LogType.Succ, "Ticket is completed.");
            }
            this.SaveTicket(ticket);
            CrashReporter.TrackEvent("CompleteOpenTicket");
        }

        /// <summary>
        /// Only open master tickets can be deleted. The Deleted status is saved locally and sent on
        /// the next upload, unless the ticket was never on the server, in which case it is created.
        /// </summary>
        public void DeleteTicket(Ticket ticket)
        {
            this.AssertTicketStatus(ticket, TicketStatus.Open);

            ticket.Status = TicketStatus.Deleted;
            ticket.Sync.ResetLastError();
            ticket.AppendLog(LogType.Error, "Ticket is deleted.");
            this.SaveTicket(ticket);
            CrashReporter.TrackEvent("DeleteTicket");
        }

        /// <summary>
        /// The order of checks decides which exception is thrown: null ticket first, then wrong
        /// status, then sub-ticket.
        /// </summary>
        private void AssertTicketStatus(Ticket ticket, TicketStatus status)
        {
            if (ticket == null)
                throw new ArgumentNullException("ticket");

            // The message names the required status, for example "Ticket status must be Open".
            if (ticket.Status != status)
                throw new InvalidOperationException(string.Format("Ticket status must be {0}", status));

            if (ticket.IsSubTicket)
                throw new InvalidOperationException("Cannot save sub ticket directly.");

        }

        /// <summary>
        /// Returns the live list, so callers see later reloads without fetching the property again.
        /// </summary>
        public List<ServiceCode> ServiceCodes => this._serviceCodes;

        /// <summary>
        /// With forceReload the service list is saved to the repository first. The list always
        /// comes from the repository, so it matches what was saved.
        /// </summary>
        private void LoadServiceCodes(bool forceReload)
        {
            List<ServiceCode> serviceCodes;

            if (forceReload)
            {
                serviceCodes = this.Service.GetServiceCodes();
                SessionRepository.SaveServiceCodes(serviceCodes);
            }

            serviceCodes = SessionRepository.GetServiceCodes();
            this._serviceCodes.Clear();
            this._serviceCodes.AddRange(serviceCodes);
        }

        /// <summary>
        /// This method updates the container types based on its service types.
        /// </summary>
        /// <param name="containerTypes"></param>
        /// <param name="serviceCodes"></param>
        private void UpdateContainerServiceTypes(List<ContainerType> containerTypes, List<ServiceCode> serviceCodes)
        {
            // With no container types or no service codes nothing is changed, and each container
            // keeps the ServiceTypes it was loaded with.
            if (containerTypes.Count == 0 || serviceCodes.Count == 0)
                return;

            // Each container's comma-separated code list is mapped to service-code Ids and their
            // Type flags are combined. For example, codes "A,B" with A Bulk and B another type
            // give Bulk plus that type. Matching is exact, so " B" with a space finds nothing.
            foreach (ContainerType item in containerTypes)
            {
                // An empty or blank code list always means Bulk alone and replaces any existing
                // flags.
                if (string.IsNullOrWhiteSpace(item.ServiceCodes)) //default to Bulk
                {
                    item.ServiceTypes = ServiceType.Bulk;
                    continue;
                }

                string[] codes = item.ServiceCodes.Split(',');

                for (int i = 0; i < codes.Length; i++)
                {
                    string code = codes[i];
                    ServiceCode found = serviceCodes.Find(e => string.Equals(e.Id, code));
                    if (found != null) //Union
                    {
                        // Flags are ORed onto the loaded value. Unknown codes add nothing.
                        item.ServiceTypes |= found.Type;
                    }
                }
            }
        }

        public void LoadContainerTypes()
        {
            this.LoadContainerTypes(false);
        }

        /// <summary>
        /// Service codes are loaded first because the flag mapping below reads them. After mapping,
        /// only types with the Bulk flag are kept.
        /// </summary>
        public void LoadContainerTypes(bool forceReload)
        {
            this.LoadServiceCodes(forceReload);
			// The empty list is overwritten by the repository read below in every case.
			List<ContainerType> list = new List<ContainerType>();

			if (forceReload)
			{
				list = this.Service.GetContainerTypes();
				SessionRepository.SaveContainerTypes(list);
			}

			// Read back from the repository after any refresh, so a failed save shows in the list.
			list = SessionRepository.GetContainerTypes();
            this.UpdateContainerServiceTypes(list, this._serviceCodes);

			// The same list instance is refilled. The RemoveAll that follows drops every type
			// without Bulk, including types whose flags were left unmapped.
			this._containerTypes.Clear();
			this._containerTypes.AddRange(list);

            // Only Bulk Service Types can be added
            this._containerTypes.RemoveAll(e => !e.ServiceTypes.HasFlag(ServiceType.Bulk));
		}

		public List<ContainerType> ContainerTypes => this._containerTypes;


        /// <summary>
        /// Stored in the repository's generic key/value info under a fixed key, not in memory.
        /// </summary>
        public string DefaultContainerTypeId
        {
            get => SessionRepository.GetGenericInfo<string>("DefaultContainerTypeId");
            set => SessionRepository.SetGenericInfo("DefaultContainerTypeId", value);
        }

        /// <summary>
        /// The repository copy is always the source; forceReload only refreshes it from the service
        /// first.
        /// </summary>
        public void LoadWasteTypes(bool forceReload)
        {
            List<WasteType> list = null;

            if (forceReload)
            {
                list = this.Service.GetWasteTypes();
                SessionRepository.SaveWasteTypes(list);
            }

            list = SessionRepository.GetWasteTypes();
            this._wasteTypes.Clear();
            this._wasteTypes.AddRange(list);
        }

        public List<WasteType> WasteTypes => this._wasteTypes;

        public void LoadSuburbs()
        {
            this.LoadSuburbs(false);
        }

        /// <summary>
        /// Unlike the other loaders, this one also calls the service when the cached list is empty,
        /// and never when forceReload is false and a cache exists.
        /// </summary>
        public void LoadSuburbs(bool forceReload)
        {
            List<Suburb> list = forceReload ? null : SessionRepository.GetSuburbs();
            if (forceReload || list.Count == 0)
            {
                list = this.Service.GetSuburbs();
                SessionRepository.SaveSuburbs(list);
            }

            // States keep the order in which they first appear in the suburb list.
            this._states = list.Select(x => x.State).Distinct().ToList();

            this._suburbs.Clear();
            this._suburbs.AddRange(list);
        }

        public List<Suburb> Suburbs => this._suburbs;

        public List<string> States => this._states;

        public void LoadVendors()
        {
            this.LoadVendors(false);
        }

        /// <summary>
        /// With forceReload, vendor disposal rates and vendors are both refreshed. Haulers are all
        /// Hauler vendors behind a placeholder entry. Sub-locations are this site's own vendor
        /// followed by SubLocation vendors numbered under it.
        /// </summary>
        public void LoadVendors(bool forceReload)
        {
            List<Vendor> list = null;

            if (forceReload)
            {
                SessionRepository.SaveVendorDisposalRates(this.Service.GetVendorDisposalRates());
                list = this.Service.GetVendors();
                SessionRepository.SaveVendors(list);
            }

            list = SessionRepository.GetVendors();

            this._haulers.Clear();
            // The placeholder has only a name and stays first in HaulerNumbers.
            this._haulers.Add(new Vendor {Name = "[ALL Haulers]"});
            this._haulers.AddRange(list.FindAll(e => e.Classification == VendorClassification.Hauler));

            this._subLocations.Clear();

            // Convert.ToDecimal throws when SiteNumber is not numeric, which stops the load after
            // haulers were filled.
            decimal myTipSiteNum = Convert.ToDecimal(Program.InstallationSettings.SiteNumber);

            // The site's own vendor is matched on VendorNumber. If none is found, SubLocations
            // stays empty.
            Vendor myTipSite = list.Find(x => x.VendorNumber == myTipSiteNum);

            if (myTipSite != null)
            {
                this._subLocations.Add(myTipSite);
                // Matches by number text. For example, site 12 gives the prefix "12.", which
                // matches 12.1 but not 120.1.
                this._subLocations.AddRange(list.FindAll(
                    e => e.Classification == VendorClassification.SubLocation && e.VendorNumber.ToString().StartsWith(myTipSiteNum.ToString("0") + ".")));
            }

        }

        public List<Vendor> HaulerNumbers => this._haulers;

        public List<Vendor> SubLocations => this._subLocations;

        /// <summary>
        /// Filters SubLocations for one waste type. TipSite vendors are always kept. Others must
        /// have an Id starting with the site prefix, and then either list the waste type or list
        /// none when no type is asked for.
        /// </summary>
        public List<Vendor> GetSubLocations(string wasteType)
        {
            // A null waste type is treated as empty, meaning no type was asked for.
            if (string.IsNullOrEmpty(wasteType))
                wasteType = string.Empty;

            string subLocPrefix = string.Empty;

            decimal myTipSiteNum;
            // If SiteNumber does not parse, the prefix stays empty and the Id check below is
            // skipped.
            if (decimal.TryParse(Program.InstallationSettings.SiteNumber, out myTipSiteNum))
            {
                subLocPrefix = string.Format("{0:0}.", myTipSiteNum);
            }

            List<Vendor> ret = new List<Vendor>();

            foreach (Vendor item in this._subLocations)
            {
                // Classification is checked before the Id prefix, so TipSite vendors are included
                // for any waste type.
                if (item.Classification == VendorClassification.TipSite) //My tip site
                {
                    ret.Add(item);
                    continue;
                }

                // Checks Id, while LoadVendors checked VendorNumber.
                if (!string.IsNullOrEmpty(subLocPrefix) && !item.Id.StartsWith(subLocPrefix))
                    continue;

                const char split = ',';
                // Example: a vendor with WasteTypes "GW,MX" is returned for "MX" but not for "". A
                // vendor with no list is returned only for "".
                if (string.IsNullOrEmpty(item.WasteTypes))
                {
                    if (string.IsNullOrEmpty(wasteType) )
                        ret.Add(item);
                }
                else if (item.WasteTypes.Split(split).Contains(wasteType))
                {
                    ret.Add(item);
                }
            }
            
            return ret;
        }

        /// <summary>
        /// Built on first use with this session and reused afterwards.
        /// </summary>
        public CustomerManager Customers
        {
            get
            {
                if (_customerManager == null)
                    _customerManager = new CustomerManager(this);
                return _customerManager;
            }
        }

        public TruckManager Trucks
        {
            get
            {
                if (_truckManager == null)
                    _truckManager = new TruckManager(this);
                return _truckManager;
            }
        }

        /// <summary>
        /// Searches cached bookings first. When nothing is found and tryServerIfNotFound is set, it
        /// saves the truck's bookings for the date range from the server and repeats the local
        /// search, so keywords and the row limit still apply.
        /// </summary>
        public List<Booking> FindBookingsByTruck(string keywords, string truckNumber, DateTime startDate, DateTime endDate, bool tryServerIfNotFound)
        {
            List<Booking> list = SessionRepository.GetBookings(keywords, truckNumber, startDate, endDate, this.BookingSearchMaxCount);

            // The single & evaluates both bools; the result is the same as with && here.
            if (list.Count == 0 & tryServerIfNotFound)
            {
                var results = this.Service.GetBookingListByTruck(truckNumber, startDate, endDate);
                if (results != null && results.Count > 0)
                {
                    SessionRepository.SaveBookings(results);
                }

                // The same filters are used again, so server bookings that do not match the
                // keywords are saved but not returned.
                list = SessionRepository.GetBookings(keywords, truckNumber, startDate, endDate, this.BookingSearchMaxCount);
            }

            return list;
        }

        /// <summary>
        /// Like FindBookingsByTruck, but the server is queried for all Bulk bookings in the range,
        /// page by page, before the local search is repeated.
        /// </summary>
        public List<Booking> FindBookings(string keywords, DateTime startDate, DateTime endDate, bool tryServerIfNotFound)
        {
            List<Booking> list = SessionRepository.GetBookings(keywords, null, startDate, endDate, this.BookingSearchMaxCount);

            if (list.Count == 0 & tryServerIfNotFound)
            {
                string pageNext = string.Empty;
                string nextResult = string.Empty;
                // Each call returns a continuation value in nextResult. An empty one ends the
                // loop, and each page is saved as it arrives.
                do
                {
                    var results = this.Service.GetBookingList(startDate, endDate, null, ServiceType.Bulk, pageNext, out nextResult);
                    if (results != null && results.Count > 0)
                    {
                        SessionRepository.SaveBookings(results);
                    }

                    pageNext = nextResult;

                } while (!string.IsNullOrEmpty(nextResult));

                list = SessionRepository.GetBookings(keywords, null, startDate, endDate, this.BookingSearchMaxCount);
            }

            return list;

        }


        public List<RouteSummary> LoadRouteSummaryList(string truckNumber, DateTime startDate, DateTime endDate)
        {
            return this.LoadRouteSummaryList(truckNumber, startDate, endDate, false);
        }

        /// <summary>
        /// With ignoreCache false, a non-empty cached list is returned. An empty cache counts as a
        /// miss and goes to the server.
        /// </summary>
        public List<RouteSummary> LoadRouteSummaryList(string truckNumber, DateTime startDate, DateTime endDate, bool ignoreCache)
        {
            if (!ignoreCache)
            {
                var cached = SessionRepository.GetRouteSummaries(truckNumber, startDate, endDate);
                if (cached.Count > 0)
                    return cached;
            }

            // The server result is returned as is, null included, and saved only when it has rows.
            List<RouteSummary> list = this.Service.GetRouteSummaryList(truckNumber, startDate, endDate);

            if (list != null && list.Count > 0)
            {
                SessionRepository.SaveRouteSummaries(list);
            }

            return list;
        }

        /// <summary>
        /// For tickets not completed or paid, copies billing settings from info onto the ticket. It
        /// takes the billed amount by billing type and prices it with the tiered rates. The result
        /// is clamped to the minimum or maximum price when those are above zero. Completed or paid
        /// tickets return their stored charge unchanged.
        /// </summary>
        public TicketChargeInfo RecaculateTotalCharge(Ticket ticket, BillingInfo info)
        {
            if (ticket.HasCompleted || ticket.Paid)
                return ticket.GetTotalChargeInfo();

            TicketBillingType billingType = info.BillingUnitType;
            decimal minQty = info.MinWeight;

            // These assignments change the ticket even though the charge is only returned, so
            // callers see the new billing fields on the ticket.
            ticket.BillingUnit = info.BillingUnit;
            ticket.BillingRate = info.BillingRate1;
            ticket.BillingMinWeight = minQty;
            // A tax rate of 0 or less in info falls back to the invoice setting's rate.
            ticket.TaxRate = info.TaxRate > 0 ? info.TaxRate : this.InvoiceSetting.TaxRate;

            decimal amount = 0;
            switch (billingType)
            {
                case TicketBillingType.Weight:
                    UnitOfMessure billingUnit = ticket.GetBillingUnitForWeight();
                    // Weight is billed as net weight in the ticket's billing unit. Example:
                    // MinWeight 0.5 and a net of 0.3 bill 0.5, while a net of 0 or less bills 0.
                    decimal ticketNet = Convert.ToDecimal(ticket.WeightNet.ConvertTo(billingUnit).Amount);
                    if (ticketNet <= 0)
                        ticketNet = 0;
                    else if (ticketNet < minQty)
                        ticketNet = minQty;
                    amount = ticketNet;
                    break;
                case TicketBillingType.Volume:
                    // Billing types other than Weight, Volume and Quantity leave the amount at 0.
                    amount = ticket.VolumeAmount;
                    break;
                case TicketBillingType.Quantity:
                    amount = ticket.Quantity;
                    break;
            }

            int tierApplied = 0;
            string tierDetail = string.Empty;

            // Up to three tiers are priced. The minimum price is checked before the maximum, so
            // when both apply only the minimum is used.
            decimal totalCharge = this.CalculateTieredPricing(amount, info.MinQty, new decimal[] { info.MaxQty1, info.MaxQty2, info.MaxQty3 },
                new decimal[] { info.BillingRate1, info.BillingRate2, info.BillingRate3 }, out tierApplied, out tierDetail);

            // MIN Price, MAX Price
            if (info.MinPrice > 0 && totalCharge < info.MinPrice)
            {
                tierDetail += Environment.NewLine;
                tierDetail += string.Format("** USING MIN. PRICE: {0:c}", info.MinPrice);
                tierDetail += Environment.NewLine;

                totalCharge = info.MinPrice;
            }
            else if (info.MaxPrice > 0 && totalCharge > info.MaxPrice)
            {
                tierDetail += Environment.NewLine;
                tierDetail += string.Format("** USING MAX. PRICE: {0:c}", info.MaxPrice);
                tierDetail += Environment.NewLine;

                totalCharge = info.MaxPrice;
            }

            // The tax rate is set on the ticket but not applied here; the total excludes tax.
            return new TicketChargeInfo()
            {
                TotalChargeExcTax = totalCharge,
                MaxTieredPriceApplied = tierApplied,
                TieredPriceDetail = tierDetail,
            };
        }

        /// <summary>
        /// Prices amount in bands: tier i covers from the previous limit up to tiers[i] at
        /// rates[i]. A limit of 0 or less, or one above the amount, ends at the amount. Example: 25
        /// with limits 10,20,0 and rates 5,4,3 gives 50+40+15=105 with maxTierIndex 2. With limits
        /// 10,20,30 and amount 40, the last 10 are listed as REMAIN at no charge.
        /// </summary>
        private decimal CalculateTieredPricing(decimal amount, decimal min, decimal[] tiers, decimal[] rates, out int maxTierIndex, out string detail)
        {
            StringBuilder sb = new StringBuilder();

            detail = string.Empty;
            maxTierIndex = 0;

            // When the limits fail BillingInfo's check, the whole amount is charged at the first
            // rate. The minimum amount is not applied then and the detail stays empty.
            if (!BillingInfo.IsValidTieredPricing(min, tiers))
            {
                Logger.Warn(Session.LogSource, string.Format("Invalid tiered pricing: {0}.", string.Join<decimal>(",", tiers)));
                // maxTierIndex stays 0 on this path.
                return rates[0] * amount;
            }

            // The amount is raised to the minimum quantity first. A zero weight billed above
            // therefore still pays for min.
            if (amount < min)
                amount = min;

            bool amountReached = false;

            decimal totalCharge = 0;

            decimal amountSegment = 0; decimal tierLowLimit = 0; //Current applying segment with min limit

            // maxTierIndex ends as the zero-based index of the last tier charged.
            for (int i = 0; i < tiers.Length; i++)
            {
                maxTierIndex = i;

                decimal tierHighLimit = tiers[i];

                // An amount exactly at a limit does not end the loop. The next tier then adds a
                // zero-quantity row.
                if (amount < tierHighLimit || tierHighLimit <= 0)
                {
                    tierHighLimit = amount;
                    amountReached = true;
                }

                // tierLowLimit carries the previous cap forward, so the bands do not overlap.
                amountSegment = tierHighLimit - tierLowLimit;

                tierLowLimit = tierHighLimit; //For next tier

                // Each segment is rounded through RoundMoney with 4 digits before being summed,
                // and the sum is rounded again below.
                decimal chargeSegment = BillingInfo.RoundMoney(rates[i] * amountSegment, 4);

                sb.AppendLine(GetTierDetail(string.Format("Tier {0}", i + 1), rates[i], amountSegment, chargeSegment));

                totalCharge += chargeSegment;

                if (amountReached)
                    break;
            }

            totalCharge = BillingInfo.RoundMoney(totalCharge, 4);

            // Reached only when every tier had a positive limit below the amount. The excess is
            // listed at rate 0 and adds nothing to the total.
            if (!amountReached)
                sb.AppendLine(GetTierDetail("REMAIN", 0, amount - tierLowLimit, 0.0M));

            sb.AppendLine("--------------------------------------------");
            // The printed amount is the one after the minimum was applied.
            sb.AppendLine(string.Format("Total:     {0,20:N3}   {1,10:c}", amount, totalCharge));

            detail = sb.ToString();

            Logger.Info(Session.LogSource, string.Format("Tiered pricing (Amount={0}): {1} = {2:c} (Ext. GST)", amount, detail, totalCharge));

            return totalCharge;
        }

        /// <summary>
        /// Fixed-width columns keep the detail lines aligned. Rates and charges use the current
        /// culture's currency format.
        /// </summary>
        private string GetTierDetail(string title, decimal rate, decimal qty, decimal charge)
        {
            return string.Format("{0,6}: {1,10:c} * {2,10:N3} = {3, 10:c}", title, rate, qty, charge);
        }

        /// <summary>
        /// Replaces the whole cached price list. An empty or null response leaves the existing
        /// cache untouched.
        /// </summary>
        public void LoadPrices()
        {
            var list = this.Service.GetPrices();
            if (list == null || list.Count == 0)
                return;

            // True asks the repository to clear its cache before saving the new list.
            BillingRepository.SaveBillingInfoList(list, true /*Clear cache*/);

        }

        /// <summary>
        /// With forceReload, all prices are refreshed on a worker thread before the customer price
        /// for the ticket is looked up.
        /// </summary>
        public async Task<BillingInfo> GetCustomerMaterialPriceAsync(Ticket ticket, bool forceReload)
        {
            if (forceReload)
            {
                await Task.Run(() => LoadPrices());
            }

            return WeighbridgeModule.Repository.BillingRepository.GetBillingInfo(ticket, BillingInfoSource.Customer);
        }

        /// <summary>
        /// Same as GetCustomerMaterialPriceAsync, but the lookup uses the scale-site price source.
        /// </summary>
        public async Task<BillingInfo> GetSiteMaterialPricesAsync(Ticket ticket, bool forceReload)
        {
            if (forceReload)
            {
                await Task.Run(() => LoadPrices());
            }

            return WeighbridgeModule.Repository.BillingRepository.GetBillingInfo(ticket, BillingInfoSource.ScaleSite);
        }

        private int _picIdPrefix;

        /// <summary>
        /// Must be set before photos are added or purged, because file paths are built from it.
        /// </summary>
        public string AttachmentFileFolder
        {
            get;
            set;
        }

        /// <summary>
        /// Saves the camera image as a JPEG with a GUID file name in the attachment folder and adds
        /// a new Photo to ticket.Photos. Folder or file errors are logged and rethrown, and then no
        /// photo is added.
        /// </summary>
        public Photo AddPhotoToTicket(Ticket ticket, GenLib.Camera.Photo camPhoto)
        {
            if (ticket == null)
                throw new ArgumentNullException("ticket");

            if (camPhoto == null)
                throw new ArgumentNullException("camPhoto");


            CrashReporter.TrackEvent("AddPhotoToTicket");

            Photo photo = new Photo();
            photo.TicketNumber = ticket.TicketNumber;

            _picIdPrefix++;
            if (_picIdPrefix > 999)
                _picIdPrefix = 1;

            // A GUID name keeps photo files from colliding in the shared attachment folder.
            string fileName = string.Format("{0}.jpg", Guid.NewGuid().ToString());

            photo.FileName = fileName;

            // The folder is created on first use. A creation failure is rethrown before any file
            // is written.
            if (!Directory.Exists(this.AttachmentFileFolder))
            {
                try
                {
                    Logger.Info(LogSource, string.Format("Creating attachment folder: \"{0}\"...", this.AttachmentFileFolder));
                    Directory.CreateDirectory(this.AttachmentFileFolder);
                }
                catch (Exception ex)
                {
                    Logger.Error(LogSource, string.Format("Error when creating attachment folder: {0}", ex.Message));
                    throw;
                }
            }

            fileName = Path.Combine(this.AttachmentFileFolder, fileName);

            Logger.Info(LogSource, string.Format("Saving photo to \"{0}\"...", fileName));
            try
            {
                // 70 is passed to ImageHelper.SaveJpeg as its third argument.
                ImageHelper.SaveJpeg(camPhoto.Image, fileName, 70);
            }
            catch (Exception ex)
            {
                Logger.Error(LogSource, string.Format("Error when saving image: {0}", ex.Message));
                throw;
            }

            // The modification time is set on the photo only. The ticket is not saved here.
            photo.Sync.LocalModifiedTimeUTC = DateTime.UtcNow;

            photo.Description = camPhoto.Description;

            // The photo takes the ticket's current number. For a sub-ticket with a temporary
            // number it is rewritten when the sub-ticket is renumbered on add or save.
            ticket.Photos.Add(photo);

            return photo;
        }

        /// <summary>
        /// Removes the photo from the ticket in memory and queues it for deletion. The database row
        /// and file are removed by the next SaveTicket through PurgeRemovedPhotos.
        /// </summary>
        public void RemovePhotoFromTicket(Ticket ticket, Photo photo)
        {
            if (ticket == null)
                throw new ArgumentNullException("ticket");

            if (photo == null)
                throw new ArgumentNullException("photo");

            // A photo not on this ticket is ignored, so calling this twice does not queue the
            // photo twice.
            if (!ticket.Photos.Contains(photo))
                return;

            ticket.Photos.Remove(photo);
            _removedPhotos.Add(photo);

            CrashReporter.TrackEvent("RemovePhotoFromTicket");
        }


    }
}
