/*
 * Writes customer rows to the local SQLite database, either singly or in bulk, and counts them.
 */
using System.Collections.Generic;
using System.Diagnostics;
using GenLib.Utils;
using WeighbridgeModule.Model;

namespace WeighbridgeModule.Repository
{
    internal class CustomerRepository
    {
        #region Fields

        private static readonly string LogSource = "CustomerRepository";

        #endregion

        #region Public Methods

        public static void SaveCustomer(Customer item)
        {
            // A null customer is ignored rather than written.
            if (item != null)
            {
                SQLiteDb.Conn.InsertOrReplace(item);
            }
        }

        public static void SaveCustomers(List<Customer> items)
        {
            if ((items == null) || (items.Count == 0))
            {
                return;
            }

            // The logged time includes waiting for the shared transaction lock as well as the
            // inserts.
            Stopwatch sw = new Stopwatch();
            sw.Start();

            Logger.Info(LogSource, string.Format("Saving {0} customers...", items.Count));
            // All rows go in one transaction through the shared lock, so they commit together or,
            // on an exception, not at all.
            SQLiteDb.RunInTransactionThreadSafe(() =>
            {
                foreach (var cust in items)
                {
                    SQLiteDb.Conn.InsertOrReplace(cust);
                }
            }, "SaveCustomers");
            Logger.Info(LogSource, string.Format("Saved {0} customers, took {1} ms.", items.Count, sw.ElapsedMilliseconds));
        }

        public static int GetCustomersCount()
        {
            return SQLiteDb.Conn.Table<Customer>().Count();
        }

        #endregion
    }
}
