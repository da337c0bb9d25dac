/*
 * Models a customer row in a local SQLite table keyed by customer number, and a manager that looks
 * customers up. Lookups can first fetch matching customers from the session's service and save
 * them through CustomerRepository, then answer by querying the local table. The local table is
 * therefore both cache and source of results. The list search and single lookup log and rethrow
 * service errors, while the asynchronous batch lookup logs them and falls back to local data.
 */
using GenLib.Utils;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WeighbridgeModule.Repository;

namespace WeighbridgeModule.Model
{
    [Serializable]
    class Customer
    {
        #region Properties
        /// <summary>
        /// Customer number is the table's primary key; FindCustomer and FindCustomersLocally look
        /// rows up by it.
        /// </summary>
        [PrimaryKey, Unique()]
        public decimal CustomerNumber { get; set; }

        // The Cash On Delivery customer, cash sale
        public bool IsCODCustomer { get { return CustomerNumber == 1 || CustomerNumber == 0; } }

        /// <summary>
        /// Name of the customer mapped from the column 'Name'.
        /// </summary>
        public string Name { get; set; }

        public string BranchId { get; set; }
        public string BranchTitle { get; set; }
        public string PurchaseOrderNum { get; set; }

        /// <summary>
        /// A purchase order is required only when PurchaseOrderNum holds the literal "REQUIRED",
        /// compared case-insensitively; any other value, including null, means not required.
        /// </summary>
        public bool PurchaseOrderRequired { get { return string.Equals(PurchaseOrderNum, "REQUIRED", StringComparison.InvariantCultureIgnoreCase); } }

        public CustomerStatus Status { get; set; }

        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string Suburb { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }

        public string GetFormatedAddress()
        {
            // Each address line gets a trailing newline marker so the join and replace below can
            // put those lines on their own lines; state and postcode share one part, separated by
            // a space.
            List<string> arr = new List<string> { AddressLine1+"\n", AddressLine2+"\n", Suburb, City, State + " " + PostalCode };
            // A missing address line becomes just "\n" and a missing state and postcode become "
            // ", both of which trim to empty and are dropped here.
            arr = arr.FindAll((e) => { return !string.IsNullOrEmpty(e) && !string.IsNullOrEmpty(e.Trim()); });
            // Example: "12 High St", "Unit 2", "Eastwood", "Sydney", "NSW", "2122" join to "12
            // High St\n, Unit 2\n, Eastwood, Sydney, NSW 2122", which becomes "12 High St,\nUnit
            // 2,\nEastwood, Sydney, NSW 2122".
            return string.Join(", ", arr).Replace("\n, ", ",\n");
        }

        public CustomerPaymentMethod PaymentMethod { get; set; }

        public DateTime? CreatedTime { get; set; }
        public DateTime? LastUpdatedTime { get; set; }
        #endregion
    }

    /// <summary>
    /// Looks customers up through the session's Service and the local SQLite table.
    /// </summary>
    class CustomerManager
    {
        private static readonly string LogSource = "CustomerManager";

        public CustomerManager(Session session)
        {
            Session = session;
        }

        public Session Session { get; private set; }

