using GenLib;
using GenLib.Utils;
using System;
using WeighbridgeModule.Repository;

namespace WeighbridgeModule.Model
{
    [Serializable]
    class Vendor
    {
        /// <summary>
        /// it is the composite key whose primary key consists of multiple columns.It 
        /// is set to be a concatenation of (CustomerNumber, SiteNumber, WasteType, ServiceContract) for convenience.
        /// </summary>
        [SQLite.PrimaryKey]
        [SQLite.Unique]
        public string Id { get; set; }

        /// <summary>
        /// Separate from the string Id key, so a lookup by vendor number is not a primary-key
        /// lookup.
        /// </summary>
        public decimal VendorNumber { get; set; }
        public string Name { get; set; }
        public VendorClassification Classification { get; set; }
        public string WasteTypes { get; set; }
    }
    [Serializable]
    class ServiceCode
    {
        /// <summary>
        /// Primary key 
        /// </summary>
        [SQLite.PrimaryKey]
        [SQLite.Unique]
        public string Id { get; set; }

        /// <summary>
        /// route service type
        /// </summary>
        public ServiceType Type { get; set; }
        public string Description { get; set; }
    }
    /// <summary>
    /// Holds up to three rates per row. Rate, RateCharge and Description belong together, and the 2
    /// and 3 suffixes repeat that set.
    /// </summary>
    [Serializable]
    class VendorDisposalRate{
        [SQLite.PrimaryKey]
        [SQLite.Unique]        
        //Site (String)_Waste (String)
        public String Id { get; set; }
        public decimal VendorNumber { get; set; }
        public string WasteType { get; set; }
        public string Uom { get; set; }
        public decimal Rate { get; set; }
        public decimal RateCharge { get; set; }
        public string Description { get; set; }
        public decimal Rate2 { get; set; }
        public decimal RateCharge2 { get; set; }
        public string Description2 { get; set; }
        public decimal Rate3 { get; set; }
        public decimal RateCharge3 { get; set; }
        public string Description3 { get; set; }
    }
    /// <summary>
    /// Not marked Serializable and has no key attribute, unlike the stored models in this file. It
    /// is a plain holder for a computed charge.
    /// </summary>
    public class TicketChargeInfo
    {
        public decimal TotalChargeExcTax { get; set; }
        public int MaxTieredPriceApplied { get; set; }
        public string TieredPriceDetail { get; set; }
    }
}
