/*
 * Represents a cached waste stock record for a site and a waste type, and a manager that refreshes
 * the whole cache from the server. The refresh runs in the background and only logs a failure, so
 * callers never wait for it and never see an error from it.
 */
using GenLib.Utils;
using System;
using System.Threading.Tasks;
using WeighbridgeModule.Repository;

namespace WeighbridgeModule.Model
{
    class WasteInventory
    {
        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string SiteId { get; set; }
        public string WasteTypeCode { get; set; }

        /// <summary>
        /// "{SiteId}.NNN" for a sub location, else the site id.
        /// </summary>
        public string SubLocationVendorId { get; set; }
        public decimal Capacity { get; set; }
        public int CapacityWarningPercent { get; set; }
        public decimal Stock { get; set; }
        public string Uom { get; set; }
        public bool Active { get; set; }

        public bool HasExceededWarningPercent()
        {
            // Capacity 1000, warning percent 80 and Stock 800 give 800 >= 800, which is true. A
            // capacity of zero or less never warns. Decimal arithmetic keeps the threshold exact,
            // for example 75% of 10 is 7.5.
            return Capacity > 0 && Stock >= Capacity * CapacityWarningPercent / 100;
        }
    }

    class WasteInventoryManager
    {
        private static readonly string LogSource = "WasteInventoryManager";

        public WasteInventoryManager(Session session)
        {
            Session = session;
        }

        public Session Session { get; private set; }

        /// <summary>
        /// Downloads the waste inventory into the local cache in the background.
        /// </summary>
        public void UpdateWasteInventory()
        {
            // Not awaited, so the method returns before the download ends. A read of the cache
            // soon after can still see the old data.
            Task.Run(() =>
            {
                try
                {
                    SessionRepository.SaveWasteInventory(Session.Service.GetWasteInventory());
                }
                catch (Exception ex)
                {
                    Logger.Warn(LogSource, string.Format("Failed to update waste inventory: {0}", ex.Message));
                }
            });
        }
    }
}
