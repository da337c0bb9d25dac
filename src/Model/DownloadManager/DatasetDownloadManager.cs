/*
 * Keeps the reference data of a session available: the manager builds one downloader per dataset,
 * each pairing a cache loader with a download action that writes into the local repositories.
 * StartAll first loads every dataset from the cache on the calling thread, then runs the downloads
 * one after another on a background task until cancelled. Each downloader tracks readiness, status
 * text and last error, and passes ProgressChanged to ThreadMarshaller.InvokeOnMainThread. The
 * customer downloader stores the newest customer time it has seen and passes it to the service as
 * the lower bound on the next run.
 */
using GenLib.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WeighbridgeModule.Repository;

namespace WeighbridgeModule.Model.DownloadManager
{
    class ProgressChangedEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// Loads the reference data of a session from the local cache, then refreshes it from the server in the background.
    /// </summary>
    class DatasetDownloadManager
    {
        private static readonly string LogSource = "DatasetDownloadManager";
        /// <summary>
        /// Replaced after each cancel, so a later StartAll gets a fresh token while tasks from an
        /// earlier run keep the cancelled one.
        /// </summary>
        private CancellationTokenSource _cancellation = new CancellationTokenSource();

        public DatasetDownloadManager(Session session)
        {
            CustomerDownloader = new CustomerDownloader(session);
            // The background run follows this list order, so the four critical datasets are
            // downloaded before the rest. The Prices, Trucks and Bookings loaders only check that
            // the repository has rows; they load nothing into the session.
            Downloaders = new List<DatasetDownloader>
            {
                new DatasetDownloader("Container Types", true, () => { session.LoadContainerTypes(false); return session.ContainerTypes.Count > 0; }, d => session.LoadContainerTypes(true)),
                new DatasetDownloader("Waste Types", true, () => { session.LoadWasteTypes(false); return session.WasteTypes.Count > 0; }, d => session.LoadWasteTypes(true)),
                new DatasetDownloader("Vendors", true, () => { session.LoadVendors(false); return SessionRepository.GetVendors().Count > 0; }, d => session.LoadVendors(true)),
                new DatasetDownloader("Prices", true, () => BillingRepository.GetAllBillingInfo().Count > 0, d => session.LoadPrices()),
                new DatasetDownloader("Suburbs", false, () => { session.LoadSuburbs(false); return session.Suburbs.Count > 0; }, d => session.LoadSuburbs(true)),
                CustomerDownloader,
                new DatasetDownloader("Trucks", false, () => TruckRepository.GetTrucksCount() > 0, d =>
                {
                    bool hasMore = true;
                    // The offset advances by the size of each page received: pages of 1000, 1000
                    // and 340 give offsets 1000, 2000 and 2340. The loop ends when the service
                    // reports no more or the run is cancelled.
                    for (int offset = 0; hasMore && !d.Cancelled; )
                    {
                        var trucks = session.Service.GetTrucks(offset, 1000, out hasMore);
                        TruckRepository.SaveTrucks(trucks);
                        offset += trucks.Count;
                        d.ReportProgress(string.Format("{0} trucks downloaded", offset));
                    }
                }),
                new DatasetDownloader("Bookings", false, () => SessionRepository.GetBookingsCount() > 0, d =>
                {
                    // next starts empty and receives the continuation from each call; the loop
                    // ends when the service returns none or the run is cancelled. On day D with
                    // SearchBookingsInLastDays of 7 the window runs from D-7 to D+1.
                    string next = string.Empty;
                    do
                    {
                        var bookings = session.Service.GetBookingList(DateTime.Today.AddDays(-Program.Settings.SearchBookingsInLastDays), DateTime.Today.AddDays(1), null, ServiceType.Bulk, next, out next);
                        SessionRepository.SaveBookings(bookings);
                    } while (!string.IsNullOrEmpty(next) && !d.Cancelled);
                }),
            };
        }

        public List<DatasetDownloader> Downloaders { get; private set; }

        public CustomerDownloader CustomerDownloader { get; private set; }

        /// <summary>
        /// Non-critical datasets are ignored here, and with no critical entries this is true.
        /// </summary>
        public bool AllCriticalAreReady => Downloaders.All(e => !e.IsCritical || e.IsReady);

        /// <summary>
        /// Loads every dataset from the cache, then downloads them one after another in the background.
        /// </summary>
        public void StartAll()
        {
            foreach (var downloader in Downloaders)
            {
                downloader.LoadFromCache();
            }
            // Taken before Task.Run so the task keeps this run's token even after CancelAll
            // replaces the source.
            CancellationToken token = _cancellation.Token;
            Task.Run(() =>
            {
                // The token is checked before each next downloader; a download already running
                // stops only where its action checks Cancelled.
                foreach (var downloader in Downloaders.TakeWhile(e => !token.IsCancellationRequested))
                {
                    downloader.Download(token);
                }
            });
        }

