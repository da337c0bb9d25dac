/*
 * Reads and writes the local Truck table through the shared SQLite connection. It looks trucks up
 * by primary key, by a list of truck numbers or by substring. Every save replaces any existing row
 * with the same truck number.
 */
using System.Collections.Generic;
using System.Linq;
using GenLib.Utils;
using WeighbridgeModule.Model;

namespace WeighbridgeModule.Repository
{
    internal static class TruckRepository
    {
        #region Fields

        private static readonly string LogSource = "TruckRepository";

        #endregion

        #region Public Methods

        public static Truck GetTruck(string truckNumber)
        {
            // Looks up by primary key and gives null when no row has that truck number.
            return SQLiteDb.Conn.Find<Truck>(truckNumber);
        }

        public static List<Truck> GetTrucks(string truckNumber)
        {
            return SQLiteDb.Conn.Table<Truck>().Where(item => item.TruckNumber == truckNumber).ToList();
        }

        public static List<Truck> GetTrucks(IEnumerable<string> truckNumbers)
        {
            var nums = truckNumbers.ToList();
            // The numbers are copied into a list that the query's Contains reads, so the input
            // sequence is enumerated only once.
            return SQLiteDb.Conn.Table<Truck>().Where(item => nums.Contains(item.TruckNumber)).ToList();
        }

        public static List<Truck> FindTrucks(string keyword)
        {
            // The keyword 12 gives %12% and matches anywhere in either column. A % or _ inside the
            // keyword also acts as a wildcard.
            var like = string.Format("%{0}%", keyword);
            return SQLiteDb.Conn.Query<Truck>("SELECT * FROM Truck WHERE TruckNumber LIKE ? OR PlateNumber LIKE ? ORDER BY TruckNumber", like, like);
        }

        public static int GetTrucksCount()
        {
            return SQLiteDb.Conn.Table<Truck>().Count();
        }

        public static void SaveTruck(Truck item)
        {
            // InsertOrReplace overwrites any row with the same TruckNumber, so saving twice leaves
            // one row.
            SQLiteDb.Conn.InsertOrReplace(item);
        }

        public static void SaveTrucks(List<Truck> items)
        {
            Logger.Info(LogSource, string.Format("Saving {0} trucks...", items.Count));
            // All the rows of this batch are inserted inside one call to the transaction helper,
            // labelled SaveTrucks.
            SQLiteDb.RunInTransactionThreadSafe(() =>
            {
                foreach (var item in items)
                {
                    SQLiteDb.Conn.InsertOrReplace(item);
                }
            }, "SaveTrucks");
        }

        #endregion
    }
}
