/*
 * Customer and invoice-setting lookups against the server API. Customer searches build a filter
 * string and run it through QueryCustomers, which reads every result row into a Customer.
 * GetCustomer and the list overload share that path.
 */
using System;
using System.Collections.Generic;
using GenLib.Utils;
using Newtonsoft.Json.Linq;
using WastedgeApi;
using WeighbridgeModule.Model;

namespace WeighbridgeModule.Service
{
    partial class WastedgeTicketService
    {
        private readonly static string InvoiceSettingTable = "system/invoice_setting";

        private InvoiceSetting GetInvoiceSetting()
        {
            Logger.Info(LogSource, "Getting Invoice Setting...");
            // The table path is URI-escaped because it contains a slash and is sent as a query
            // parameter.
            string jsonString = _api.ExecuteRaw("actions/GetSystemTables", string.Format("Tables={0}", Uri.EscapeUriString(InvoiceSettingTable)), "GET");

            JObject json = (JObject)ParseJson(jsonString);
            // Only the first row is used; an empty table returns null.
            foreach (JToken temp in json[InvoiceSettingTable].Children())
            {
                InvoiceSetting setting = new InvoiceSetting();
                setting.Id = Convert.ToInt32(temp["$id"]);
                setting.TaxCode = Convert.ToString(temp["tax_code"]);
                // The tax rate is parsed with the service's fixed culture, so the decimal
                // separator does not depend on the local machine.
                setting.TaxRate = Convert.ToDecimal(temp["tax_rate"], _defaultCultureInfo);
                Logger.Info(LogSource, string.Format("Got {0}", setting));
                return setting;
            }

            return null;
        }

        public List<Customer> FindCustomers(decimal custNumber, string name, string address)
        {
            List<string> filters = new List<string>();
            // A customer number of 0 means no number filter; blank name or address are skipped
            // too.
            if (custNumber != 0)
                filters.Add(string.Format(_defaultCultureInfo, "cust_number={0}", custNumber));
            if (!string.IsNullOrEmpty(name))
                filters.Add(string.Format("name LIKE '%{0}%'", GetEscapedString(name)));
            if (!string.IsNullOrEmpty(address))
                filters.Add(string.Format("address_1 LIKE '%{0}%'", GetEscapedString(address)));

            // The conditions are AND-joined, for example 1200 and "Smith" give cust_number=1200
            // AND name LIKE '%Smith%' with the name passed through GetEscapedString.
            return QueryCustomers(string.Join(" AND ", filters));
        }

        public List<Customer> FindCustomers(List<decimal> custNumbers)
        {
            // Returns an empty list without calling the server when no numbers are given.
            if (custNumbers == null || custNumbers.Count == 0)
                return new List<Customer>();

            // Numbers are formatted with the fixed culture, so 1200 and 1300.5 give cust_number IN
            // (1200,1300.5).
            return QueryCustomers(string.Format(_defaultCultureInfo, "cust_number IN ({0})", string.Join(",", custNumbers.ConvertAll(e => e.ToString(_defaultCultureInfo)))));
        }

        public Customer GetCustomer(decimal custNumber)
        {
            List<Customer> customers = FindCustomers(new List<decimal> { custNumber });
            // Returns null when no customer has that number.
            return customers.Count > 0 ? customers[0] : null;
        }

        private List<Customer> QueryCustomers(string filter)
        {
            Logger.Info(LogSource, string.Format("FindCustomers, Query:{0}", filter));

            EntitySchema schema = GetEntitySchema(_entityPaths["Customer"]);
            ApiQuery query = _api.CreateQuery(schema);
            query.Query = filter;
            // Results use the concise output format, with the customer display fields, and
            // FillCustomerData reads each row into a Customer.
            query.Output = OutputFormat.Concise;
            query.Display = CustomerQueryDisplayFilter;
            ResultSet reader = ExecuteReader(query);

            List<Customer> customers = new List<Customer>();
            while (reader.Next())
            {
                Customer customer = new Customer();
                FillCustomerData(customer, reader);
                customers.Add(customer);
            }

            Logger.Info(LogSource, string.Format("FindCustomers returns {0} customers.", customers.Count));
            return customers;
        }
    }
}
