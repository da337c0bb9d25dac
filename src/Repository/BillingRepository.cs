/*
 * Stores billing price rows in the local SQLite table and picks the price row that applies to a
 * weighbridge ticket. Saving replaces the table's contents by default and runs under a lock.
 * Lookup loads every stored row, filters the rows with MatchPrice, and keeps the most specific
 * match through a chain of tie-break comparisons.
 */
using System.Collections.Generic;
using GenLib.Utils;
using WeighbridgeModule.Model;

namespace WeighbridgeModule.Repository
{
    internal class BillingRepository
    {
        #region Fields

        private static readonly string LogSource = "BillingRepository";

        /// <summary>
        /// Serialises SaveBillingInfoList calls so that one call's delete and inserts don't
        /// interleave with another's; reads don't take this lock.
        /// </summary>
        private static object _billingInfoLocker = new object();

        #endregion

        #region Public Methods

        public static void SaveBillingInfoList(List<BillingInfo> info, bool deleteOldData = true)
        {
            lock (_billingInfoLocker)
            {
                // With the default of true the table is emptied first, so the list becomes the
                // full price set; with false the rows are merged by primary key.
                if (deleteOldData)
                {
                    int deleteCount = SQLiteDb.Conn.DeleteAll<BillingInfo>();
                    Logger.Info(LogSource, string.Format("{0} rows deleted", deleteCount));
                }

                foreach (var item in info)
                {
                    SQLiteDb.Conn.InsertOrReplace(item);
                }
            }
        }

        public static List<BillingInfo> GetAllBillingInfo()
        {
            return SQLiteDb.Conn.Table<BillingInfo>().ToList();
        }

        #endregion

        #region Non-public Methods

        /// <summary>
        /// Waste type and service function must match exactly. Container type, site and hauler act
        /// as wildcards when blank, "0" or 0 on either side. A price with an effective date applies
        /// only from that date, so the ticket then needs a GenerationTime.
        /// </summary>
        internal static bool MatchPrice(decimal custNum, Ticket ticket, BillingInfo price)
        {
            if (price.CustomerNumber == custNum && price.WasteType == ticket.WasteType)
            {
                if ((string.IsNullOrEmpty(price.ContainerType) || string.IsNullOrEmpty(ticket.ContainerType) || price.ContainerType == ticket.ContainerType) && (price.ServiceFunction == ticket.ServiceFunction))
                {
                    if ((price.SiteNumber == ticket.SiteNumber || string.IsNullOrEmpty(price.SiteNumber) || price.SiteNumber == "0" || ticket.SiteNumber == "0") && ((price.HaulerNumber == ticket.HaulerNumber || price.HaulerNumber == 0 || ticket.HaulerNumber == 0) && (!price.EffectiveDate.HasValue || price.EffectiveDate.Value <= ticket.GenerationTime.Value)))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        public static BillingInfo GetBillingInfo(Ticket ticket, BillingInfoSource type)
        {
            BillingInfo billingInfo = null;
            // Scale-site lookups use customer number 0, so only prices stored under customer 0 can
            // match.
            decimal customerNum = type == BillingInfoSource.ScaleSite ? 0 : ticket.CustomerNumber;
            foreach (var item in GetAllBillingInfo())
            {
                if (MatchPrice(customerNum, ticket, item))
                {
                    // The most specific price: by site, then customer, container, hauler, and the latest effective date.
                    int more = billingInfo == null ? 1 : string.Compare(item.SiteNumber, billingInfo.SiteNumber);
                    // Each later step runs only on a tie. For example, with a current site of "0"
                    // and a candidate site of "12", string.Compare is positive and the candidate
                    // wins. With equal sites and customers, container and then hauler decide, and
                    // after that a later EffectiveDate. The date test is false when either date is
                    // null.
                    if (more == 0) more = item.CustomerNumber.CompareTo(billingInfo.CustomerNumber);
                    if (more == 0) more = string.Compare(item.ContainerType, billingInfo.ContainerType);
                    if (more == 0) more = item.HaulerNumber.CompareTo(billingInfo.HaulerNumber);
                    if (more > 0 || (more == 0 && billingInfo.EffectiveDate < item.EffectiveDate))
                    {
                        billingInfo = item;
                    }
                }
            }

            return billingInfo;
        }
        #endregion
    }
}