        public void CancelAll()
        {
            Logger.Info(LogSource, "Cancelling all downloads.");
            // Running downloads see the cancel through the token they already hold.
            _cancellation.Cancel();
            _cancellation = new CancellationTokenSource();
        }
    }

    /// <summary>
    /// One dataset of the reference data.
    /// </summary>
    class DatasetDownloader
    {
        private static readonly string LogSource = "DatasetDownloader";
        private readonly Func<bool> _loadFromCache;
        private readonly Action<DatasetDownloader> _download;
        /// <summary>
        /// Set by each Download call and read by Cancelled; a default token is never cancelled.
        /// </summary>
        private CancellationToken _token;
        private readonly object _downloadLock = new object();

        /// <param name="loadFromCache">Loads the cached data and tells whether there is any.</param>
        /// <param name="download">Downloads the data into the cache.</param>
        public DatasetDownloader(string name, bool isCritical, Func<bool> loadFromCache, Action<DatasetDownloader> download)
        {
            Name = name;
            IsCritical = isCritical;
            _loadFromCache = loadFromCache;
            _download = download;
            Status = "Waiting";
        }

        public string Name { get; private set; }

        /// <summary>
        /// No ticket can be made until a critical dataset is ready.
        /// </summary>
        public bool IsCritical { get; private set; }

        public bool IsReady { get; private set; }

        public bool IsDownloading { get; private set; }

        public string Status { get; private set; }

        public string LastError { get; private set; }

        public bool Cancelled => _token.IsCancellationRequested;

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public void ReportProgress(string msg)
        {
            Status = msg;
            ThreadMarshaller.InvokeOnMainThread(ProgressChanged, this, new ProgressChangedEventArgs { Message = msg });
        }

        public void LoadFromCache()
        {
            try
            {
                // The |= keeps readiness set by an earlier load or download when this load finds
                // nothing or throws.
                IsReady |= _loadFromCache();
            }
            catch (Exception ex)
            {
                Logger.Warn(LogSource, string.Format("Failed to load {0} from the cache: {1}", Name, ex.Message));
            }
        }

        public void StartDownload()
        {
            // Uses CancellationToken.None, so this single download ignores CancelAll.
            Task.Run(() => Download(CancellationToken.None));
        }

        internal void Download(CancellationToken token)
        {
            // The lock makes check-and-set atomic, so a call arriving while this dataset is
            // downloading, such as StartDownload during the background run, returns at once
            // instead of running the action twice.
            lock (_downloadLock)
            {
                if (IsDownloading)
                    return;

                IsDownloading = true;
            }
            _token = token;
            ReportProgress("Downloading...");
            try
            {
                _download(this);
                // Set only on success; after a failure the earlier readiness from the cache still
                // stands.
                IsReady = true;
                LastError = null;
                ReportProgress(string.Format("Downloaded at {0:T}", DateTime.Now));
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                Logger.Error(LogSource, string.Format("Failed to download {0}: {1}", Name, ex.Message));
                ReportProgress(string.Format("Failed: {0}", ex.Message));
            }
            finally
            {
                // Reset in finally so a download can be started again after a failure.
                IsDownloading = false;
            }
        }
    }

    /// <summary>
    /// Downloads the customers updated since the last download, page by page.
    /// </summary>
    class CustomerDownloader : DatasetDownloader
    {
        /// <summary>
        /// Generic-info key holding the ticks of the newest customer time seen.
        /// </summary>
        private const string LatestUpdatedTimeKey = "CustomerLatestUpdatedTime";

        public CustomerDownloader(Session session)
            : base("Customers", false, () => CustomerRepository.GetCustomersCount() > 0, d => Download(session, d))
        {
        }

        public void ResetLatestUpdatedTime()
        {
            // Clears the stored time that the next Download reads as its lower bound for updates.
            SessionRepository.SetGenericInfo(LatestUpdatedTimeKey, null);
        }

        private static void Download(Session session, DatasetDownloader d)
        {
            long latestTicks = SessionRepository.GetGenericInfo<long>(LatestUpdatedTimeKey);
            DateTime updatedAfter = new DateTime(latestTicks);
            bool hasMore = true;
            for (int offset = 0; hasMore && !d.Cancelled; )
            {
                var customers = session.Service.GetCustomers(updatedAfter, offset, 1000, out hasMore);
                CustomerRepository.SaveCustomers(customers);
                offset += customers.Count;
                foreach (var customer in customers)
                {
                    // Max on nullable values skips nulls: created T1 with no update time gives T1,
                    // and both null give DateTime.MinValue, whose ticks are 0.
                    DateTime time = new[] { customer.LastUpdatedTime, customer.CreatedTime }.Max() ?? DateTime.MinValue;
                    latestTicks = Math.Max(latestTicks, time.Ticks);
                }
                d.ReportProgress(string.Format("{0} customers downloaded", offset));
            }
            // Saved only when the run finished, so a cancelled run starts again from the old time
            // instead of skipping customers it never fetched.
            if (!d.Cancelled)
                SessionRepository.SetGenericInfo(LatestUpdatedTimeKey, latestTicks);
        }
    }
}
