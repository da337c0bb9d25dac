/*
 * Holds the locally cached truck record and a manager that searches for trucks and saves them.
 * TruckManager reads through TruckRepository from the local SQLite table. A server search first
 * stores the server's matches locally and then runs the same local search, so results always come
 * from the local database. Saving a truck uploads its tare weight through the session's service
 * before it writes the truck locally.
 */
using GenLib.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WeighbridgeModule.Repository;

namespace WeighbridgeModule.Model
{
    [Serializable]
    class Truck
    {
        [SQLite.PrimaryKey]
        public string TruckNumber { get; set; }
        public string PlateNumber { get; set; }
        public string MdtSerialNum { get; set; }
        public string Class { get; set; }
        public string CertifiedWasteTypes { get; set; }

        /// <summary>
        /// Comma separated container types.
        /// </summary>
        public string ContainerTypes { get; set; }
        /// <summary>
        /// Compared with nothing here. It is the value that SaveTruck uploads as the tare weight.
        /// </summary>
        public decimal TareWeightInKg { get; set; }
        public DateTime? TareWeightDate { get; set; }
        public DateTime? TareWeightExpiryDate { get; set; }
        public decimal CustomerNumber { get; set; }
        public decimal MaximumWeight { get; set; }
        public bool Disabled { get; set; }

        public override string ToString()
        {
            return string.Format("[Truck: {0}, Plate: {1}, Tare: {2} kg, Customer: {3}]", TruckNumber, PlateNumber, TareWeightInKg, CustomerNumber);
        }
    }

    class TruckManager
    {
        private static readonly string LogSource = "TruckManager";

        public TruckManager(Session session)
        {
            Session = session;
        }

        public Session Session { get; private set; }

        public Truck FindTruckInLocalDatabase(string truckNumber)
        {
            return TruckRepository.GetTruck(truckNumber);
        }

        /// <summary>
        /// The trucks whose truck or plate number contains the text; from the server first if onServer.
        /// </summary>
        public List<Truck> FindTrucks(string truckOrPlate, bool onServer)
        {
            Logger.Info(LogSource, string.Format("Finding trucks: truckOrPlate=\"{0}\", onServer={1}", truckOrPlate, onServer));

            List<Truck> trucks = new List<Truck>();
            // Blank or whitespace input returns an empty list without touching the server or the
            // database.
            if (string.IsNullOrWhiteSpace(truckOrPlate)) return trucks;
            truckOrPlate = truckOrPlate.Trim();

            if (onServer)
            {
                // A server failure is logged and rethrown, so no local search runs after a failed
                // download.
                try { TruckRepository.SaveTrucks(Session.Service.GetTrucks(truckOrPlate)); }
                catch (Exception ex) { Logger.Warn(LogSource, $"Error occured when FindTrucks: {ex.Message}"); throw; }
            }

            // The trimmed text is matched as a substring of either the truck number or the plate
            // number.
            trucks = TruckRepository.FindTrucks(truckOrPlate);

            Logger.Info(LogSource, $"{trucks.Count} trucks found.");
            return trucks;
        }

        /// <summary>
        /// The trucks of the given numbers that are in the local database, by truck number.
        /// </summary>
        public Dictionary<string, Truck> FindTrucksPlateNumbers(List<string> truckNumbers)
        {
            // TruckNumber is the table's primary key, so the keys are unique. Requested numbers
            // that are not stored locally are absent from the dictionary.
            return TruckRepository.GetTrucks(truckNumbers).ToDictionary(e => e.TruckNumber);
        }

        /// <summary>
        /// Uploads the truck's tare weight, then keeps it locally; throws when the upload fails.
        /// </summary>
        public async Task SaveTruck(Truck truck)
        {
            Logger.Info(LogSource, string.Format("Saving truck {0}", truck));
            // The upload runs on a pool thread. If it throws, the exception reaches the caller and
            // the local copy is not written.
            await Task.Run(() => Session.Service.UpdateTruckTareWeight(truck));
            TruckRepository.SaveTruck(truck);
        }
    }
}