        /// <summary>
        /// Find customers depends on the parameters for a customer which meets all the conditions provided.
        /// </summary>
        public List<Customer> FindCustomers(string custNum, string name, string addr, bool onServer)
        {
            Logger.Info(LogSource, string.Format("Finding customers: custNum={0}, name=\"{1}\", addr=\"{2}\", onServer={3}", custNum, name, addr, onServer));

            List <Customer> customers = new List<Customer>();
            decimal id;
            // An empty or unparsable number becomes 0, which the search treats as no number
            // criterion.
            if (!decimal.TryParse(custNum, out id)) id = 0;
            if (string.IsNullOrWhiteSpace(name)) name = string.Empty;
            if (string.IsNullOrWhiteSpace(addr)) addr = string.Empty;
            // With no number, name or address given, an empty list is returned without contacting
            // the server or the database.
            if (id == 0 && string.IsNullOrWhiteSpace(name) && string.IsNullOrWhiteSpace(addr)) return customers;

            if (onServer)
            {
                // Server results are saved locally first so the local query below includes them; a
                // failure is logged and rethrown, so no local results are returned.
                try { CustomerRepository.SaveCustomers(Session.Service.FindCustomers(id, name, addr)); }
                catch (Exception ex) { Logger.Warn(LogSource, $"Error occured when FindCustomers: {ex.Message}"); throw; }
            }


            var table = SQLiteDb.Conn.Table<Customer>();
            if (id != 0) table = table.Where(e => e.CustomerNumber == id);
            // Name and address match as case-insensitive substrings by upper-casing both sides,
            // the address only against AddressLine1; all given criteria must hold together.
            if (!string.IsNullOrEmpty(name)) table = table.Where(e => e.Name.ToUpper().Contains(name.ToUpper()));
            if (!string.IsNullOrEmpty(addr)) table = table.Where(e => e.AddressLine1.ToUpper().Contains(addr.ToUpper()));
            customers = table.ToList();

            Logger.Info(LogSource, $"{customers.Count()} customers found.");
            return customers;
        }

        /// <summary>
        /// Finds the customers (asynchrous).
        /// </summary>
        /// <param name="custNumbers">The customer numbers.</param>
        /// <returns></returns>
        public async Task<Dictionary<decimal, Customer>> FindCustomers(List<decimal> custNumbers)
        {
            var res = new Dictionary<decimal, Customer>();
            // A null or empty list gives an empty dictionary.
            if (custNumbers == null || custNumbers.Count == 0) return res;

            // Numbers of zero or below are dropped before both the server and the local lookup.
            custNumbers = custNumbers.FindAll((e) => { return e > 0; });         // exclude the '0' customer number
            Logger.Info(LogSource, $"Finding customers by id: {string.Join(",", custNumbers)}");
            try
            {
                List<Customer> downloaded = null;   // the downloaded result
                // The service call runs on a thread-pool task so the caller is not blocked while
                // it downloads.
                await Task.Run(() => { return downloaded = Session.Service.FindCustomers(custNumbers); });        // Download up-to-date customer
                // Any error from the download or the save is only logged, so the result falls back
                // to what the local table already holds.
                CustomerRepository.SaveCustomers(downloaded);
            }
            catch (Exception ex) { Logger.Warn(LogSource, $"Error occured when FindCustomers: {ex.Message}"); }

            // Numbers with no local row are simply absent from the returned dictionary.
            return FindCustomersLocally(custNumbers);
        }

        /// <summary>
        /// Find the customers which given customer numbers from local database directly..
        /// </summary>
        /// <param name="custNumbers">The customer numbers.</param>
        /// <returns></returns>
        public Dictionary<decimal, Customer> FindCustomersLocally(IList<decimal> custNumbers)
        {
            // Duplicate input numbers collapse in the set, and each customer appears once, keyed
            // by its primary key.
            var nums = new HashSet<decimal>(custNumbers);
            var res = SQLiteDb.Conn.Table<Customer>().Where(item => nums.Contains(item.CustomerNumber));
            var dic = res.ToDictionary(x => x.CustomerNumber, x => x);

            Logger.Info(LogSource, $"Found {dic.Count} customers.");
            return dic;
        }

        public Customer FindCustomer(string custNumber, bool onServer)
        {
            decimal cn;
            // A non-numeric number returns null without contacting the server.
            if (!decimal.TryParse(custNumber, out cn)) return null;



            if (onServer)
            {
                // The server copy is saved before the local Find so the result reflects it;
                // service errors are not caught here.
                CustomerRepository.SaveCustomer(Session.Service.GetCustomer(cn));
            }
            // Find returns null when no row has this number.
            return SQLiteDb.Conn.Find<Customer>(cn);
        }
    }
}
