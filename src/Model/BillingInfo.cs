using System;
using GenLib.Utils;

namespace WeighbridgeModule.Model
{
    /// <summary>
    /// The customers billing information defined in Wastedge. 
    /// </summary>
    public class BillingInfo
    {
        /// <summary>
        /// The SQLite mapper needs a parameterless constructor. Rows built this way start with the
        /// Ticket source until Source is set.
        /// </summary>
        public BillingInfo() : this(BillingInfoSource.Ticket) { }

        public BillingInfo(BillingInfoSource source)
        {
            Source = source;
        }

        #region Properties
        /// <summary>
        /// The primary key of 'Ticket____CustomerSiteWasteTypeService'. 
        /// </summary>
        /// <remarks>format: Source|Site|WasteType|ServiceFunction|ContainerType|Customer|Hauler|EffectiveDate
        /// | is not allowed in iplace, so use it as delimiter. </remarks>
        private string _id;

        /// <summary>
        /// The link between site waste and cost/sales charge tables, 
        /// </summary>
        [SQLite.PrimaryKey, SQLite.Unique]
        public string Id
        {
            get
            {
                // Built only once and then cached. Changing any part of the key afterwards leaves
                // Id unchanged unless Id is reset to null or empty. An explicit setter value
                // always wins.
                if (string.IsNullOrEmpty(_id))
                {
                    // Nulls join as empty text, and Source joins as its number. For example,
                    // source 2, site "A", waste "GW", container "BIN", customer 5, hauler 0 and no
                    // date give "2|A|GW|<function>|BIN|5|0|". Decimals and dates format with the
                    // current culture.
                    _id = string.Join("|", new object[] { (int)Source, SiteNumber, WasteType, ServiceFunction, ContainerType, CustomerNumber, HaulerNumber, EffectiveDate });
                }
                return _id;
            }
            set { _id = value; }
        }

        /// <summary>
        /// The Agent Contract No.
        /// </summary>
        public string IdFromServer { get; set; }

        /// <summary>
        /// The source of this billing information
        /// </summary>
        public BillingInfoSource Source { get; set; }

        /// <summary>
        ///  Stored in 'dbid'-Customers
        /// </summary>
        public decimal CustomerNumber { get; set; }

        /// <summary>
        /// Stored in 'dbo'-'Ticket____CustomMaterialNumbers'
        /// </summary>
        public String SiteNumber { get; set; }

        public string ContainerType { get; set; }

        /// <summary>
        /// Waste Type, Stored in 'Ticket____CustomerSiteWasteType'
        /// </summary>
        public string WasteType { get; set; }

        /// <summary>
        /// Service Contract Number, Stored in 'Ticket____CustomerSiteWasteType'
        /// </summary>
        public string ServiceType { get; set; }

        public string PriceCode { get; set; }

        public TicketServiceFunction ServiceFunction { get; set; }

        /// <summary>
        /// Stored in 'dbo'-'Ticket____CustomerSiteWasteTypeService'
        /// </summary>
        public DateTime? EffectiveDate { get; set; }
        public decimal HaulerNumber { get; set; }

        /// <summary>
        /// To indicate whether this SiteWaste combination is available
        /// </summary>
        public bool NotAvailable { get; set; }

        public string BillingUnit { get; set; }

        /// <summary>
        /// Recomputed from BillingUnit on every read, so it is never stored separately.
        /// </summary>
        public TicketBillingType BillingUnitType { get { return GetBillingUnitType(BillingUnit); } }

        /// <summary>
        /// Gets the type of the billing unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <returns></returns>
        public static TicketBillingType GetBillingUnitType(string unit)
        {
            // Case is ignored. A null, empty or unrecognised unit falls through to Weight.
            if (string.Equals(unit, "EA", StringComparison.OrdinalIgnoreCase) || string.Equals(unit, "LD", StringComparison.OrdinalIgnoreCase)) return TicketBillingType.Quantity;
            if (string.Equals(unit, "M3", StringComparison.OrdinalIgnoreCase) || string.Equals(unit, "LT", StringComparison.OrdinalIgnoreCase)) return TicketBillingType.Volume;
            return TicketBillingType.Weight;
        }

        /// <summary>
        /// To indicate whether the calculated charge can be updated by the user manually
        /// </summary>
        public bool AllowManualOverride { get; set; }

        public decimal MinPrice { get; set; }
        public decimal MaxPrice { get; set; }
        public decimal MinWeight { get; set; }

        public decimal BillingRate1 { get; set; }
        public decimal MinQty { get; set; }
        public decimal MaxQty1 { get; set; }

        public decimal BillingRate2 { get; set; }
        public decimal MaxQty2 { get; set; }

        public decimal BillingRate3 { get; set; }
        public decimal MaxQty3 { get; set; }

        public decimal TaxRate { get; set; }

        #endregion

        #region Methods

        public bool HasValidTieredPricing => IsValidTieredPricing(MinQty, new decimal[] { MaxQty1, MaxQty2, MaxQty3 });

        public static bool IsValidTieredPricing(decimal min, decimal[] tiers)
        {
            // Each tier must be non-negative and no larger than the next, unless the next is 0,
            // which ends the ordering check. {10, 20, 30} and {10, 0, 0} pass, while {10, 5, 20}
            // fails. An empty or one-element array passes.
            for (int i = 0; i < tiers.Length - 1; i++)
            {
                if (tiers[i] < 0 || tiers[i] > tiers[i + 1] && 0 != tiers[i + 1])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Determines whether the amount is zero dollar and zero cent. e.g. $0.003 is a zero cent amount
        /// </summary>
        /// <param name="amount">The amount.</param>
        public static bool IsZeroCent(decimal amount)
        {
            // Decimal.Round uses banker's rounding, so 0.004 and 0.005 count as zero cent, but
            // 0.015 rounds to 0.02 and does not.
            return RoundMoney(amount, 2) == 0;
        }

        public static decimal RoundMoney(decimal amount, int dec = 4)
        {
            // Midpoints round to the even digit: 1.23455 gives 1.2346, and 1.23445 gives 1.2344.
            return Decimal.Round(amount, dec);
        }
        #endregion
    }
}
