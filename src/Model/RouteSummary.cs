using System;

namespace WeighbridgeModule.Model
{
    [Serializable]
    class RouteSummary
    {
        /// <summary>
        /// the unique key for support offline login
        /// </summary>
        [SQLite.PrimaryKey]
        [SQLite.Unique]
        public string Id { get; set; }
        public string RouteNumber { get; set; }
        public string TruckNumber { get; set; }
        /// <summary>
        /// Nullable, so a summary can be stored without a route date.
        /// </summary>
        public DateTime? RouteDate { get; set; }

        // those information for filtering
        public string ServiceCode { get; set; }
        /// <summary>
        /// Kept beside ServiceCode so routes can be filtered by type without a lookup.
        /// </summary>
        public ServiceType ServiceType { get; set; }
    }
}
