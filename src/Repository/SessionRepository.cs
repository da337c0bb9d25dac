/*
 * Keeps the local cache of session values, reference data, bookings and route summaries on the
 * shared SQLite connection, plus the ticket number counter in an encrypted XML file. Most types
 * follow one pattern: a getter that reads the whole table and a saver that upserts by primary key.
 * Bulk saves go through SaveItems so they run in one locked transaction. Some savers empty the
 * table first, and some derive fields before saving, so vendors and route summaries depend on
 * disposal rates and service codes having been saved earlier.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using GenLib.Utils;
using SQLite;
using WeighbridgeModule.Model;

namespace WeighbridgeModule.Repository
{
    // We'll save all values in this class.
    internal static class SessionRepository
    {
        #region Fields

        private static readonly string LogSource = "SessionRepository";

        #endregion

        #region Public Methods

        /// <summary>
        /// Empties every table the connection has mapped inside one transaction. A table whose
        /// delete raises a SQLite error is logged and skipped, so the remaining tables still get
        /// cleared.
        /// </summary>
        public static void Clear()
        {
            Logger.Info(LogSource, "Clearing cache...");
            SQLiteDb.RunInTransactionThreadSafe(() =>
            {
                foreach (var mapping in SQLiteDb.Conn.TableMappings)
                {
                    Logger.Info(LogSource, string.Format("Deleting all obj in \"{0}\"...", mapping.TableName));
                    try
                    {
                        SQLiteDb.Conn.DeleteAll(mapping);
                    }
                    catch (SQLiteException sqliteEx)
                    {
                        Logger.Warn(LogSource, string.Format("  Failed: {0}", sqliteEx.Message));
                    }
                }
            }, "Clear");
            Logger.Info(LogSource, "Cache cleared.");
        }

        /// <summary>
        /// Values are stored as strings and turned back into T with the type's TypeDescriptor
        /// converter. For example, SetGenericInfo("n", 5) stores "5", and
        /// GetGenericInfo&lt;int&gt;("n") returns 5. A missing key or a NotSupportedException gives
        /// default(T); other conversion exceptions reach the caller.
        /// </summary>
        public static T GetGenericInfo<T>(string key)
        {
            SessionInfo si = SQLiteDb.Conn.Find<SessionInfo>(key);
            if (si == null)
            {
                return default(T);
            }

            string value = si.Value;
            var converter = TypeDescriptor.GetConverter(typeof(T));
            try 
            {
                return (T)converter.ConvertFromString(value);
            }
            catch (NotSupportedException)
            {
                return default(T);
            }
        }

        public static void SetGenericInfo(string key, object value)
        {
            // Stores value.ToString(), so the type's converter must be able to parse that text
            // back for GetGenericInfo to recover it; null is stored as null.
            SessionInfo s = new SessionInfo { Key = key, Value = value == null ? null : value.ToString() };
            SQLiteDb.Conn.InsertOrReplace(s);
        }
        
        /// <summary>
        /// Upserts by primary key in a single transaction taken through the shared lock, so a
        /// failing item leaves none of the list written.
        /// </summary>
        private static void SaveItems<T>(List<T> items)
        {
            SQLiteDb.RunInTransactionThreadSafe(() =>
            {
                foreach (var item in items)
                {
                    SQLiteDb.Conn.InsertOrReplace(item);
                }
            }, "SaveItems");
        }

        private static List<T> GetAllItems<T>() where T : new()
        {
            return SQLiteDb.Conn.Table<T>().ToList();
        }

        // Specific methods for each item type.
        // One method to get all, and one to save all.
        // Also one "session info" methods to get / set specific item.

        public static List<User> GetLoggedInUsers()
        {
            return SQLiteDb.Conn.Table<User>().ToList();
        }

        /// <summary>
        /// Upserts by primary key, so saving a user that is already stored overwrites it.
        /// </summary>
        public static void SaveLoggedInUser(User user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }
            SQLiteDb.Conn.InsertOrReplace(user);
        }

        public static InvoiceSetting GetInvoiceSetting()
        {
            // Returns the first stored row, or null when none has been saved.
            return SQLiteDb.Conn.Table<InvoiceSetting>().FirstOrDefault();
        }

        public static void SaveInvoiceSetting(InvoiceSetting data)
        {
            Logger.Info(LogSource, "Saving invoice setting.");
            SQLiteDb.Conn.InsertOrReplace(data);
        }

        public static List<Branch> GetBranches()
        {
            return SQLiteDb.Conn.Table<Branch>().ToList();
        }

        public static void SaveBranches(List<Branch> data)
        {
            Logger.Info(LogSource, "Saving branches.");
            // Replaces the whole branch list, but the delete and the insert run as separate
            // statements outside any transaction.
            SQLiteDb.Conn.Table<Branch>().Delete(x => true);
            SQLiteDb.Conn.InsertAll(data);
        }

        private static string TicketNumberFileName
        {
            get
            {
                return Path.Combine(Program.AppDataPath, "TicketNum.dat");
            }
        }

        public static TicketNumber GetCurrentTicketNumber()
        {
            // Returns whatever the encrypted file holds; the methods below treat null as no
            // counter stored yet.
            return XmlFileHelper.LoadFromXmlEncrypted<TicketNumber>(TicketNumberFileName);
        }

        public static TicketNumber GenerateNextTicketNumber()
        {
            TicketNumber num = GetCurrentTicketNumber();
            // For example, a LocalSeqNum of 41 becomes 42 and is saved. At 9999 the number is
            // returned unchanged and not saved; within this class only ResetTicketNumber brings it
            // back to 0. A null counter is returned as null.
            if (num != null && num.LocalSeqNum < 9999)
            {
                num.LocalSeqNum++;
                XmlFileHelper.SaveToXmlEncrypted(TicketNumberFileName, num);
            }

            Logger.Info(LogSource, string.Format("Next Ticket Number is: {0}", num == null ? "N/A" : num.ToString()));
            return num;
        }

        public static TicketNumber ResetTicketNumber(int newUniqueSeqNum)
        {
            Logger.Info(LogSource, string.Format("Resetting ticket number using USN: {0}", newUniqueSeqNum));

            TicketNumber num = GetCurrentTicketNumber();
            if (num == null)
            {
                Logger.Info(LogSource, "Current ticket number not found");
                // With no stored counter a blank one is started, so the reset writes a file either
                // way.
                num = new TicketNumber();
            }
            num.UniqueSeqNum = newUniqueSeqNum;
            num.LocalSeqNum = 0;

            XmlFileHelper.SaveToXmlEncrypted(TicketNumberFileName, num);

            // Reads the file back, so the logged value shows what was persisted rather than the
            // in-memory copy.
            Logger.Info(LogSource, string.Format("After reset, current ticket number is: {0}", GetCurrentTicketNumber()));
            return num;
        }

        public static void SaveWasteTypes(List<WasteType> items)
        {
            // Upserts each row directly, outside a transaction, and keeps stored rows that are not
            // in the list.
            foreach (var item in items)
            {
                SQLiteDb.Conn.InsertOrReplace(item);
            }
        }

        public static List<WasteType> GetWasteTypes()
        {
            return SQLiteDb.Conn.Table<WasteType>().Select(item => item).ToList();
        }

        public static void SaveSuburbs(List<Suburb> items)
        {
            // Old suburbs are deleted before, and outside, the transaction that inserts the new
            // list.
            SQLiteDb.Conn.DeleteAll<Suburb>();
            SaveItems(items);
        }

        public static List<Suburb> GetSuburbs()
        {
            return SQLiteDb.Conn.Table<Suburb>().Select(item => item).ToList();
        }

        public static void SaveVendorDisposalRates(List<VendorDisposalRate> items)
        {
            SaveItems(items);
        }

        public static void SaveVendors(List<Vendor> vendors)
        {
            // Builds each vendor's WasteTypes from the disposal rates already stored by appending
            // "," plus each rate's waste type. For example, null with rates GW and MSW becomes
            // ",GW,MSW". Disposal rates must be saved before vendors for this to pick them up, and
            // any existing WasteTypes text stays in front.
            foreach (var item in vendors)
            {
                SQLiteDb.Conn.Table<VendorDisposalRate>().Where(e => e.VendorNumber == item.VendorNumber).ToList().ForEach(e => item.WasteTypes += "," + e.WasteType);
            }
            SaveItems(vendors);
        }

        public static List<Vendor> GetVendors()
        {
            return GetAllItems<Vendor>();
        }

        public static IList<WasteInventory> GetWasteInventory()
        {
            return GetAllItems<WasteInventory>();
        }

        public static IList<WasteInventory> GetWasteInventory(string wasteType, string subLocationId)
        {
            // Limited to this installation's site; a null or empty waste type or sub-location
            // filter matches every row.
            return SQLiteDb.Conn.Table<WasteInventory>().Where(item => item.SiteId == Program.InstallationSettings.SiteNumber && ((wasteType == null || wasteType == "") || item.WasteTypeCode == wasteType) && ((subLocationId == null || subLocationId == "") || item.SubLocationVendorId == subLocationId)).ToList();
        }

        public static void SaveWasteInventory(List<WasteInventory> items)
        {
            SaveItems(items);
        }

        public static void SaveServiceCodes(List<ServiceCode> items)
        {
            SaveItems(items);
        }

        public static List<ServiceCode> GetServiceCodes()
        {
            return GetAllItems<ServiceCode>();
        }

        public static void SaveContainerTypes(List<ContainerType> items)
        {
            SaveItems(items);
        }

        public static List<ContainerType> GetContainerTypes()
        {
            return GetAllItems<ContainerType>();
        }

        public static List<Booking> GetBookings(string keywords, string truckNum, DateTime startDate, DateTime endDate, int maxCount = 1000)
        {
            // Dates are compared as tick counts because the connection stores DateTime as ticks;
            // BETWEEN includes both ends.
            long startDateInTicks = startDate.Ticks;
            long endDateInTicks = endDate.Ticks;            
            // Parameter values must be added in the order their ? markers appear in the SQL: the
            // truck number first, then the nine keyword values.
            List<object> args = new List<object>();
            
            // TRUE fills the place of an omitted filter so the WHERE clause keeps the same shape.
            string truckNumCond = "TRUE";
            if (!string.IsNullOrEmpty(truckNum))
            {
                truckNumCond = "TruckNumber=?";
                args.Add(truckNum);
            }
            string keywordsCond = "TRUE";
            if (!string.IsNullOrEmpty(keywords))
            {
                string likeKeywords = "%" + keywords + "%";
                keywordsCond = "Id LIKE ?";
                // Only the Id search swaps dots for pipes. For example, the keywords "12.3" search
                // Id for "%12|3%" and the other columns for "%12.3%".
                args.Add("%" + keywords.Replace(".", "|") + "%");
                keywordsCond += " OR TruckNumber LIKE ?";
                args.Add(likeKeywords);
                keywordsCond += " OR CustomerName LIKE ?";
                args.Add(likeKeywords);
                keywordsCond += " OR CustomerAddress LIKE ?";
                args.Add(likeKeywords);
                keywordsCond += " OR PurchaseOrderNum LIKE ?";
                args.Add(likeKeywords);
                keywordsCond += " OR TicketNum LIKE ?";
                args.Add(likeKeywords);
                keywordsCond += " OR ContainerType LIKE ?";
                args.Add(likeKeywords);
                keywordsCond += " OR WasteType LIKE ?";
                args.Add(likeKeywords);
                keywordsCond += " OR RemovedBinIDs LIKE ?";
                args.Add(likeKeywords);
            }

            string sql = string.Format("SELECT * FROM Booking WHERE (TransDate BETWEEN {0} AND {1}) AND ({2}) AND ({3}) AND (TransStatus NOT IN ('V', 'I')) LIMIT {4}", startDateInTicks, endDateInTicks, truckNumCond, keywordsCond, maxCount + 1);

            var list = SQLiteDb.Conn.Query<Booking>(sql, args.ToArray());
            return list.ToList();
        }

        public static void SaveBookings(List<Booking> items)
        {
            SaveItems(items);
        }

        public static int GetBookingsCount()
        {
            return SQLiteDb.Conn.Table<Booking>().Count();
        }

        public static List<RouteSummary> GetRouteSummaries(string truckNumber, DateTime startDate, DateTime endDate)
        {
            // Both date bounds are inclusive.
            var query = SQLiteDb.Conn.Table<RouteSummary>().Where(item => item.TruckNumber == truckNumber && item.RouteDate >= startDate && item.RouteDate <= endDate);
            return query.ToList();
        }

        public static void SaveRouteSummaries(List<RouteSummary> items)
        {
            foreach (var item in items)
            {
                // Summaries with an Unknown service type take the type of their service code when
                // that code is stored. Service codes must therefore be saved first, and the code
                // table is reloaded for each such summary.
                if (item.ServiceType == ServiceType.Unknown && !string.IsNullOrEmpty(item.ServiceCode))
                {
                    //some route summaries can have Adhoc type
                    var serviceCode = GetServiceCodes().Find(x => x.Id == item.ServiceCode);
                    if (serviceCode != null)
                    {
                        item.ServiceType = serviceCode.Type;
                    }
                }
            }

            SaveItems(items);
        }

        #endregion
    }
}
