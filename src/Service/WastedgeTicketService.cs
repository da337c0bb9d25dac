/*
 * Implements ITicketService against a remote entity API. It handles login, with offline fallback
 * to users saved by earlier logins, downloads reference and operational data, and uploads tickets,
 * photos and truck tare weights. Entity reads go through GetEntitySchema and ExecuteReader, which
 * turn null-reference and web failures into ApplicationException with a readable message; custom
 * server actions go through _api.ExecuteRaw and ParseJson. Login must run first, because it
 * creates _api, stores _user and builds _currentSession, which later methods use. Branch rows flow
 * from the server into SessionRepository, then into Program.InstallationSettings.MyBranches, which
 * the customer query filters on. Tickets are read by FillTicketData and written by
 * CreateWebApiRecord, which map the same server field names in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WeighbridgeModule.Model;
using WastedgeApi;
using GenLib.Periphery.Scale;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GenLib.Utils;
using System.IO;
using WeighbridgeModule.Repository;
using System.Security.Cryptography;
using AzureFileStorageLib;
using System.Globalization;
using System.Diagnostics;

namespace WeighbridgeModule.Service
{
    partial class WastedgeTicketService : ITicketService
    {
        /// <summary>
        /// Tag passed as the source to every Logger call in this class, so its log lines can be
        /// told apart from other services.
        /// </summary>
        private readonly static string LogSource = "WastedgeTicketService";

        /// <summary>
        /// Created by Login and null before it. A call through a null _api inside GetEntitySchema
        /// or ExecuteReader raises NullReferenceException, which those wrappers report as a
        /// connection error.
        /// </summary>
        private Api _api;
        /// <summary>
        /// Maps logical names to server entity paths. Login checks that every value exists in the
        /// server schema, so an added entry makes online login fail on servers without that entity.
        /// Lookups use the keys exactly as spelled here, including "ContainterTypeTable" and
        /// "WasteIventory"; any other spelling throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string,string> _entityPaths;
        /// <summary>
        /// Lock object that lets only one thread at a time fetch an entity schema through _api.
        /// </summary>
        private object _schemaLocker = new object();
        /// <summary>
        /// Fixed culture passed to selected Convert.ToDecimal calls so that string values are
        /// parsed with '.' as the decimal separator whatever the machine culture is. Conversions
        /// without it use the current culture.
        /// </summary>
        private CultureInfo _defaultCultureInfo = new CultureInfo("en-us");
        /// <summary>
        /// Booking columns requested by all three booking queries. Every column that
        /// FillInBookingData reads, except tip_fee, must be listed here or it comes back empty.
        /// </summary>
        private readonly static string _bookingDisplayFields = "truck_no,trans_no,trans_seq_no,status," +
              "trans_date,serv_code,container_type,waste_type,customer,serv_name,serv_addr_1,serv_addr_2," +
              "serv_city,serv_state,serv_zip,po_no,run_gen_batch,removal_serial_no,site_number,update_timestamp";
        /// <summary>
        /// Sub-fields of the expanded tip_fee child, appended after ",|tip_fee;" in each booking
        /// query. FillInBookingData reads ticket_number, weight and weight_unit from this JSON.
        /// </summary>
        private readonly static string _tipFeeDisplayFields = "$id,ticket_number,WeightIn,WeightOut,weight,weight_unit,waste_type," +
            "alt_qty,alt_qty_unit,volume,volume_unit,total_charge";

        /// <summary>
        /// Set by Login. RebuildMyBranches reads its BranchTitles, and CreateWebApiRecord stamps
        /// its UserName as the create or update user.
        /// </summary>
        private User _user;
        /// <summary>
        /// Built at the end of Login. FillTicketData falls back to its InvoiceSetting.TaxRate,
        /// GetBookingList filters on its ServiceCodes, and the photo uploads read files from its
        /// AttachmentFileFolder.
        /// </summary>
        private Session _currentSession;
        /// <summary>
        /// Branch cache for FillCustomerData. It is loaded from SessionRepository on the first
        /// customer that has a branch and is not reloaded later by this instance.
        /// </summary>
        private List<Branch> m_allBranches;

        public WastedgeTicketService()
        {
            // The constructor only fills the path map; nothing contacts the server until Login.
            _entityPaths = new Dictionary<string, string>();
            _entityPaths["SystemBranch"]      = "system/branch";
            _entityPaths["SystemStandard"]    = "system/standard";
            _entityPaths["ServiceCode"]       = "system/service_code";
            _entityPaths["ContainterTypeTable"] = "container/container";
            _entityPaths["WasteTypeTable"] = "waste_type/waste_type";
            _entityPaths["WasteTypeSite"] = "landfill/waste_type_site";
            _entityPaths["Vendor"]          = "system/vendor";
            _entityPaths["VendorDisposalRate"] = "system/vendor_disposal_rate";
            _entityPaths["TicketMaster"]      = "landfill/booking";
            _entityPaths["Truck"]             = "vehicle/vehicle";
            _entityPaths["Customer"]          = "customer/customer";
            _entityPaths["Booking"]           = "booking/booking";
            _entityPaths["RouteSummary"]      = "vehicle/route_summary";
            _entityPaths["WasteIventory"]      = "system/waste_inventory";
        }

        /// <summary>
        /// Fetches an entity schema under _schemaLocker. A NullReferenceException, which is what an
        /// unset _api produces, becomes an ApplicationException with a connection message. Other
        /// exceptions leave unchanged.
        /// </summary>
        private EntitySchema GetEntitySchema(string path)
        {
            EntitySchema schema = null;
            lock (_schemaLocker)
            {
                try
                {
                    schema = _api.GetEntitySchema(path);
                }
                catch(System.NullReferenceException)
                {
                    throw new ApplicationException("Unable to contact server, please check your Internet connection.");
                }
            }
            
            return schema;
        }

        /// <summary>
        /// Builds a multi-line dump of the query's paging, output, filter and expand settings only
        /// when debug logging is on, so normal runs skip the string building.
        /// </summary>
        private void LogQueryDetails(ApiQuery query)
        {
            if (Logger.DebugEnabled)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("Query.Entity=\"{0}\" \n", query.Entity.Name);
                sb.AppendFormat("     .Start=\"{0}\" \n", query.Start);
                sb.AppendFormat("     .Offset=\"{0}\" \n", query.Offset);
                sb.AppendFormat("     .Count=\"{0}\" \n", query.Count);
                sb.AppendFormat("     .Output=\"{0}\" \n", query.Output);
                sb.AppendFormat("     .Query=\"{0}\" \n", query.Query);
                sb.AppendFormat("     .Expand=\"{0}\" \n", string.Join(",", query.Expand));
                Logger.Debug(LogSource, sb.ToString());
            }
        }

        /// <summary>
        /// Logs and runs a query. NullReferenceException becomes a connection-error
        /// ApplicationException, and WebException is rewrapped with its message and kept as the
        /// inner exception. Other exception types, such as WastedgeApi.ApiException, propagate as
        /// they are.
        /// </summary>
        private ResultSet ExecuteReader(ApiQuery query)
        {
            ResultSet reader = null;
            try
            {
                Logger.Info(LogSource, string.Format("Query Entity: {0}", query.Entity.Name));
                LogQueryDetails(query);
                reader = query.ExecuteReader();
            }
            catch(System.NullReferenceException)
            {
                throw new ApplicationException("Unable to contact server, please check your Internet connection.");
            }
            catch (System.Net.WebException ex)
            {
                throw new ApplicationException(ex.Message, ex);
            }
            return reader;
        }

        /// <summary>
        /// Order of work: build the API client; optionally accept a saved user offline when
        /// branches and an invoice setting are cached; otherwise verify the server schema, download
        /// branches and the invoice setting, and cache them. Network and API errors fall back to
        /// offline authentication. An Unauthorized response, a missing or invalid invoice setting,
        /// or an ApplicationException ends with a failed LoginResult and no fallback. On success,
        /// the user is saved with a UTC timestamp and a new Session is created.
        /// </summary>
        public LoginResult Login(User user, Action<string> reportProgress)
        {
            int day   = DateTime.Today.Day;
            int month = DateTime.Today.Month;
            // Because day * 100 always ends in 0, this equals month % 10. For example, the 5th of
            // December gives 512 % 10 = 2.
            int last  = (day * 100 + month) % 10;
            // Day and month are zero-padded to two digits each, followed by the single digit from
            // the line above.
            string key = string.Format("APIKEY{0:00}PLACEHOLDER{1:00}{2}", day, month, last);
            // The company is joined to the key with a backslash to form the second credential
            // value.
            ApiCredentials apiCreds = new ApiCredentials(user.ServerUrl, key + "\\" + user.Company, user.UserName, user.Password);
            _api = new Api(apiCreds);
            Logger.Info(LogSource, string.Format("Logging in to Server: {0}", user.ServerUrl));
            Logger.Info(LogSource, string.Format("             Company: {0}", user.Company));
            Logger.Info(LogSource, string.Format("                User: {0}", user.UserName));
            Logger.Info(LogSource, string.Format("            Password: {0}", "********"));

            string errorMsg;
            InvoiceSetting invoiceSetting = null;

            // _user has to be set before RebuildMyBranches runs, because that method reads
            // _user.BranchTitles.
            _user = user;

            // try offline authentication first
            if (user.OfflineAuthenticateFirst && AuthenticateOffline(user))
            {
                // The offline-first path completes only if an earlier online login cached branches
                // and an invoice setting. If either is missing, control falls through to the
                // online login below. RebuildMyBranches sits outside the try block, so an
                // unmatched branch title here throws straight out of Login. This early return
                // skips updating LastLoggedIn.
                if (SessionRepository.GetBranches().Count > 0)
                {
                    RebuildMyBranches();
                    user.OfflineAuthenticatedOnly = true;
                    invoiceSetting = SessionRepository.GetInvoiceSetting();
                    if(invoiceSetting != null)
                    {
                        _currentSession = new Session(this, new SessionToken(string.Empty, user));
                        _currentSession.InvoiceSetting = SessionRepository.GetInvoiceSetting();
                        return new LoginResult(_currentSession);
                    }
                }
            }
            
            try
            {
                // Each mapped path is trimmed of '/' and looked up in the server schema. The names
                // of all missing entities are gathered into one message, for example "Entity
                // missing: \"system/branch\". \n", and thrown as WebException so that they reach
                // the same offline fallback as a network failure. Appending to the null errorMsg
                // starts from an empty string.
                Schema schema = _api.GetSchema();
                errorMsg = null;
                foreach(string entityPath in _entityPaths.Values)
                {
                    string path = entityPath.Trim(new char[]{'/'});
                    if (!schema.Entities.Contains(path))
                    {
                        errorMsg += string.Format("Entity missing: \"{0}\". \n", path);
                    }
                }

                if (!string.IsNullOrEmpty(errorMsg))
                {
                    throw new System.Net.WebException(errorMsg);
                }

                reportProgress("Getting branches data...");
                // Saves every server branch and rebuilds MyBranches. An unmatched configured
                // branch title raises ApplicationException, which the last catch turns into a
                // failed login without offline fallback.
                GetBranches();

                reportProgress("Getting invoice settings...");

                // A null or invalid setting ends the login here. Only a valid one is stored
                // through SaveInvoiceSetting, which is what the offline paths read back later.
                invoiceSetting = GetInvoiceSetting();
                if (invoiceSetting == null)
                {
                    errorMsg = "Failed to get Invoice Setting.";
                    return new LoginResult(errorMsg);
                }

                if(!invoiceSetting.IsValid)
                {
                    errorMsg = string.Format("Invalid Invoice Setting: {0}", invoiceSetting);
                    return new LoginResult(errorMsg);
                }
                else
                {
                    SessionRepository.SaveInvoiceSetting(invoiceSetting);
                }
            }
            catch(System.NullReferenceException)
            {
                // Falls through to the offline fallback below with a connection message.
                errorMsg = "Unable to contact server, please check your Internet connection.";
            }
            catch (System.Net.WebException ex)
            {
                // A server rejection of the credentials returns at once, so a wrong password is
                // not followed by offline authentication.
                if(ex.Message.Contains("Unauthorized"))
                {
                    errorMsg = "Unauthorized. Please check your user name and password.";
                    return new LoginResult(errorMsg);
                }
                // Any other web error keeps its own message and leads to the offline fallback.
                errorMsg = ex.Message;
            }
            catch(WastedgeApi.ApiException ex)
            {
                errorMsg = ex.Message;
            }
            catch(ApplicationException ex)
            {
                // ApplicationException also comes from GetEntitySchema and ExecuteReader when the
                // connection fails during the branch download. Such failures return here and do
                // not try offline authentication.
                return new LoginResult(ex.Message);
            }

            // errorMsg is non-empty only when a caught network or API error set it, and only then
            // is the saved-user list consulted.
            if (!string.IsNullOrEmpty(errorMsg))
            {
                // fall back to offline authentication
                if (AuthenticateOffline(user))
                {
                    user.OfflineAuthenticatedOnly = true;
                }
                else
                {
                    // The failure text carries the server error and says that the offline check
                    // failed as well.
                    return new LoginResult(string.Format("Failed to login to server: {0}. \n\n(Offline authentication failed as well)",errorMsg));
                }
            }

            // Saving the user here lets AuthenticateOffline accept this user on a later login
            // without the server. This also runs after a successful offline fallback.
            user.LastLoggedIn = DateTime.UtcNow;
            SessionRepository.SaveLoggedInUser(user);
            _currentSession = new Session(this, new SessionToken(string.Empty, user));
            // After an online success this is the setting just saved. After an offline fallback it
            // is whatever an earlier login cached.
            _currentSession.InvoiceSetting = SessionRepository.GetInvoiceSetting();
            return new LoginResult(_currentSession);
        }

        /// <summary>
        /// Scans the saved users with IsSameUser and stops at the first match. A match also marks
        /// the caller's User as OfflineAuthenticatedOnly; an empty list returns false.
        /// </summary>
        private bool AuthenticateOffline(User user)
        {
            List<User> loggedInUsers = SessionRepository.GetLoggedInUsers();
            foreach (User existUser in loggedInUsers)
            {
                if (user.IsSameUser(existUser))
                {
                    user.OfflineAuthenticatedOnly = true;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds the full branch list, with a ROOT placeholder first and then one Branch per
        /// system/branch row. It hands the list to SessionRepository and rebuilds MyBranches from
        /// the repository.
        /// </summary>
        private void GetBranches()
        {
            Logger.Info(LogSource, "Getting Branches...");

            List<Branch> branches = new List<Branch>();

            // add root
            Branch root = new Branch() { Title = "ROOT" };
            branches.Add(root);

            // get all branches
            EntitySchema sysBranchEntitySchema = GetEntitySchema(_entityPaths["SystemBranch"]);

            // No Display list is set, so the server returns all branch columns; only $id,
            // parent_org, org_title, Description and Type are used.
            ApiQuery query = _api.CreateQuery(sysBranchEntitySchema);
            ResultSet reader = ExecuteReader(query);
            while (reader.Next())
            {
                Branch branch = new Branch();
                branch.Id = Convert.ToString(reader["$id"]);
                branch.ParentId = Convert.ToString(reader["parent_org"]);
                branch.Title = Convert.ToString(reader["org_title"]);
                branch.Description = Convert.ToString(reader["Description"]);
                branch.Type = Convert.ToString(reader["Type"]);

                branches.Add(branch);
            }

            SessionRepository.SaveBranches(branches);

            // rebuild my branches
            RebuildMyBranches();
        }

        /// <summary>
        /// Rebuilds the branch tree from SessionRepository, so it works offline too. It then
        /// resolves the user's comma-separated branch titles to Branch objects and stores them in
        /// Program.InstallationSettings.MyBranches. Titles are matched ignoring case. If any title
        /// has no branch, all unmatched titles are listed in one ApplicationException and
        /// MyBranches is left unchanged.
        /// </summary>
        private void RebuildMyBranches()
        {
            List<Branch> allBranches = SessionRepository.GetBranches();
            // The branch with Id "0" serves as the tree root. Without one, a detached ROOT node
            // collects the orphans for logging only.
            Branch root = allBranches.Find(e => e.Id == "0");
            if (root == null)
                root = new Branch() { Title = "ROOT" };

            foreach (Branch branch in allBranches)
            {
                // The root itself is skipped so it is not added as its own child.
                if (branch.Id == "0")
                    continue;

                // A branch whose ParentId matches no branch, including an empty parent_org, is
                // hung under root. For example, ParentId "7" with no branch "7" lands there.
                Branch parent = allBranches.Find(e => e.Id == branch.ParentId);
                if (parent == null)
                    parent = root;

                // add to children
                parent.Children.Add(branch);
            }

            Logger.Info(LogSource, string.Format("{0} branches loaded:", allBranches.Count));
            PrintBranchTree(root, 1);

            // Get my branches
            string[] myBranchTitles = _user.BranchTitles.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // The titles are split with empty entries removed, so "North, South,,East" gives
            // "North", " South" and "East", and each is trimmed before matching. An empty
            // BranchTitles yields an empty MyBranches without error.
            List<Branch> myBranches = new List<Branch>();
            List<string> notFoundTitles = new List<string>();

            for (int i = 0; i < myBranchTitles.Length; ++i)
            {
                string title = myBranchTitles[i].Trim();
                // Find returns the first match in repository order, so when two branches share a
                // title the earlier one wins.
                Branch branch = allBranches.Find(item => string.Equals(item.Title, title, StringComparison.OrdinalIgnoreCase));
                if (branch == null)
                {
                    notFoundTitles.Add(title);
                }
                else
                {
                    myBranches.Add(branch);
                }
            }

            if (notFoundTitles.Count > 0)
            {
                throw new ApplicationException(string.Format("Couldn't find the ID that matches Branch Title(s): {0}.",
                    string.Join(",", notFoundTitles)));
            }

            // Global setting read by GetMyBranchesIds and by the branch filter in GetCustomers.
            Program.InstallationSettings.MyBranches = myBranches;
            Logger.Info(LogSource, string.Format("My branches IDs: {0}", GetMyBranchesIds()));
        }

        /// <summary>
        /// Logs the tree depth first, with two dots per level. The root is called with indent 1, so
        /// it gets "..", its children get "....", and so on.
        /// </summary>
        private void PrintBranchTree(Branch branch, int indent)
        {
            if (branch == null)
                return;

            string indentstr = new string('.', indent * 2);
            Logger.Info(LogSource, string.Format("{0}{1}:{2} ({3})", indentstr, branch.Id, branch.Title, branch.Description));
            
            foreach (Branch child in branch.Children)
            {
                PrintBranchTree(child, indent + 1);
            }
        }        

        /// <summary>
        /// No server-side session is closed; _api, _user and _currentSession keep their values.
        /// </summary>
        public void Logoff()
        {
        }

        /// <summary>
        /// Parses a raw action response. An empty string gives null instead of a parse error, and a
        /// null input throws at the length check. Dates are left as strings, so Convert.ToString
        /// returns the server's text unchanged, and floats are read as decimal so money and weight
        /// values keep their exact digits.
        /// </summary>
        private JToken ParseJson(string input)
        {
            if (input.Length == 0)
                return null;

            using (StringReader sr = new StringReader(input))
            {
                using (JsonTextReader reader = new JsonTextReader(sr))
                {
                    reader.DateParseHandling = DateParseHandling.None;
                    reader.FloatParseHandling = FloatParseHandling.Decimal;
                    return JToken.ReadFrom(reader);
                }
            }
        }

        /// <summary>
        /// Returns null on success with usn set, or an error text otherwise. usn ends as -1 when a
        /// caught exception occurs before parsing, 0 when the value is not an integer (TryParse
        /// resets it), or the parsed negative number when it is below 0. A missing UniqueSeqNum
        /// converts to "" and fails the parse. Exception types not listed below propagate.
        /// </summary>
        public string GetNewUniqueSeqNum(out int usn)
        {
            string error = null;
            usn = -1;

            try
            {
                Logger.Info(LogSource, "Getting new Unique Sequence Number...");
                string jsonString = _api.ExecuteRaw("actions/GetNextUniqueSeqNum", string.Empty, "GET");
                JObject json = (JObject)ParseJson(jsonString);
                string usnStr = Convert.ToString(json["UniqueSeqNum"]);
                if(!int.TryParse(usnStr, out usn) || usn < 0)
                {
                    error = string.Format("Invalid UniqueSeqNum \"{0}\"", usnStr);
                }
            }
            catch (System.Net.WebException ex)
            {
                error = ex.Message;
            }
            catch (WastedgeApi.ApiException ex)
            {
                error = GetDetailErrorMessage(ex);
            }
            catch (ApplicationException ex)
            {
                error = ex.Message;
            }

            if (error != null)
            {
                Logger.Error(LogSource, string.Format("Failed to get Unique Sequence Number: {0}", error));
            }
            else
            {
                Logger.Info(LogSource, string.Format("Got new Unique Sequence Number: {0}", usn));
            }

            return error;
        }
        #region ITicketService

        /// <summary>
        /// Null until Login succeeds.
        /// </summary>
        public Session CurrentSession
        {
            get
            {
                return _currentSession;
            }
        }

        /// <summary>
        /// Lists service codes. The row's $id becomes the Id, and GetBookingList later uses that Id
        /// as the serv_code filter value. Service_Type text is parsed into the ServiceType enum.
        /// </summary>
        public List<ServiceCode> GetServiceCodes()
        {
            EntitySchema serviceCodeSchema = GetEntitySchema(_entityPaths["ServiceCode"]);
            ApiQuery query = _api.CreateQuery(serviceCodeSchema);
            query.Display = "serv_code,Service_Type,description";
            ResultSet reader = ExecuteReader(query);

            List<ServiceCode> codes = new List<ServiceCode>();
            while (reader.Next())
            {
                ServiceCode item = new ServiceCode();
                item.Id = Convert.ToString(reader["$id"]);
                item.Description = Convert.ToString(reader["description"]);

                string type = Convert.ToString(reader["Service_Type"]);
                ServiceType sType = ServiceType.Bulk;
                Enum.TryParse<ServiceType>(type, out sType);
                item.Type = sType;

                codes.Add(item);
            }

            return codes;
        }

        /// <summary>
        /// Loads container types, then marks each one IsValid by exact, case-sensitive membership
        /// in the system-standard ValidContainerTypes list. When that list is empty or could not be
        /// fetched, IsValid is not assigned, so the ContainerType default applies.
        /// </summary>
        public List<ContainerType> GetContainerTypes()
        {
            EntitySchema typeSchema = GetEntitySchema(_entityPaths["ContainterTypeTable"]);
            ApiQuery query = _api.CreateQuery(typeSchema);
            query.Display = "container_type,description,serv_code,tare_weight,contwt_uom";
            ResultSet reader = ExecuteReader(query);
            List<ContainerType> types = new List<ContainerType>();
            while(reader.Next())
            {
                ContainerType type = new ContainerType();
                type.Id = Convert.ToString(reader["$id"]);
                type.Code = Convert.ToString(reader["container_type"]);
                type.Description = Convert.ToString(reader["description"]);
                type.ServiceCodes = Convert.ToString(reader["serv_code"]);
                type.TareWeight = Convert.ToDecimal(reader["tare_weight"]);
                type.TareWeightUom = Convert.ToString(reader["contwt_uom"]);
                types.Add(type);
            }

            // get valid container types from system standard table
            List<string> validTypes = GetValidContainerTypes();
            // An empty list means no validation list exists, so no type is marked invalid. List
            // entries are compared exactly as split, so a space after a comma becomes part of the
            // code.
            if (validTypes.Count > 0)
            {
                foreach(ContainerType type in types)
                {
                    type.IsValid = validTypes.Contains(type.Code);
                }
            }

            return types;
        }

        /// <summary>
        /// Asks the GetSystemTables action for the system/standard table and takes the first row
        /// whose code is ValidContainerTypes. Its description is split on commas, with empty
        /// entries dropped. Web, API and application errors are logged and an empty list is
        /// returned, which GetContainerTypes treats as "no restriction".
        /// </summary>
        private List<string> GetValidContainerTypes()
        {
            List<string> validTypes = new List<string>();

            string error = null;
            try
            {
                Logger.Info(LogSource, "Getting Valid Container Types...");
                // EscapeUriString leaves '/' as it is, so the parameter stays "system/standard",
                // the same key used to read the response.
                string uriString = Uri.EscapeUriString(_entityPaths["SystemStandard"]);
                string jsonString = _api.ExecuteRaw("actions/GetSystemTables", string.Format("Tables={0}", uriString), "GET");

                JObject json = (JObject)ParseJson(jsonString);
                foreach (JToken temp in json[_entityPaths["SystemStandard"]].Children())
                {
                    // Only the first matching row is used. An empty description stops the search
                    // and keeps the list empty.
                    if (Convert.ToString(temp["code"]) == "ValidContainerTypes")
                    {
                        string value = Convert.ToString(temp["description"]);
                        if(string.IsNullOrEmpty(value))
                            break;

                        validTypes = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        break;
                    }
                }
            }
            catch (System.Net.WebException ex)
            {
                error = ex.Message;
            }
            catch (WastedgeApi.ApiException ex)
            {
                error = GetDetailErrorMessage(ex);
            }
            catch (ApplicationException ex)
            {
                error = ex.Message;
            }

            if (error != null)
            {
                Logger.Error(LogSource, string.Format("Failed to get Valid Container Types: {0}", error));
            }

            return validTypes;
        }

        /// <summary>
        /// Builds a lookup keyed by waste code with descriptions, instructions, active flag and the
        /// service function the instructions apply to. A later row with the same code overwrites an
        /// earlier one.
        /// </summary>
        private Dictionary<string, WasteType> GetWasteDescriptions()
        {
            EntitySchema wasteSchema = GetEntitySchema(_entityPaths["WasteTypeTable"]);

            ApiQuery query = _api.CreateQuery(wasteSchema);
            query.Display = "waste_type,waste_description,special_instructions,InstructionsServFunc,Active";
            ResultSet reader = ExecuteReader(query);

            Dictionary<string, WasteType> dic = new Dictionary<string, WasteType>();
            while (reader.Next())
            {
                WasteType item = new WasteType();
                item.Code = Convert.ToString(reader["waste_type"]);
                item.Active = Convert.ToBoolean(reader["Active"]);
                item.Description = Convert.ToString(reader["waste_description"]);
                item.SpecialInstructions = Convert.ToString(reader["special_instructions"]);

                // InstructionsServFunc is compared in lower case: "incoming" gives In, "outgoing"
                // gives Out, and anything else, including empty, gives Unknown.
                string sf = Convert.ToString(reader["InstructionsServFunc"]).ToLower();
                if(sf == "incoming")
                {
                    item.InstructionServiceFunction = TicketServiceFunction.In;
                }
                else if (sf == "outgoing")
                {
                    item.InstructionServiceFunction = TicketServiceFunction.Out;
                }
                else
                {
                    item.InstructionServiceFunction = TicketServiceFunction.Unknown;
                }
                dic[item.Code] = item;
            }

            return dic;
        }

        /// <summary>
        /// Loads waste types for this site, plus those with a blank or 0 site number, and merges in
        /// descriptions from GetWasteDescriptions. Rows sharing a code and service function are
        /// collapsed into one, preferring the row for the current site.
        /// </summary>
        public List<WasteType> GetWasteTypes()
        {
            // get waste types
            Dictionary<string, WasteType> wasteData = GetWasteDescriptions();

            EntitySchema serviceCodeSchema = GetEntitySchema(_entityPaths["WasteTypeSite"]);

            ApiQuery query = _api.CreateQuery(serviceCodeSchema);
            // For site "12" this produces "(site_number='12' OR site_number='' OR site_number='0')
            // ", so generic rows come back alongside site-specific ones.
            query.Query = string.Format("(site_number='{0}' OR site_number='' OR site_number='0') ", Program.InstallationSettings.SiteNumber);
            query.Display = "waste_type,site_number,serv_function,effective_date";
            ResultSet reader = ExecuteReader(query);

            List<WasteType> codes = new List<WasteType>();
            while (reader.Next())
            {
                WasteType item = new WasteType();
                item.Id = Convert.ToString(reader["$id"]);
                item.Code = Convert.ToString(reader["waste_type"]);
                item.SiteNumber = Convert.ToDecimal(reader["site_number"]);

                item.ServiceFunction = GetServiceFunction(Convert.ToString(reader["serv_function"]));

                if(wasteData.ContainsKey(item.Code))
                {
                    WasteType temp = wasteData[item.Code];
                    item.Description = temp.Description;
                    // Instructions apply only to the matching direction. Text marked "incoming" is
                    // copied to the In row and not to the Out row, while Unknown instructions are
                    // copied to every direction.
                    if(temp.InstructionServiceFunction == item.ServiceFunction || temp.InstructionServiceFunction == TicketServiceFunction.Unknown)
                    {
                        item.SpecialInstructions = temp.SpecialInstructions;
                    }
                    item.InstructionServiceFunction = temp.InstructionServiceFunction;
                    item.Active = temp.Active;
                }
                else
                {
                    // Codes missing from the waste type table get empty texts and count as active.
                    item.Description = string.Empty;
                    item.SpecialInstructions = string.Empty;
                    item.Active = true;
                }

                // check duplicates
                WasteType existed = codes.Find(e => string.Equals(e.Code, item.Code) &&
                                       e.ServiceFunction == item.ServiceFunction);
                // Trace for current site 12 with rows (A, in, site 0) then (A, in, site 12): the
                // existing row is not the current site, so it is replaced. In the reverse order
                // the existing site-12 row is kept and the new one is skipped. Duplicates with the
                // same site number are replaced silently by the later row. SiteNumber is parsed
                // only when a duplicate is found and must be numeric then.
                if (existed != null)
                {
                    decimal currentTipSiteNumDec = decimal.Parse(Program.InstallationSettings.SiteNumber);
                    if (existed.SiteNumber != item.SiteNumber)
                    {
                        if(existed.SiteNumber == currentTipSiteNumDec)
                        {
                            // existed one is current site no, skipping the new one
                            Logger.Warn(LogSource, string.Format("Ignoring Waste Type \"{0}\" because its TipSiteNum is \"{1}\" instead of \"{2}\".",
                                item.Id, item.SiteNumber, existed.SiteNumber));

                            continue;
                        }
                        else
                        {
                            Logger.Warn(LogSource, string.Format("Replacing Waste Type \"{0}\" with \"{1}\" because the latter has more speicific TipSiteNum \"{2}\".",
                                existed.Id, item.Id, item.SiteNumber));
                        }
                    }

                    // replacing the existed one with the new one
                    codes.Remove(existed);
                }

                codes.Add(item);
            }

            // The count logged is after de-duplication.
            Logger.Info(LogSource, string.Format("Downloaded {0} Waste Types from server.", codes.Count));
            foreach(WasteType code in codes)
            {
                Logger.Info(LogSource, string.Format("\t id=\"{0}\"", code.Id));
            }

            return codes;
        }

        /// <summary>
        /// Downloads suburbs from the GetSuburb action and sorts them by name. There is no try
        /// block here, so server, parse and conversion errors reach the caller.
        /// </summary>
        public List<Suburb> GetSuburbs()
        {
            List<Suburb> suburbs = new List<Suburb>();

            string jsonString = _api.ExecuteRaw("actions/GetSuburb", string.Empty, "GET");
            JObject json = (JObject)ParseJson(jsonString);
            JArray subs = JArray.FromObject(json["Suburb"]);
            foreach (JToken temp in subs)
            {
                Suburb sub = new Suburb();
                sub.Id = Convert.ToString(temp["$id"]);
                sub.Name = Convert.ToString(temp["suburb_name"]);
                sub.State = Convert.ToString(temp["state"]);
                sub.PostCode = Convert.ToString(temp["postcode"]);
                suburbs.Add(sub);
            }

            suburbs.Sort(CompareSuburbsByName);
            Logger.Info(LogSource, string.Format("Downloaded {0} suburbs from server.", suburbs.Count));

            return suburbs;
        }

        /// <summary>
        /// Uses string.CompareTo, which compares with the current culture's rules rather than
        /// ordinally.
        /// </summary>
        static int CompareSuburbsByName(Suburb a, Suburb b)
        {
            return a.Name.CompareTo(b.Name);
        }

        /// <summary>
        /// A missing date counts as effective. A date with a time later than midnight today
        /// compares greater than DateTime.Today, so it counts only from the next day.
        /// </summary>
        static bool IsEffective(DateTime? date)
        {
            return date == null || date <= DateTime.Today;
        }

        /// <summary>
        /// Downloads this site's price rows from the GetWeighbridgePrices action. Every exception
        /// is caught and logged, and the rows converted before the failure are still returned, so a
        /// bad row cuts the list short instead of failing the call.
        /// </summary>
        public List<BillingInfo> GetPrices()
        {
            List<BillingInfo> billings = new List<BillingInfo>();

            string error = null;
            try
            {
                Logger.Info(LogSource, "Getting price info...");
                string jsonString = _api.ExecuteRaw("actions/GetWeighbridgePrices", string.Format("SiteNo={0}", Program.InstallationSettings.SiteNumber), "GET");
                JObject json = (JObject)ParseJson(jsonString);
                JArray priceArray = JArray.FromObject(json["WeighBridgePrices"]);

                foreach (JToken temp in priceArray)
                {
                    BillingInfo billingInfo = new BillingInfo();
                    billingInfo.IdFromServer = Convert.ToString(temp["ID"]);
                    billingInfo.CustomerNumber = Convert.ToDecimal(temp["CustomerNo"]);
                    // A customer number of 0 marks a site-wide default price; any other number,
                    // such as 1234, marks a price for that customer.
                    billingInfo.Source = billingInfo.CustomerNumber == 0 ? BillingInfoSource.Default : BillingInfoSource.Customer;
                    billingInfo.SiteNumber = Convert.ToString(temp["SiteNo"]);
                    billingInfo.ContainerType = Convert.ToString(temp["ContainerType"]);
                    billingInfo.WasteType = Convert.ToString(temp["WasteType"]);
                    billingInfo.ServiceType = Convert.ToString(temp["ServiceType"]);
                    billingInfo.PriceCode = Convert.ToString(temp["PriceCode"]);
                    billingInfo.HaulerNumber = Convert.ToDecimal(temp["HaulerNumber"], _defaultCultureInfo);
                    // Direction text goes through GetServiceFunction, so "Inbound" and "in" both
                    // become In.
                    billingInfo.ServiceFunction = GetServiceFunction(Convert.ToString(temp["Direction"]));
                    billingInfo.MinPrice = Convert.ToDecimal(temp["MinPrice"]);
                    billingInfo.MaxPrice = Convert.ToDecimal(temp["MaxPrice"]);
                    billingInfo.MinWeight = Convert.ToDecimal(temp["MinWeight"]);
                    
                    billingInfo.BillingUnit = Convert.ToString(temp["BillingUnit"]);
                    billingInfo.BillingRate1 = Convert.ToDecimal(temp["Price"], _defaultCultureInfo);
                    billingInfo.MinQty       = Convert.ToDecimal(temp["MinQty1"], _defaultCultureInfo);
                    billingInfo.MaxQty1      = Convert.ToDecimal(temp["MaxQty1"], _defaultCultureInfo);
                    billingInfo.MaxQty2      = Convert.ToDecimal(temp["MaxQty2"], _defaultCultureInfo);
                    billingInfo.MaxQty3      = Convert.ToDecimal(temp["MaxQty3"], _defaultCultureInfo);

                    billingInfo.BillingRate2 = Convert.ToDecimal(temp["PriceTier2"], _defaultCultureInfo);
                    billingInfo.BillingRate3 = Convert.ToDecimal(temp["PriceTier3"], _defaultCultureInfo);
                    billingInfo.EffectiveDate = Shared.GetSQLCompatibleDateTimeLocal(temp["StartDate"]);
                    billingInfo.AllowManualOverride = Convert.ToBoolean(temp["ManualPrice"]);
                    
                    billings.Add(billingInfo);
                }

            }
            catch (System.Net.WebException ex)
            {
                error = ex.Message;
            }
            catch (WastedgeApi.ApiException ex)
            {
                error = GetDetailErrorMessage(ex);
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }

            if (error != null)
            {
                Logger.Error(LogSource, string.Format("Failed to get Prices: {0}", error));
            }
            else
            {
                Logger.Info(LogSource, string.Format("Got {0} Prices items.", billings.Count));
            }

            return billings;
        }

        /// <summary>
        /// Matches case-insensitively. For example, "Inbound" gives In, "INT" gives Internal, and
        /// "transfer" gives Unknown. A null argument throws at ToLower; callers pass
        /// Convert.ToString results.
        /// </summary>
        private TicketServiceFunction GetServiceFunction(string s)
        {
            switch(s.ToLower())
            {
                case "in":
                case "inbound":
                    return TicketServiceFunction.In;
                case "out":
                case "outbound":
                    return TicketServiceFunction.Out;
                case "move":
                    return TicketServiceFunction.Move;
                case "int":
                case "internal":
                    return TicketServiceFunction.Internal;
                default:
                    return TicketServiceFunction.Unknown;
            }
        }

        /// <summary>
        /// Lists vendors ordered by name. The classification text is upper-cased and mapped to the
        /// enum, and unlisted values become Unknown.
        /// </summary>
        public List<Vendor> GetVendors()
        {
            EntitySchema vendorSchema = GetEntitySchema(_entityPaths["Vendor"]);
            ApiQuery query = _api.CreateQuery(vendorSchema);
            query.Order.Add(new QueryOrder("name"));
            query.Display = "vendor_no,name,classification";
            ResultSet reader = ExecuteReader(query);

            List<Vendor> vendors = new List<Vendor>();
            while (reader.Next())
            {
                Vendor item = new Vendor();
                item.Id = Convert.ToString(reader["$id"]);
                item.VendorNumber = Convert.ToDecimal(reader["vendor_no"],_defaultCultureInfo);
                item.Name = Convert.ToString(reader["name"]);

                string temp = Convert.ToString(reader["classification"]).ToUpper();
                if (temp == "TIPSITE")
                {
                    item.Classification = VendorClassification.TipSite;
                }
                else if (temp == "SUBLOC")
                {
                    item.Classification = VendorClassification.SubLocation;
                }
                else if (temp == "HAULER")
                {
                    item.Classification = VendorClassification.Hauler;
                }
                else if (temp == "DEPOT")
                {
                    item.Classification = VendorClassification.Depot;
                }
                else if (temp == "FUEL")
                {
                    item.Classification = VendorClassification.FuelStation;
                }
                else
                {
                    item.Classification = VendorClassification.Unknown;
                }

                vendors.Add(item);
            }

            return vendors;
        }

        /// <summary>
        /// Loads every vendor disposal rate; "1=1" is a filter that matches all rows. Each rate
        /// carries three tiers, each with a rate, a charge and a description.
        /// </summary>
        public List<VendorDisposalRate> GetVendorDisposalRates()
        {
            EntitySchema schema = GetEntitySchema(_entityPaths["VendorDisposalRate"]);
            ApiQuery query = _api.CreateQuery(schema);
            query.Query = "1=1";
            ResultSet reader = ExecuteReader(query);

            List<VendorDisposalRate> list = new List<VendorDisposalRate>();
            while (reader.Next())
            {
                VendorDisposalRate item = new VendorDisposalRate();
                item.Id = Convert.ToString(reader["$id"]);
                item.VendorNumber = Convert.ToDecimal(reader["vendor_no"], _defaultCultureInfo);
                item.WasteType = Convert.ToString(reader["waste_type"]);

                item.Rate = Convert.ToDecimal(reader["tip_rate"]);
                item.RateCharge = Convert.ToDecimal(reader["tip_rate_charge"]);
                item.Description = Convert.ToString(reader["tip_rate_desc"]);
                
                item.Rate2 = Convert.ToDecimal(reader["tip_rate2"]);
                item.RateCharge2 = Convert.ToDecimal(reader["tip_rate_charge2"]);
                item.Description2 = Convert.ToString(reader["tip_rate_desc2"]);

                item.Rate3 = Convert.ToDecimal(reader["tip_rate3"]);
                item.RateCharge3 = Convert.ToDecimal(reader["tip_rate_charge3"]);
                item.Description3 = Convert.ToString(reader["tip_rate_desc3"]);
                
                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Copies one customer row into customer. county is stored as Suburb, and the branch title
        /// is looked up in the m_allBranches cache; it is empty when there is no branch or no
        /// match.
        /// </summary>
        private void FillCustomerData(Customer customer, ResultSet data)
        {
            customer.CustomerNumber = Convert.ToDecimal(data["cust_number"], _defaultCultureInfo);
            customer.Name = Convert.ToString(data["name"]);
            customer.AddressLine1 = Convert.ToString(data["address_1"]);
            customer.AddressLine2 = Convert.ToString(data["address_2"]);
            customer.Suburb = Convert.ToString(data["county"]);
            customer.City = Convert.ToString(data["city"]);
            customer.State = Convert.ToString(data["state"]);
            customer.PostalCode = Convert.ToString(data["zip"]);
            customer.BranchId = Convert.ToString(data["branch"]);

            string branchTitle = string.Empty;
            if (!string.IsNullOrEmpty(customer.BranchId))
            {
                if (m_allBranches == null)
                {
                    m_allBranches = SessionRepository.GetBranches();
                }

                Branch branch = m_allBranches.Find(e => e.Id == customer.BranchId);
                if (branch != null)
                    branchTitle = branch.Title;
            }
            customer.BranchTitle = branchTitle;

            customer.PurchaseOrderNum = Convert.ToString(data["po_no"]);

            // An empty cash_method means MFT. A value outside the listed ones leaves PaymentMethod
            // at the Customer default.
            string method = Convert.ToString(data["cash_method"]);
            if (string.IsNullOrEmpty(method))
                customer.PaymentMethod = CustomerPaymentMethod.MFT;
            else if (method.Equals("Cash", StringComparison.InvariantCultureIgnoreCase))
                customer.PaymentMethod = CustomerPaymentMethod.Cash;
            else if (method.Equals("Cheque", StringComparison.InvariantCultureIgnoreCase))
                customer.PaymentMethod = CustomerPaymentMethod.Cheque;
            else if (method.Equals("DD", StringComparison.InvariantCultureIgnoreCase))
                customer.PaymentMethod = CustomerPaymentMethod.DirectDebit;
            else if (method.Equals("EFT", StringComparison.InvariantCultureIgnoreCase))
                customer.PaymentMethod = CustomerPaymentMethod.EFT;

            // A blank cut_off_swt means Active, and letters C, L, N and T are matched ignoring
            // case. Any other letter leaves Status at the Customer default.
            string status = Convert.ToString(data["cut_off_swt"]);
            if (string.IsNullOrWhiteSpace(status))
                customer.Status = CustomerStatus.Active;
            else if (string.Equals(status, "C", StringComparison.OrdinalIgnoreCase))
                customer.Status = CustomerStatus.CreditHold;
            else if (string.Equals(status, "L", StringComparison.OrdinalIgnoreCase))
                customer.Status = CustomerStatus.Legal;
            else if (string.Equals(status, "N", StringComparison.OrdinalIgnoreCase))
                customer.Status = CustomerStatus.NonCustomer;
            else if (string.Equals(status, "T", StringComparison.OrdinalIgnoreCase))
                customer.Status = CustomerStatus.Terminated;

            customer.CreatedTime = Shared.GetSQLCompatibleDateTimeLocal(data["create_timestamp"]);
            customer.LastUpdatedTime = Shared.GetSQLCompatibleDateTimeLocal(data["update_timestamp"]);
        }

        /// <summary>
        /// Must list every column that FillCustomerData reads, or the missing ones come back empty.
        /// </summary>
        private static string CustomerQueryDisplayFilter
        {
            get
            {
                return "cust_number,branch,name,address_1,address_2,county,city,state,zip,cash_method,cut_off_swt,create_timestamp,update_timestamp,po_no";
            }
        }

        /// <summary>
        /// Returns MyBranches Ids joined by commas, for example "3,5", or "" when no branch is
        /// configured.
        /// </summary>
        private string GetMyBranchesIds()
        {
            List<string> idNames = new List<string>();
            foreach (Branch branch in Program.InstallationSettings.MyBranches)
            {
                idNames.Add(branch.Id);
            }

            return string.Join(",", idNames);
        }

        /// <summary>
        /// Pages through customers: offset must be 0 or more and count from 1 to 1000, otherwise
        /// ArgumentOutOfRangeException. Results are ordered by update and then creation timestamp,
        /// and hasMore comes from the reader. Example filter with branches 3 and 5 and no date:
        /// "cust_number!=0 AND (branch=null OR branch='3' OR branch='5')".
        /// </summary>
        public List<Customer> GetCustomers(DateTime updatedAfter, int offset, int count, out bool hasMore)
        {
            if (offset < 0)
                throw new ArgumentOutOfRangeException("offset");

            if (count <= 0 || count > 1000)
                throw new ArgumentOutOfRangeException("count");

            string branchId = GetMyBranchesIds();
            Logger.Info(LogSource, string.Format("GetCustomers: updatedAfter={0}, branchId=\"{1}\", offset={2}, count={3}",
                updatedAfter, branchId, offset, count));

            List<Customer> customers = new List<Customer>();
            
            EntitySchema schema = GetEntitySchema(_entityPaths["Customer"]);
            ApiQuery query = _api.CreateQuery(schema);

            string filter = "cust_number!=0";
            // DateTime.MinValue means a full download. Any later value adds rows created or
            // updated after it, written in sortable "s" format such as "2000-01-02T03:04:05".
            if (updatedAfter > DateTime.MinValue)
            {
                filter += string.Format(" AND (create_timestamp > '{0}' OR update_timestamp > '{0}')", updatedAfter.ToString("s"));
            }

            if(!string.IsNullOrEmpty(branchId))
            {
                // Customers with no branch are always included next to those of the user's
                // branches.
                filter += " AND (branch=null";
                foreach(Branch branch in Program.InstallationSettings.MyBranches)
                {
                    filter += string.Format(" OR branch='{0}'", branch.Id);
                }
                filter += ")";
            }

            query.Query = filter;
            query.Order.Add(new QueryOrder("update_timestamp"));
            query.Order.Add(new QueryOrder("create_timestamp"));
            query.Output = OutputFormat.Concise;
            query.Offset = offset;
            query.Count = count;
            query.Display = CustomerQueryDisplayFilter;
            ResultSet reader = ExecuteReader(query);

            while (reader.Next())
            {
                Customer customer = new Customer();
                FillCustomerData(customer, reader);
                customers.Add(customer);
            }

            // hasMore
            hasMore = reader.HasMore;

            // Only the first and last customer numbers of the page are logged, or "N/A" when the
            // page is empty.
            string firstNum = customers.Count > 0 ? customers[0].CustomerNumber.ToString() : "N/A";
            string lastNum = customers.Count > 0 ? customers[customers.Count - 1].CustomerNumber.ToString() : "N/A";
            Logger.Info(LogSource, string.Format("GetCustomers: found {0} customers ({1} ... {2}), hasMore={3}", customers.Count, firstNum, lastNum, hasMore));
            return customers;
        }

        /// <summary>
        /// Maps one ticket row onto ticket. It returns false for an unrecognised ticket_status, and
        /// both GetTickets overloads then drop the row; fields set before the status check remain
        /// on that discarded object. Status "D" is not accepted, so deleted tickets are never
        /// returned.
        /// </summary>
        private bool FillTicketData(Ticket ticket, ResultSet reader)
        {
            // A direct cast, so a non-string $id would throw InvalidCastException; null passes
            // through.
            ticket.IdFromServer = (string)reader["$id"];
            ticket.TruckNumber = Convert.ToString(reader["hauler_truck_no"]);
            ticket.ContainerType = Convert.ToString(reader["hauler_container_type"]);
            ticket.HaulerNumber = Convert.ToDecimal(reader["hauler_number"]);
            ticket.WasteType = Convert.ToString(reader["waste_type"]);
            ticket.SubLocationId = Convert.ToString(reader["tip_sub_loc_no"]);
            ticket.Comment = Convert.ToString(reader["comment"]);
            ticket.SiteNumber = Convert.ToString(reader["site_number"]);
            ticket.TicketNumber = Convert.ToString(reader["ticket_number"]);
            ticket.MasterTicketNumber = Convert.ToString(reader["MasterTicketNumber"]);
            // The date and the seconds-since-midnight create_time are combined here;
            // CreateWebApiRecord splits GenerationTime into these two fields.
            ticket.GenerationTime = Shared.GetSQLCompatibleDateTimeLocal(reader["ticket_date"], reader["create_time"]);
            ticket.UpdateTimeForDisplayUtc = Shared.GetSQLCompatibleDateTimeUtc(reader["update_time"]);
            ticket.UpdateTimeStamp = Shared.GetSQLCompatibleDateTimeLocal(reader["update_timestamp"]);
            ticket.ServiceFunction = GetServiceFunction(Convert.ToString(reader["serv_function"]));
            ticket.WasteFlowNumber = Convert.ToString(reader["waste_flow_number"]);
            ticket.InvoiceNumber = Convert.ToString(reader["invoice_no"]);
            ticket.InvoiceDate = Shared.GetSQLCompatibleDateTimeLocal(reader["invoice_date"]);
            ticket.PrintPreviewed = Convert.ToBoolean(reader["preview"]);
            ticket.PONumber = Convert.ToString(reader["po_no"]);

            switch (Convert.ToString(reader["ticket_status"]).ToUpper())
            {
                case "C":
                    ticket.Status = TicketStatus.Completed;
                    break;
                case "O":
                    ticket.Status = TicketStatus.Open;
                    break;
                case "I":
                    ticket.Status = TicketStatus.Invoiced;
                    break;
                case "A":
                    ticket.Status = TicketStatus.AcceptedBySpotter;
                    break;
                case "R":
                    ticket.Status = TicketStatus.RejectedBySpotter;
                    break;
                default:
                    return false;
            }

            // A ticket reporting HasCompleted is stamped as confirmed now. Otherwise
            // DateTime.MaxValue stands for "not confirmed".
            if (ticket.HasCompleted)
            {
                ticket.CompletedStatusConfirmedTimeUTC = DateTime.UtcNow;
                ticket.AppendLog(LogType.Succ, "Confirmed completed on server.");
            }
            else
            {
                ticket.CompletedStatusConfirmedTimeUTC = DateTime.MaxValue;
            }

            string billingUnit  = Convert.ToString(reader["billing_unit"]);
            float grossWeight   = Convert.ToSingle(reader["gross_weight_1"]);
            float tareWeight    = Convert.ToSingle(reader["tare_weight_1"]);
            DateTime? grosssTime = Shared.GetSQLCompatibleDateTimeLocal(reader["gross_wgt_time"]);
            DateTime? tareTime  = Shared.GetSQLCompatibleDateTimeLocal(reader["tare_wgt_time"]);
            // gross_weight_2 and tare_weight_2 hold weight-source codes when billing is by weight;
            // for volume billing gross_weight_2 holds the volume instead (see the volume branch
            // below and CreateWebApiRecord).
            TicketWeightSource grossSource = GetWeightSource(reader["gross_weight_2"]);
            TicketWeightSource tareSource  = GetWeightSource(reader["tare_weight_2"]);

            // The server stores gross and tare; the direction decides which one is the in-weight.
            // For an inbound truck with 12000 gross and 4000 tare, WeightIn is 12000 and WeightOut
            // is 4000, and outbound swaps them. Move, Internal and Unknown tickets get no weights
            // here.
            if (ticket.ServiceFunction == TicketServiceFunction.In)
            {
                ticket.WeightIn        = GetWeight(grossWeight, billingUnit);
                ticket.WeightInTime    = grosssTime;
                ticket.WeightOut       = GetWeight(tareWeight, billingUnit);
                ticket.WeightOutTime   = tareTime;
                ticket.WeightInSource  = grossSource;
                ticket.WeightOutSource = tareSource;
            }
            else if (ticket.ServiceFunction == TicketServiceFunction.Out)
            {
                ticket.WeightOut       = GetWeight(grossWeight, billingUnit);
                ticket.WeightOutTime   = grosssTime;
                ticket.WeightIn        = GetWeight(tareWeight, billingUnit);
                ticket.WeightInTime    = tareTime;
                ticket.WeightOutSource = grossSource;
                ticket.WeightInSource  = tareSource;
            }

            ticket.CustomerNumber = Convert.ToDecimal(reader["cust_number"], _defaultCultureInfo);
            ticket.SuburbName = Convert.ToString(reader["paid_city"]);
            ticket.SuburbState = Convert.ToString(reader["paid_state"]);
            ticket.SuburbPostCode = Convert.ToString(reader["paid_zip"]);

            // A '|' in Reference marks a route-summary ticket, whose id is read from
            // TempReference. Any other value is the booking number.
            string reference = Convert.ToString(reader["Reference"]).Trim();
            if(!string.IsNullOrEmpty(reference) && reference.Contains('|'))
            {
                ticket.RouteSumId = Convert.ToString(reader["TempReference"]).Trim();
                ticket.BookingNum = string.Empty;
            }
            else
            {
                ticket.RouteSumId = string.Empty;
                ticket.BookingNum = reference;
            }
            // ReferenceType follows from whether a route-summary id was found.
            ticket.ReferenceType = string.IsNullOrEmpty(ticket.RouteSumId) ? TicketReferenceType.Booking : TicketReferenceType.RouteSum;

            // Only the text "true", in any case, counts as linked.
            string link = Convert.ToString(reader["LinkedToExistingBooking"]).ToLower();
            ticket.LinkedToExistingBooking = link == "true";

            ticket.BillingRateOverriden = Convert.ToBoolean(reader["ManualPrice"]);
            ticket.BillingRate = Convert.ToDecimal(reader["billing_rate"], _defaultCultureInfo);
            ticket.BillingUnit = Convert.ToString(reader["billing_unit"]);
            ticket.BillingMinWeight = Convert.ToDecimal(reader["minimum_weight"], _defaultCultureInfo);
            ticket.TotalChargeExcTax = Convert.ToDecimal(reader["total_chgs"], _defaultCultureInfo);
            ticket.PaidBy = Convert.ToString(reader["paid_by"]);
            ticket.PaymentAmount = Convert.ToDecimal(reader["payment"], _defaultCultureInfo);
            ticket.CashPayment = Convert.ToDecimal(reader["CashPayment"], _defaultCultureInfo);
            ticket.CardPayment = Convert.ToDecimal(reader["CardPayment"], _defaultCultureInfo);
            ticket.VoucherPayment = Convert.ToDecimal(reader["VoucherPayment"], _defaultCultureInfo);

            // A zero rate on the row falls back to the session's invoice tax rate, so
            // _currentSession must be set before tickets are read.
            decimal taxRate = Convert.ToDecimal(reader["landfill_tax_rate"], _defaultCultureInfo);
            if(taxRate == 0)
            {
                ticket.TaxRate = _currentSession.InvoiceSetting.TaxRate;
            }
            else
            {
                ticket.TaxRate = taxRate;
            }

            if (ticket.BillingUnitType == TicketBillingType.Quantity)
            {
                ticket.Quantity = Convert.ToInt32(reader["misc_qty"]);
            }
            else if(ticket.BillingUnitType == TicketBillingType.Volume)
            {
                // For volume billing the amount shares the gross_weight_2 column with the
                // weight-source code.
                ticket.VolumeAmount = Convert.ToDecimal(reader["gross_weight_2"]);
            }

            // parse images
            ParseTicketImages(ticket, Convert.ToString(reader["images"]));

            // Receipts are stored in the check_number column.
            ticket.Receipts = Convert.ToString(reader["check_number"]);

            return true;
        }

        /// <summary>
        /// Merges the ticket's expanded images JSON with photos cached locally. Cached photos are
        /// added first, then each server photo whose FileName is not already cached is stamped with
        /// the download time, added, and saved to PhotoRepository. Empty text or an empty array
        /// adds nothing, and malformed JSON throws out of FillTicketData.
        /// </summary>
        private void ParseTicketImages(Ticket ticket, string imgJson)
        {
            if (string.IsNullOrEmpty(imgJson))
                return;

            JArray array = JArray.Parse(imgJson);
            if (array.Count == 0)
                return;

            List<Photo> cachedPhotos = WeighbridgeModule.Repository.PhotoRepository.GetByTicketNumber(ticket.TicketNumber);
            if(cachedPhotos != null && cachedPhotos.Count > 0)
            {
                ticket.Photos.AddRange(cachedPhotos);
            }

            foreach (JToken child in array)
            {
                Photo photo = new Photo();
                photo.TicketNumber = ticket.TicketNumber;
                photo.DownloadLink = Convert.ToString(child["DownloadLink"]);
                photo.FileName = Convert.ToString(child["DocName"]);
                photo.Description = Convert.ToString(child["Comment"]);
                if (cachedPhotos.Exists(e => e.FileName == photo.FileName))
                {
                    continue; // Downloaded or taken here before: the cached photo stands for it.
                }
                
                photo.Sync.DownloadTimeUTC = DateTime.UtcNow;
                
                ticket.Photos.Add(photo);
                Logger.Info(LogSource, string.Format("Ticket #'{0}': Photo with file name '{1}' added.", ticket.TicketNumber, photo.FileName));
                PhotoRepository.Save(photo);
            }
        }
        
        /// <summary>
        /// Reads a weight-source code: null, and any number other than the ManualInput and
        /// TruckTareWeight codes, means ScaleIndicator. A non-numeric value makes Convert.ToInt32
        /// throw FormatException.
        /// </summary>
        private TicketWeightSource GetWeightSource(object value)
        {
            if (value == null)
                return TicketWeightSource.ScaleIndicator;

            int source = Convert.ToInt32(value);
            if (source == (int)TicketWeightSource.ManualInput)
                return TicketWeightSource.ManualInput;
            if (source == (int)TicketWeightSource.TruckTareWeight)//This is tare weight from truck
                return TicketWeightSource.TruckTareWeight;

            return TicketWeightSource.ScaleIndicator;            
        }

        /// <summary>
        /// Must list every column that FillTicketData reads, or the missing ones come back empty.
        /// </summary>
        private static string TicketQueryDisplayFilter
        {
            get
            {
                return "hauler_truck_no,hauler_container_type,hauler_number,waste_type,tip_sub_loc_no,comment,site_number,ticket_number," +
                    "create_time,ticket_date,update_timestamp,update_time,serv_function,waste_flow_number,invoice_no,invoice_date,preview,ticket_status," +
                    "billing_unit,gross_weight_1,tare_weight_1,gross_wgt_time,tare_wgt_time,gross_weight_2,tare_weight_2," +
                    "cust_number,Reference,TempReference,billing_rate,billing_unit,minimum_weight,total_chgs,paid_by,landfill_tax_rate,payment," +
                    "CashPayment,CardPayment,VoucherPayment,misc_qty,gross_weight_2,po_no,MasterTicketNumber,SubTicketsList,ManualPrice,images,check_number," +
                    "LinkedToExistingBooking,paid_city,paid_state,paid_zip";
            }
        }

        /// <summary>
        /// Fetches specific tickets of this site. The numbers are joined into the filter as they
        /// are, for example ["100","101"] gives "ticket_number IN (100, 101)". An empty array
        /// returns an empty list without a query, and rows with an unknown status are dropped.
        /// </summary>
        public List<Ticket> GetTickets(string[] ticketNumbers)
        {
            List<Ticket> tickets = new List<Ticket>();
            if (ticketNumbers.Length == 0)
                return tickets;

            string numbers = string.Join(", ", ticketNumbers);
            Logger.Info(LogSource, string.Format("FindTickets, ticketNumbers:{0}", numbers));

            EntitySchema schema = GetEntitySchema(_entityPaths["TicketMaster"]);
            ApiQuery query = _api.CreateQuery(schema);

            string filter = string.Format("site_number='{0}'", Program.InstallationSettings.SiteNumber);
            filter += string.Format(" AND ticket_number IN ({0})", numbers);

            Logger.Info(LogSource, string.Format("FindTickets, Query:{0}", filter));

            query.Query = filter;
            query.Display = TicketQueryDisplayFilter;
            query.Output = OutputFormat.Text;
            query.Expand.Add("images");
            ResultSet reader = ExecuteReader(query);

            while (reader.Next())
            {
                Ticket ticket = new Ticket();
                if (FillTicketData(ticket, reader))
                {
                    ticket.AppendLog(LogType.Info, "Downloaded from server.");
                    tickets.Add(ticket);
                }
            }
            
            Logger.Info(LogSource, string.Format("FindTickets returns {0} tickets.", tickets.Count));
            return tickets;
        }

        /// <summary>
        /// Fetches this site's tickets dated within the last DisplayTicketsUpdatedInDays days whose
        /// update_timestamp is strictly after updatedAfter. Rows with an unknown status are
        /// dropped.
        /// </summary>
        public List<Ticket> GetTickets(DateTime updatedAfter)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            Logger.Info(LogSource, string.Format("FindTickets, updatedAfter:{0}", updatedAfter));

            EntitySchema schema = GetEntitySchema(_entityPaths["TicketMaster"]);
            ApiQuery query = _api.CreateQuery(schema);

            string filter = string.Format("site_number='{0}'", Program.InstallationSettings.SiteNumber);
            DateTime aDateAgo = DateTime.Today.AddDays(-Program.Settings.DisplayTicketsUpdatedInDays);
            filter += string.Format(" AND (ticket_date>='{0:yyyy-MM-dd}')", aDateAgo);
            // Milliseconds are appended so the strict comparison does not return the last synced
            // ticket again. A time of 10:15:30.042 is written as "...T10:15:30.042".
            filter += string.Format(" AND (update_timestamp>'{0:s}.{1:000}')", updatedAfter, updatedAfter.Millisecond);

            Logger.Info(LogSource, string.Format("FindTickets, Query:{0}", filter));

            query.Query = filter;
            query.Display = TicketQueryDisplayFilter;
            query.Output = OutputFormat.Text;
            query.Expand.Add("images");
            ResultSet reader = ExecuteReader(query);

            List<Ticket> tickets = new List<Ticket>();
            // The elapsed time covers only the query call, because it is logged before the rows
            // are read; the watch is then stopped and cleared.
            Logger.Info(LogSource, string.Format("Downloaded tickets took {0} ms", sw.ElapsedMilliseconds));
            sw.Reset();

            while (reader.Next())
            {
                Ticket ticket = new Ticket();
                if (FillTicketData(ticket, reader))
                {
                    ticket.AppendLog(LogType.Info, "Downloaded from server.");
                    tickets.Add(ticket);
                }
            }

            Logger.Info(LogSource, string.Format("FindTickets returns {0} tickets.", tickets.Count));
            return tickets;
        }

        /// <summary>
        /// Converts the amount to text and parses it together with the unit. The TryParse result is
        /// ignored, so on failure the returned value is whatever TryParse leaves in the out
        /// parameter.
        /// </summary>
        private WeightData GetWeight(object amount, string uom)
        {
            WeightData value;
            WeightData.TryParse(Convert.ToString(amount), uom, out value);
            return value;
        }

        /// <summary>
        /// Inverse of the status switch in FillTicketData, plus New mapped to "O" and Deleted to
        /// "D"; any other status gives "". New therefore reads back as Open, and "D" is dropped
        /// when the ticket is read back.
        /// </summary>
        private string GetTicketStatus(TicketStatus status)
        {
            string ret = string.Empty;
            switch (status)
            {
                case TicketStatus.New:
                case TicketStatus.Open:
                    ret = "O";
                    break;
                case TicketStatus.Completed:
                    ret = "C";
                    break;
                case TicketStatus.Invoiced:
                    ret = "I";
                    break;
                case TicketStatus.Deleted:
                    ret = "D";
                    break;
                case TicketStatus.AcceptedBySpotter:
                    ret = "A";
                    break;
                case TicketStatus.RejectedBySpotter:
                    ret = "R";
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Builds the server record for one ticket. A ticket with a server id sends $id and
        /// update_user_id, so it is treated as an update; one without sends create_user_id. A
        /// sub-ticket sends MasterTicketNumber, while a master lists its sub-ticket numbers in
        /// SubTicketsList, for example "T2,T3".
        /// </summary>
        private Record CreateWebApiRecord(Ticket ticket)
        {
            Record record = new Record();
            if (!string.IsNullOrEmpty(ticket.IdFromServer))
            {
                record.Add("$id", ticket.IdFromServer);
                record.Add("update_user_id", _user.UserName);
            }
            else
            {
                record.Add("create_user_id", _user.UserName);
            }

            if (!string.IsNullOrEmpty(ticket.TicketNumber))
            {
                record.Add("ticket_number", ticket.TicketNumber);
            }

            if (!string.IsNullOrEmpty(ticket.MasterTicketNumber))
            {
                record.Add("MasterTicketNumber", ticket.MasterTicketNumber);
            }
            else if (ticket.SubTickets.Count > 0)
            {
                List<string> ticketNums = new List<string>();
                foreach (Ticket subTicket in ticket.SubTickets)
                {
                    ticketNums.Add(subTicket.TicketNumber);
                }
                record.Add("SubTicketsList", string.Join(",", ticketNums));
            }
            
            record.Add("ticket_status", GetTicketStatus(ticket.Status));

            if (ticket.GenerationTime.HasValue)
            {
                // Setting the kind to Unspecified keeps the clock time as it is. The date and the
                // seconds since midnight are sent separately, so 14:30:15 becomes 52215.
                DateTime creationDateTimeLocal = DateTime.SpecifyKind(ticket.GenerationTime.Value, DateTimeKind.Unspecified);
                record.Add("ticket_date", creationDateTimeLocal.Date);

                TimeSpan creationTimeOfDay = creationDateTimeLocal.TimeOfDay;
                record.Add("create_time", (int)creationTimeOfDay.TotalSeconds);
            }
            
            if (ticket.UpdateTimeForDisplayUtc.HasValue)
            {
                // Sent in round-trip "O" format; FillTicketData reads it back as UTC.
                record.Add("update_time", ticket.UpdateTimeForDisplayUtc.Value.ToString("O"));
            }

            // The site number is written to both site columns.
            record.Add("scale_site_number", ticket.SiteNumber);
            record.Add("site_number", ticket.SiteNumber);

            // Route-summary tickets send the route id as Reference and customer number 0.
            if (ticket.ReferenceType == TicketReferenceType.Booking)
            {
                record.Add("Reference", ticket.BookingNum);
                record.Add("cust_number", ticket.CustomerNumber);
            }
            else
            {
                record.Add("Reference", ticket.RouteSumId);
                record.Add("cust_number", 0);
            }

            record.Add("paid_city", ticket.SuburbName);
            record.Add("paid_state", ticket.SuburbState);
            record.Add("paid_zip", ticket.SuburbPostCode);

            record.Add("waste_type", ticket.WasteType);
            record.Add("tip_sub_loc_no", ticket.SubLocationId);
            record.Add("hauler_truck_no", ticket.TruckNumber);
            record.Add("hauler_container_type", ticket.ContainerType);
            // Formatted as "0.###": 42 gives "42", 42.5 gives "42.5", and 1.23456 rounds to
            // "1.235".
            record.Add("hauler_number", ticket.HaulerNumber.ToString("0.###"));
            if (ticket.ServiceFunction != TicketServiceFunction.Unknown)
            {
                // The enum name is lower-cased, giving "in", "out", "move" or "internal", which
                // GetServiceFunction maps back on download.
                record.Add("serv_function", ticket.ServiceFunction.ToString().ToLower());
            }
            record.Add("comment", ticket.Comment);
            record.Add("waste_flow_number", ticket.WasteFlowNumber);

            // Gross and tare are sent regardless of direction; FillTicketData maps them back to in
            // and out using serv_function. Net weight and minimum weight are sent only for weight
            // billing.
            if (ticket.BillingUnitType == TicketBillingType.Weight)
            {
                WeightData grosssWeighData = ticket.WeightGross;
                DateTime? grosssTime = ticket.WeightGrossTime;
                WeightData tareWeighData = ticket.WeightTare;
                DateTime? tareTime = ticket.WeightTareTime;

                record.Add("gross_weight_1", grosssWeighData.Amount);
                record.Add("tare_weight_1", tareWeighData.Amount);

                if (grosssTime.HasValue)
                {
                    record.Add("gross_wgt_time", grosssTime.Value.ToLocalTime());
                }

                if (tareTime.HasValue)
                {
                    record.Add("tare_wgt_time", tareTime.Value.ToLocalTime());
                }

                // Source codes go out as integer strings and come back through GetWeightSource.
                record.Add("gross_weight_2", ((int)ticket.WeightGrossSource).ToString());
                record.Add("tare_weight_2", ((int)ticket.WeightTareSource).ToString());

                record.Add("tonnage_1", ticket.WeightNet.Amount);
                record.Add("minimum_weight", ticket.BillingMinWeight);
            }
            else if (ticket.BillingUnitType == TicketBillingType.Quantity)
            {
                record.Add("misc_qty", ticket.Quantity);
            }
            else if (ticket.BillingUnitType == TicketBillingType.Volume)
            {
                // Volume reuses gross_weight_2, the column that holds the gross weight source for
                // weight billing.
                record.Add("gross_weight_2", ticket.VolumeAmount);
            }            

            record.Add("ManualPrice", ticket.BillingRateOverriden);
            record.Add("billing_rate", ticket.BillingRate);
            record.Add("billing_unit", ticket.BillingUnit);
            record.Add("total_chgs", ticket.TotalChargeExcTax);
            
            record.Add("landfill_tax_rate", ticket.TaxRate);
            record.Add("payment", ticket.PaymentAmount);
            record.Add("CashPayment", ticket.CashPayment);
            record.Add("CardPayment", ticket.CardPayment);
            record.Add("VoucherPayment", ticket.VoucherPayment);

            record.Add("po_no", ticket.PONumber);
            record.Add("check_number", ticket.Receipts);

            // Every record is flagged as updated.
            record.Add("updated", "TRUE");

            return record;
        }

        /// <summary>
        /// Collects the master and those sub-tickets whose IsNewlyCreated equals newlyCreated. For
        /// an existing master with one new sub-ticket, the create set holds only the sub-ticket and
        /// the update set holds the master.
        /// </summary>
        private RecordSet GetWebApiRecordSet(Ticket ticket, bool newlyCreated)
        {
            RecordSet records = new RecordSet();

            if(ticket.Sync.IsNewlyCreated == newlyCreated)
                records.Add(CreateWebApiRecord(ticket));

            foreach (Ticket sub in ticket.SubTickets)
            {
                if (sub.Sync.IsNewlyCreated == newlyCreated)
                    records.Add(CreateWebApiRecord(sub));
            }

            return records;
        }

        /// <summary>
        /// Sends the newly created master and sub-tickets in one create call and stores the
        /// returned ids on them. With nothing new, no server call is made. ApiException becomes
        /// ApplicationException with field-level details; other exceptions propagate.
        /// </summary>
        public void CreateTicket(Ticket ticket)
        {
            Logger.Info(LogSource, string.Format("Uploading new ticket: {0}", ticket));

            RecordSet records = GetWebApiRecordSet(ticket, true);
            if (records.Count == 0)
            {
                return;
            }

            StringCollection result = null;
            try
            {
                EntitySchema schema = GetEntitySchema(_entityPaths["TicketMaster"]);
                ApiCreate apiCreate = _api.CreateCreate(schema, records);
                result = apiCreate.Execute();
            }
            catch (WastedgeApi.ApiException ex)
            {
                CrashReporter.TrackEvent(string.Format("CreateTicket failed: {0}", ex.Message));
                throw new ApplicationException(GetDetailErrorMessage(ex), ex);
            }

            SaveIdFromServerToTicket(result, ticket);
            CrashReporter.TrackEvent("CreateTicket succ");
        }

        /// <summary>
        /// Each response is split on '|'. The second part, or the whole text when there is no '|',
        /// is the ticket number, and the whole response is stored as IdFromServer. For example,
        /// "12|T100" matches ticket T100, which gets IdFromServer "12|T100". Empty responses and
        /// numbers matching neither the master nor a sub-ticket are ignored.
        /// </summary>
        private void SaveIdFromServerToTicket(StringCollection result, Ticket ticket)
        {
            foreach (string response in result)
            {
                Logger.Info(LogSource, string.Format("Upload result: {0}", response));
                if (!string.IsNullOrEmpty(response))
                {
                    string[] resultArray = response.Split(new char[] { '|' }, StringSplitOptions.None);
                    string ticketNum = string.Empty;
                    if (resultArray.Length >= 2)
                    {
                        ticketNum = resultArray[1];
                    }
                    else if (resultArray.Length == 1)
                    {
                        ticketNum = resultArray[0];
                    }

                    if (!string.IsNullOrEmpty(ticketNum))
                    {
                        if (ticketNum == ticket.TicketNumber)
                        {
                            ticket.IdFromServer = response;
                            Logger.Info(LogSource, string.Format("Saving id from server to ticket: {0}", response));
                        }
                        else
                        {
                            Ticket subTicket = ticket.SubTickets.Find(e => e.TicketNumber == ticketNum);
                            if (subTicket != null)
                            {
                                subTicket.IdFromServer = response;
                                Logger.Info(LogSource, string.Format("Saving id from server to sub-ticket: {0}", response));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Completed tickets only have comments updated. The Weighbridge action receives
        /// {"Tixs":[{TicketId, Comment}, ...]}, with the master always included. The reply's errors
        /// array is searched only for the master's id; a hit becomes a critical error marked
        /// DoNotRetry. Web, API and application failures are rethrown with DoNotRetry false.
        /// </summary>
        public void UpdateCompletedTicket(Ticket ticket)
        {
            Logger.Info(LogSource, string.Format("Uploading a COMPLETED ticket: {0}", ticket));

            // Only upload comment, sub-ticket comment if the sub-ticket was modified after its parent is completed.

            List<object> subs = new List<object>();//[Ticket.TicketId, Comment]
            // The master's comment is always sent, even when only a sub-ticket changed.
            subs.Add(new { TicketId = ticket.IdFromServer, Comment = ticket.Comment });

            foreach (Ticket sub in ticket.SubTickets)
            {
                if(sub.ModifiedAfterCompleted)
                {
                    subs.Add(new { TicketId = sub.IdFromServer, Comment = sub.Comment });
                }
            }

            var content = new
            { Tixs = subs.ToArray() };
            string jsonString = JsonConvert.SerializeObject(content, Formatting.Indented);

            bool doNotRetry = false;

            string error = null;
            try
            {
                JObject ret = JObject.Parse(_api.ExecuteRaw("actions/Weighbridge", string.Empty, "POST", jsonString));
                if(ret != null && ret["errors"] != null)
                {
                    // the JArray elements are in the format of {"EntityID":"1234", "ErrorText":"xxx"}
                    JToken ticketError = ((JArray)ret["errors"]).FirstOrDefault(x => Convert.ToString(x["EntityID"]) == ticket.IdFromServer);
                    // Errors reported for other entity ids, such as sub-tickets, do not fail this
                    // call.
                    if(ticketError != null)
                    {
                        error = string.Format("{0}: {1}", SyncInfo.CriticalErrorPrefix, Convert.ToString(ticketError["ErrorText"]));
                        doNotRetry = true;
                    }
                }
            }
            catch (System.Net.WebException ex)
            {
                error = ex.Message;
            }
            catch (WastedgeApi.ApiException ex)
            {
                error = GetDetailErrorMessage(ex);
            }
            catch (ApplicationException ex)
            {
                error = ex.Message;
            }

            if (error != null)
            {
                Logger.Error(LogSource, string.Format("Failed to update completed ticket {0}: {1}", ticket.IdFromServer, error));
                CrashReporter.TrackEvent("UpdateCompletedTicket failed");
                // The DoNotRetry flag travels in Exception.Data for the caller to read.
                throw new ApplicationException(error)
                {
                    Data = { { "DoNotRetry", doNotRetry } }
                };
            }

            Logger.Info(LogSource, string.Format("Update completed ticket succ: {0}.", ticket.IdFromServer));
            CrashReporter.TrackEvent("UpdateCompletedTicket succ");
        }


        /// <summary>
        /// Updates the master and the sub-tickets that are not newly created. A returned API error
        /// containing the critical prefix is marked DoNotRetry, and a completed ticket is also
        /// marked ReOpenTicket. After a successful update, CreateTicket is called when any
        /// sub-ticket is new, and it sends only those new records. If there is nothing to update,
        /// the method returns before that check.
        /// </summary>
        public void UpdateTicket(Ticket ticket)
        {
            Logger.Info(LogSource, string.Format("Uploading ticket: {0}", ticket));

            RecordSet records = GetWebApiRecordSet(ticket, false);
            if (records.Count == 0)
            {
                return;
            }

            EntitySchema schema = GetEntitySchema(_entityPaths["TicketMaster"]);
            ApiUpdate apiUpdate = _api.CreateUpdate(schema, records);
            try
            {
                apiUpdate.Execute();
            }
            catch (WastedgeApi.ApiException ex)
            {
                string msg = GetDetailErrorMessage(ex);
                CrashReporter.TrackEvent(string.Format("UpdateTicket failed: {0}", msg));
                var ae = new ApplicationException(msg, ex);
                if(msg.Contains(SyncInfo.CriticalErrorPrefix))
                {
                    ae.Data["DoNotRetry"] = true;

                    if(ticket.Status == TicketStatus.Completed)
                    {
                        ae.Data["ReOpenTicket"] = true;
                    }
                }
                throw ae;
            }
            CrashReporter.TrackEvent("UpdateTicket succ");

            // the update api won't create new sub-tickets when upload the modification of the master, we have to check if
            // there's new sub-ticket created when modifying
            List<Ticket> newSubTickets = ticket.SubTickets.FindAll(e => e.Sync.IsNewlyCreated);
            // FindAll never returns null, so the count alone decides.
            if (newSubTickets != null && newSubTickets.Count > 0)
            {
                Logger.Info(LogSource, "Using CREATE as well because of it has newly created sub-ticket(s).");
                CreateTicket(ticket);
            }
        }

        /// <summary>
        /// Joins every row error as "field:error; " (or "error; " without a field) and prefixes the
        /// exception message. For example, message "Bad Request" with errors (weight, "must be &gt;
        /// 0") and ("", "Locked") gives "Bad Request: weight:must be &gt; 0; Locked; ". With no
        /// detail text, it returns the message alone.
        /// </summary>
        private string GetDetailErrorMessage(WastedgeApi.ApiException ex)
        {
            string error = string.Empty;
            if (ex.Errors != null && ex.Errors.Count > 0)
            {
                foreach (ApiRowErrors rowError in ex.Errors)
                {
                    foreach (ApiError apiError in rowError.Errors)
                    {
                        string temp = string.Format("{0}{1}", !string.IsNullOrWhiteSpace(apiError.Field) ? apiError.Field + ":" : string.Empty,
                            apiError.Error);
                        if (!string.IsNullOrWhiteSpace(temp))
                        {
                            error += temp + "; ";
                        }
                    }
                }
            }                        

            if (!string.IsNullOrWhiteSpace(error))
            {
                error = string.Join(": ", new string[] { ex.Message, error });
            }
            else
            {
                error = ex.Message;
            }

            return error;
        }


        public void DeleteTicket(Ticket ticket)
        {
            // Deletion is an update whose status maps to "D" in GetTicketStatus.
            UpdateTicket(ticket);
        }

        /// <summary>
        /// LocalModifiedTimeUTC is stamped before the upload, so it changes even when the upload
        /// fails. UploadImageToAzure chooses between the Azure file uploader and the upload_file
        /// action.
        /// </summary>
        public void CreateTicketPhoto(Ticket ticket, Photo photo)
        {
            Logger.Info(LogSource, string.Format("Uploading ticket ({0}) photo {1}",ticket.TicketNumber, photo.FileName));
            photo.Sync.LocalModifiedTimeUTC = DateTime.UtcNow;

            if(Program.Settings.UploadImageToAzure)
            {
                DoUploadPhotoToAzure(ticket, photo);
            }
            else
            {
                DoUploadPhotoToWastedge(ticket, photo);
            }
        }

        /// <summary>
        /// Uploads the photo file from the session attachment folder, linked to the booking key
        /// "site-ticket", for example "12-T100". The async upload is blocked on with Wait, so an
        /// exception thrown by the task surfaces as AggregateException. A result flagged as
        /// critical gets the critical prefix inside the failure message; on success the returned
        /// link id is stored on the photo.
        /// </summary>
        private void DoUploadPhotoToAzure(Ticket ticket, Photo photo)
        {
            Logger.Info(LogSource, string.Format("Uploading file \"{0}\" to Azure server...", photo.FileName));
            string error = null;
            FileUploader uploader = new FileUploader(_api, LinkToDestination.Booking, string.Format("{0}-{1}", ticket.SiteNumber, ticket.TicketNumber),
                Path.Combine(CurrentSession.AttachmentFileFolder, photo.FileName));
            uploader.CreateDateTime = photo.GenerationTimeUTC;
            uploader.MimeType = "image/jpeg";
            uploader.Description = photo.Description;

            uploader.UploadAsync().Wait();
            error = uploader.Result.Error;

            if (!string.IsNullOrEmpty(error))
            {
                if(uploader.Result.IsCriticalError)
                {
                    error = string.Format("{0}: {1}", SyncInfo.CriticalErrorPrefix, error);
                }
                CrashReporter.TrackEvent("UploadPhotoToAzure failed");
                throw new ApplicationException(string.Format("Failed to upload photo \"{0}\": {1}", photo.FileName, error));
            }
            else
            {
                photo.IdFromServer = uploader.Result.LinkIdFromServer;
                Logger.Info(LogSource, string.Format("Upload succ: {0}, IdFromServer:'{1}'.", photo.FileName, photo.IdFromServer));
                CrashReporter.TrackEvent("UploadPhotoToAzure succ");
            }
        }

        /// <summary>
        /// Reads the whole photo into memory and posts it base64-encoded to the upload_file action.
        /// Read errors are logged and rethrown. An empty file only logs and returns, leaving
        /// IdFromServer unchanged.
        /// </summary>
        private void DoUploadPhotoToWastedge(Ticket ticket, Photo photo)
        {
            Logger.Info(LogSource, string.Format("Uploading file \"{0}\" to Wastedge server...", photo.FileName));

            string path = Path.Combine(CurrentSession.AttachmentFileFolder, photo.FileName);
            byte[] contentBytes = null;
            try
            {
                using (FileStream fileStream = new FileStream(path, FileMode.Open))
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        fileStream.CopyTo(ms);
                        contentBytes = ms.ToArray();
                    }
                }
                Logger.Info(LogSource, string.Format("File size: {0:#,###.##} Bytes", contentBytes.Length));

            }
            catch (IOException ex)
            {
                Logger.Error(LogSource, string.Format("Error when reading file: {0}",ex.Message));
                CrashReporter.TrackEvent("UploadPhotoToWastedge read file failed");
                throw;
            }

            // make sure we got the file content before we send request to server
            if(contentBytes == null || contentBytes.Length == 0)
            {
                // Nothing is sent and no exception is raised, so the caller cannot tell this case
                // from a success.
                Logger.Error(LogSource, "File size is 0. Nothing to upload.");
                return;
            }

            JObject param = new JObject();
            // Uses the same "site-ticket" link key as the Azure upload.
            param["linkID"] = string.Format("{0}-{1}", ticket.SiteNumber, ticket.TicketNumber);
            param["linkTo"] = "WeighBridge";
            param["createDatetime"] = photo.GenerationTimeUTC.ToString(@"dd/MM/yyyy HH:mm:ss");
            param["mimeType"] = "image";
            param["fileName"] = photo.FileName;
            param["description"] = photo.Description;
            param["content"] = Convert.ToBase64String(contentBytes);

            string error = null;
            try
            {
                string jsonString = _api.ExecuteRaw("actions/upload_file", string.Empty, "POST", param.ToString());
                JObject result = (JObject)ParseJson(jsonString);

                // A non-empty error field from the server is treated as critical; otherwise the
                // returned linkID becomes the photo's server id.
                string serverError = Convert.ToString(result["error"]);
                if(!string.IsNullOrEmpty(serverError))
                {
                    error = string.Format("{0}: {1}", SyncInfo.CriticalErrorPrefix, serverError);
                }
                else
                {
                    photo.IdFromServer = Convert.ToString(result["linkID"]);
                }
            }
            catch (System.Net.WebException ex)
            {
                error = ex.Message;
            }
            catch (WastedgeApi.ApiException ex)
            {
                error = GetDetailErrorMessage(ex);
            }
            catch (ApplicationException ex)
            {
                error = ex.Message;
            }

            if (error != null)
            {
                Logger.Error(LogSource, string.Format("Failed to upload file {0}: {1}", photo.FileName, error));
                CrashReporter.TrackEvent("UploadPhotoToWastedge failed");
                throw new ApplicationException(error);
            }

            Logger.Info(LogSource, string.Format("Upload succ: {0}, IdFromServer:'{1}'.", photo.FileName, photo.IdFromServer));
            CrashReporter.TrackEvent("UploadPhotoToWastedge succ");
        }

        /// <summary>
        /// Copies one vehicle row; Disabled is true only for the text "true" in any case.
        /// </summary>
        private void FillTruckData(Truck item, ResultSet reader)
        {
            item.TruckNumber = Convert.ToString(reader["truck_no"]);
            item.PlateNumber = Convert.ToString(reader["plate_no"]);
            item.MdtSerialNum = Convert.ToString(reader["MDTserial"]);
            item.Class = Convert.ToString(reader["class"]);
            item.CertifiedWasteTypes = Convert.ToString(reader["cert_waste_type"]);
            item.ContainerTypes = Convert.ToString(reader["container_type"]);
            item.TareWeightInKg = Convert.ToDecimal(reader["tare_wgt_1"]);
            item.TareWeightDate = Shared.GetSQLCompatibleDateTimeLocal(reader["tare_date_1"]);
            item.TareWeightExpiryDate = Shared.GetSQLCompatibleDateTimeLocal(reader["tare_expiry"]);
            item.CustomerNumber = Convert.ToDecimal(reader["cust_number"]);
            item.MaximumWeight = Convert.ToDecimal(reader["MaximumWeight"]);
            item.Disabled = Convert.ToString(reader["Disabled"]).ToLower() == "true";
        }

        /// <summary>
        /// Pages through all vehicles with the same bounds as GetCustomers: offset of 0 or more,
        /// and count from 1 to 1000. No Display list is set, so every column comes back; hasMore
        /// comes from the reader.
        /// </summary>
        public List<Truck> GetTrucks(int offset, int count, out bool hasMore)
        {
            if (offset < 0)
                throw new ArgumentOutOfRangeException("offset");

            if(count <= 0 || count > 1000)
                throw new ArgumentOutOfRangeException("count");

            Logger.Info(LogSource, string.Format("GetTrucks: offset={0}, count={1}",offset, count));

            List<Truck> trucks = new List<Truck>();

            EntitySchema schema = GetEntitySchema(_entityPaths["Truck"]);
            ApiQuery query = _api.CreateQuery(schema);
            query.Output = OutputFormat.Concise;
            query.Offset = offset;
            query.Count = count;

            ResultSet reader = ExecuteReader(query);

            while (reader.Next())
            {
                Truck truck = new Truck();
                FillTruckData(truck, reader);
                trucks.Add(truck);
            }

            // hasMore
            hasMore = reader.HasMore;

            string firstNum = trucks.Count > 0 ? trucks[0].TruckNumber.ToString() : "N/A";
            string lastNum  = trucks.Count > 0 ? trucks[trucks.Count - 1].TruckNumber.ToString() : "N/A";
            Logger.Info(LogSource, string.Format("GetTrucks: found {0} Trucks ({1} ... {2}), hasMore={3}", trucks.Count, firstNum, lastNum, hasMore));
            return trucks;
        }

        /// <summary>
        /// Searches for vehicles whose truck or plate number contains the text. An empty search
        /// returns every vehicle in one unpaged query.
        /// </summary>
        public List<Truck> GetTrucks(string truckOrPlateNum)
        {
            Logger.Info(LogSource, string.Format("GetTruckList: \"{0}\"", truckOrPlateNum));
            List<Truck> list = new List<Truck>();

            EntitySchema schema = GetEntitySchema(_entityPaths["Truck"]);
            ApiQuery query = _api.CreateQuery(schema);
            
            if (!string.IsNullOrEmpty(truckOrPlateNum))
            {
                // Input is escaped for quotes and backslashes; '%' and '_' in the input stay as
                // LIKE wildcards.
                query.Query = string.Format("truck_no LIKE '%{0}%' OR plate_no LIKE '%{0}%' ", GetEscapedString(truckOrPlateNum));    
            }
            
            ResultSet reader = ExecuteReader(query);

            while (reader.Next())
            {
                Truck item = new Truck();
                FillTruckData(item, reader);
                list.Add(item);
            }

            Logger.Info(LogSource, string.Format("GetTruckList: \"{0}\" returns {1} items.", truckOrPlateNum, list.Count));
            return list;
        }

        /// <summary>
        /// Posts the tare weight to the SaveTareWeight action with form-style parameters. Dates are
        /// written as dd/MM/yyyy and are left empty when unset. A non-empty error field, or an
        /// ApiException with its details, becomes ApplicationException.
        /// </summary>
        public void UpdateTruckTareWeight(Truck truck)
        {
            Logger.Info(LogSource, string.Format("Uploading Truck: {0}", truck));

            // "PlateNumber=12-090&TruckNumber=123456&TareWeight=1234.5&TareDate=xxx&TareExpiryDate=xxx"
            string param = string.Format("PlateNumber={0}&TruckNumber={1}&TareWeight={2}&TareDate={3}&TareExpiryDate={4}",
                GetEscapedString(truck.PlateNumber),
                GetEscapedString(truck.TruckNumber),
                truck.TareWeightInKg,
                truck.TareWeightDate.HasValue ? truck.TareWeightDate.Value.ToString("dd/MM/yyyy") : string.Empty,
                truck.TareWeightExpiryDate.HasValue ? truck.TareWeightExpiryDate.Value.ToString("dd/MM/yyyy") : string.Empty
                );
            // The values pass through GetEscapedString, which doubles quotes and backslashes; no
            // URL encoding is applied.
            string urlSegment = "actions/SaveTareWeight";

            Logger.Info(LogSource, string.Format("Calling custom API: {0}, params=\"{1}\"",urlSegment, param));

            try
            {
                string jsonString = _api.ExecuteRaw(urlSegment, param, "POST");
                JObject ret = (JObject)ParseJson(jsonString);
                string error = Convert.ToString(ret["error"]);
                if (!string.IsNullOrEmpty(error))
                {
                    Logger.Error(LogSource, string.Format("Server returned an error when updating truck \"{0}\" tare weight: {1}", truck.TruckNumber, error));
                    throw new ApplicationException(error);
                }

                Logger.Info(LogSource, string.Format("Truck \"{0}\" tare weight updated succ.", truck.TruckNumber));
            }
            catch (WastedgeApi.ApiException ex)
            {
                throw new ApplicationException(GetDetailErrorMessage(ex), ex);
            }
        }

        /// <summary>
        /// Doubles backslashes and single quotes for the query text, so O'Brien\1 becomes
        /// O''Brien\\1. Null, empty and whitespace strings are returned unchanged.
        /// </summary>
        private string GetEscapedString(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
                return s;

            s = s.Replace(@"\", @"\\");
            s = s.Replace("'", "''");
            return s;
        }        

        /// <summary>
        /// Maps one booking row onto booking and returns it. tip_fee arrives as JSON text. If it is
        /// empty or not an object, the parse error is only logged and TicketNum, Weight and
        /// WeightUom keep their defaults. The customer fields are used only to build the formatted
        /// address.
        /// </summary>
        private Booking FillInBookingData(Booking booking, ResultSet reader)
        {
            booking.Id = Convert.ToString(reader["$id"]);
            booking.TruckNumber = Convert.ToString(reader["truck_no"]);
            booking.TransNum = Convert.ToInt32(reader["trans_no"]);
            booking.TransSeqNum = Convert.ToInt32(reader["trans_seq_no"]);
            booking.TransStatus = Convert.ToString(reader["status"]);//either 'O'pen or 'P'ending
            // Convert.ToDateTime turns a null value into DateTime.MinValue instead of throwing.
            booking.LastUpdatedTime = Convert.ToDateTime(reader["update_timestamp"]);
            booking.TransDate = Convert.ToDateTime(reader["trans_date"]);
            booking.ServiceCode = Convert.ToString(reader["serv_code"]);
            booking.ContainerType = Convert.ToString(reader["container_type"]);
            booking.WasteType = Convert.ToString(reader["waste_type"]);
            booking.TipFee = Convert.ToString(reader["tip_fee"]);
            try
            {
                JObject feeJson = JObject.Parse(booking.TipFee);
                booking.TicketNum = Convert.ToString(feeJson["ticket_number"]);
                booking.Weight = Convert.ToDecimal(feeJson["weight"]);
                booking.WeightUom = Convert.ToString(feeJson["weight_unit"]);
            }
            catch (Exception exc)
            {
                Logger.Warn(LogSource, string.Format("Unable to get tip_fee data from booking#{0}: {1}",
                    booking.Id, exc.Message));
            }
            Customer customer = new Customer();
            customer.CustomerNumber = Convert.ToDecimal(reader["customer"],_defaultCultureInfo);
            customer.Name = Convert.ToString(reader["serv_name"]);
            customer.AddressLine1 = Convert.ToString(reader["serv_addr_1"]);
            customer.AddressLine2 = Convert.ToString(reader["serv_addr_2"]);            
            customer.City = Convert.ToString(reader["serv_city"]);
            customer.State = Convert.ToString(reader["serv_state"]);
            customer.PostalCode = Convert.ToString(reader["serv_zip"]);

            booking.CustomerNumber = customer.CustomerNumber;
            booking.CustomerName = customer.Name;
            booking.CustomerAddress = customer.GetFormatedAddress();

            booking.PurchaseOrderNum = Convert.ToString(reader["po_no"]);
            booking.RemovedBinIDs = Convert.ToString(reader["removal_serial_no"]);
            booking.SiteNumber = Convert.ToString(reader["site_number"]);
            // run_gen_batch values beginning with "LANDFILL", in any case, mark bookings generated
            // from a landfill ticket.
            booking.GeneratedFromLandfillTicket = Convert.ToString(reader["run_gen_batch"]).ToUpper().StartsWith("LANDFILL");

            return booking;
        }

        /// <summary>
        /// Returns open bookings whose trans_date falls within the two dates, both inclusive,
        /// optionally for one truck, newest trans_no first and at most 1000 rows.
        /// </summary>
        public List<Booking> GetBookingListByTruck(string truckNumber, DateTime startDate, DateTime endDate)
        {
            List<Booking> bookings = new List<Booking>();

            EntitySchema schema = GetEntitySchema(_entityPaths["Booking"]);
            ApiQuery query = _api.CreateQuery(schema);

            query.Query = string.Format("open_flag=true AND trans_date>='{0}' AND trans_date<='{1}'",
            startDate.ToString("yyyy-MM-dd"),
            endDate.ToString("yyyy-MM-dd")
            );

            if (!string.IsNullOrEmpty(truckNumber))
            {
                query.Query += string.Format(" AND truck_no='{0}'", GetEscapedString(truckNumber));
            }
            
            query.Order.Add(new QueryOrder("trans_no", QueryOrderDirection.Descending));
            query.Expand.Add("tip_fee");

            query.Display = _bookingDisplayFields;
            // Appends the tip_fee sub-field list after the booking columns, for example
            // "...,update_timestamp,|tip_fee;$id,ticket_number,...".
            query.Display += ",|tip_fee;" + _tipFeeDisplayFields;
            query.Count = 1000;//max row count
            query.Output = OutputFormat.Text;

            ResultSet reader = ExecuteReader(query);

            while (reader.Next())
            {
                Booking booking = new Booking();
                FillInBookingData(booking, reader);
                bookings.Add(booking);
            }

            return bookings;
        }

        /// <summary>
        /// Returns one page of open bookings in the date range, for service codes of the requested
        /// types. start is the paging token from the previous call, and nextResult returns the
        /// token for the following page.
        /// </summary>
        public List<Booking> GetBookingList(DateTime startDate, DateTime endDate, DateTime? lastUpdated,
            ServiceType servTypes, string start, out string nextResult)
        {
            List<Booking> bookings = new List<Booking>();

            EntitySchema schema = GetEntitySchema(_entityPaths["Booking"]);
            ApiQuery query = _api.CreateQuery(schema);

            query.Query = string.Format("open_flag=true AND trans_date>='{0}' AND trans_date<='{1}'",
                startDate.ToString("yyyy-MM-dd"),
                endDate.ToString("yyyy-MM-dd")
                );

            // select only the requested service type
            List<ServiceCode> codes = CurrentSession.ServiceCodes.FindAll(x => servTypes.HasFlag(x.Type) || x.Type == ServiceType.Unknown);
            // Codes whose Type flag is in servTypes, or whose Type is Unknown, become
            // "(serv_code='A' OR serv_code='B')". If no code qualifies, no service filter is added
            // and every service code is returned.
            if(codes.Count > 0)
            {
                string filter = string.Empty;
                for(int i = 0; i < codes.Count(); ++ i)
                {
                    ServiceCode code = codes[i];
                    if(i > 0)
                        filter += " OR ";

                    filter += string.Format("serv_code='{0}'",code.Id);
                }
                query.Query  += string.Format(" AND ({0})",filter);
            }

            // A full load skips bookings with status V or I. An incremental load takes every
            // booking updated since lastUpdated, whatever its status.
            if(lastUpdated == null || lastUpdated.Value == DateTime.MinValue)
            {
                query.Query += " AND status!='V' AND status!='I'";
            }
            else
            {
                query.Query += string.Format(" AND update_timestamp>='{0}'",lastUpdated.Value.ToString("s"));
            }
                        
            query.Order.Add(new QueryOrder("trans_no", QueryOrderDirection.Descending));
            query.Expand.Add("tip_fee");

            query.Display = _bookingDisplayFields;
            query.Display += ",|tip_fee;" + _tipFeeDisplayFields;
            query.Start = start;            
            query.Count = 1000;//max row count
            query.Output = OutputFormat.Text;

            ResultSet reader = ExecuteReader(query);

            while (reader.Next())
            {
                Booking booking = new Booking();
                FillInBookingData(booking, reader);
                bookings.Add(booking);
            }

            nextResult = reader.NextResult;

            return bookings;
        }

        /// <summary>
        /// Looks up one booking by id. The number must first pass
        /// Booking.GetTransNumsFromBookingNum, or null is returned without a query. The parsed
        /// numbers are not used further, and only the first matching row is read.
        /// </summary>
        public Booking GetBooking(string bookingNum)
        {
            int transNum, transSeqNum;
            if (!Booking.GetTransNumsFromBookingNum(bookingNum, out transNum, out transSeqNum))
            {
                return null;
            }

            Booking booking = null;
            
            EntitySchema schema = GetEntitySchema(_entityPaths["Booking"]);
            ApiQuery query = _api.CreateQuery(schema);
            
            query.Query = string.Format("$id='{0}'", GetEscapedString(bookingNum));
            query.Expand.Add("tip_fee");

            query.Display = _bookingDisplayFields;
            query.Display += ",|tip_fee;" + _tipFeeDisplayFields;
            query.Output = OutputFormat.Text;

            ResultSet reader = ExecuteReader(query);
            
            if (reader.Next())
            {
                booking = new Booking();
                FillInBookingData(booking,reader);
            }

            return booking;
        }

        /// <summary>
        /// Returns at most 10 route summaries for one truck with route_date within the two dates,
        /// both inclusive. The truck filter is always applied, so an empty truck number matches
        /// only rows with an empty truck_no.
        /// </summary>
        public List<RouteSummary> GetRouteSummaryList(string truckNumber, DateTime startDate, DateTime endDate)
        {
            List<RouteSummary> routeSummaries = new List<RouteSummary>();

            EntitySchema schema = GetEntitySchema(_entityPaths["RouteSummary"]);
            ApiQuery query = _api.CreateQuery(schema);

            query.Query = string.Format("truck_no='{0}' AND route_date>='{1}' AND route_date<='{2}'",
                GetEscapedString(truckNumber),
                startDate.ToString("yyyy-MM-dd"),
                endDate.ToString("yyyy-MM-dd")
                );
            query.Display = "truck_no,route_date,route_no,serv_code";
            query.Count = 10;

            ResultSet reader = ExecuteReader(query);

            while (reader.Next())
            {
                RouteSummary routeSum = new RouteSummary();
                routeSum.Id = Convert.ToString(reader["$id"]);
                routeSum.TruckNumber = Convert.ToString(reader["truck_no"]);
                routeSum.RouteNumber = Convert.ToString(reader["route_no"]);
                routeSum.RouteDate = Convert.ToDateTime(reader["route_date"]);
                routeSum.ServiceCode = Convert.ToString(reader["serv_code"]);
                routeSummaries.Add(routeSum);
            }

            return routeSummaries;

        }

        /// <summary>
        /// Loads active waste inventory rows and derives each sub-location vendor id from the site
        /// id and the SubLocation number.
        /// </summary>
        public List<WasteInventory> GetWasteInventory()
        {
            List<WasteInventory> list = new List<WasteInventory>();

            EntitySchema schema = GetEntitySchema(_entityPaths["WasteIventory"]);
            ApiQuery query = _api.CreateQuery(schema);
            query.Query = "Active='true'";
            query.Output = OutputFormat.Concise;
            ResultSet reader = ExecuteReader(query);

            while (reader.Next())
            {
                WasteInventory item = new WasteInventory();
                item.Id = Convert.ToString(reader["$id"]);
                item.SiteId = Convert.ToString(reader["vendor_no"]);
                item.WasteTypeCode = Convert.ToString(reader["waste_type"]);

                decimal subLocationNum;
                // For site "500", SubLocation 2 gives 0.002, formatted ".002", giving "500.002",
                // and 150 gives "500.15". A zero, negative or unparsable SubLocation uses the site
                // id alone.
                if (decimal.TryParse(Convert.ToString(reader["SubLocation"]), out subLocationNum) && subLocationNum > 0)
                {
                    item.SubLocationVendorId = string.Format("{0}{1}", item.SiteId, (subLocationNum / 1000).ToString(".###"));
                }
                else
                {
                    item.SubLocationVendorId = item.SiteId;
                }

                item.Capacity = Convert.ToDecimal(reader["Capacity"]);
                item.CapacityWarningPercent = Convert.ToInt32(reader["CapacityWarning"]);
                item.Stock = Convert.ToDecimal(reader["Stock"]);
                item.Uom = Convert.ToString(reader["UOM"]);

                item.Active = Convert.ToBoolean(reader["Active"]);
                list.Add(item);
            }

            return list;
        }


        #endregion


    }
}
