// Stand-in for the Wastedge server, which can't be had here: serves the entities and actions that
// src/Service/WastedgeTicketService.cs uses, through the client stand-in in stubs/WastedgeApi (protocol: see Api.cs there).
//
// Command line:
//   mono stubs/WastedgeServer/bin/Debug/net48/WastedgeServer.exe <port> <seed file> <data file>
// e.g. ... WastedgeServer.exe 8123 stubs/WastedgeServer/seed.json /tmp/wastedge/data.json
// It listens on http://127.0.0.1:<port>/ only and prints "Listening on http://127.0.0.1:<port>/" once ready.
// The data file is loaded when it exists, else the seed is, and every change is written back to the data file.
// Uploaded photos are kept in the folder "<data file name without extension>-photos" beside the data file and are
// served, without credentials, as http://127.0.0.1:<port>/files/<name>. Stop it by ending the process.
//
// Every other request needs the headers X-Api-Key ("<key>\<company>": the key part is not checked), X-User and
// X-Password of a user in the data; otherwise the reply is 401 "Unauthorized".
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WastedgeServer
{
    class Program
    {
        private static readonly string LogSource = "WastedgeServer";

        private static DataStore _store;

        static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("Usage: WastedgeServer.exe <port> <seed file> <data file>");
                return 2;
            }

            _store = new DataStore(args[1], args[2]);
            string prefix = string.Format("http://127.0.0.1:{0}/", int.Parse(args[0]));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Listening on {0}", prefix);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("{0}: failed to answer {1}: {2}", LogSource, context.Request.Url, ex.Message);
                }
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string method = request.HttpMethod;
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath).Trim('/');
            string baseUrl = request.Url.GetLeftPart(UriPartial.Authority) + "/";
            int status = 200;
            string contentType = "application/json; charset=utf-8";
            byte[] reply;

            try
            {
                if (method == "GET" && path.StartsWith("files/"))
                {
                    string file = Path.Combine(_store.PhotoFolder, Path.GetFileName(path.Substring("files/".Length)));
                    if (!File.Exists(file))
                        throw new RequestException(404, "File not found");
                    contentType = "application/octet-stream";
                    reply = File.ReadAllBytes(file);
                }
                else if (!IsAuthorized(request))
                {
                    status = 401;
                    contentType = "text/plain; charset=utf-8";
                    reply = Encoding.UTF8.GetBytes("Unauthorized");
                }
                else
                {
                    string body;
                    using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }
                    reply = Encoding.UTF8.GetBytes(Route(method, path, ParseQuery(request.Url.Query), body, baseUrl).ToString(Formatting.None));
                }
            }
            catch (RequestException ex)
            {
                status = ex.Status;
                reply = Encoding.UTF8.GetBytes(ex.ToJson().ToString(Formatting.None));
            }
            catch (Exception ex)
            {
                status = 500;
                reply = Encoding.UTF8.GetBytes(new RequestException(500, ex.Message).ToJson().ToString(Formatting.None));
            }

            Console.WriteLine("{0} {1}{2} -> {3}", method, path, request.Url.Query, status);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = reply.Length;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }

        private static bool IsAuthorized(HttpListenerRequest request)
        {
            string key = request.Headers["X-Api-Key"] ?? string.Empty;
            string company = key.Substring(key.LastIndexOf('\\') + 1);
            return _store.IsUser(company, request.Headers["X-User"], request.Headers["X-Password"]);
        }

        private static NameValueCollection ParseQuery(string query)
        {
            NameValueCollection result = new NameValueCollection();
            foreach (string pair in query.TrimStart('?').Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                string name = equals < 0 ? pair : pair.Substring(0, equals);
                string value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
                result[Uri.UnescapeDataString(name)] = Uri.UnescapeDataString(value.Replace('+', ' '));
            }
            return result;
        }

        private static JToken Route(string method, string path, NameValueCollection parameters, string body, string baseUrl)
        {
            if (method == "GET" && path == "schema")
            {
                return new JObject(new JProperty("entities", new JArray(_store.Tables.Properties().Select(e => e.Name))));
            }
            if (method == "GET" && path.StartsWith("schema/"))
            {
                string entity = path.Substring("schema/".Length);
                _store.Table(entity);
                return new JObject(new JProperty("name", entity));
            }
            if (path.StartsWith("data/"))
            {
                string entity = path.Substring("data/".Length);
                switch (method)
                {
                    case "GET":
                        return _store.Query(entity, parameters, baseUrl);
                    case "POST":
                    case "PUT":
                        JArray ids = _store.Write(entity, (JArray)DataStore.Parse(body)["records"], method == "POST");
                        return new JObject(new JProperty("ids", ids));
                }
            }

            switch (method + " " + path)
            {
                case "GET actions/GetNextUniqueSeqNum":
                    return new JObject(new JProperty("UniqueSeqNum", _store.NextUniqueSeqNum()));
                case "GET actions/GetSystemTables":
                    return GetSystemTables(parameters["Tables"]);
                case "GET actions/GetSuburb":
                    return new JObject(new JProperty("Suburb", _store.Table("system/suburb")));
                case "GET actions/GetWeighbridgePrices":
                    return GetWeighbridgePrices(parameters["SiteNo"]);
                case "POST actions/Weighbridge":
                    return SaveTicketComments((JObject)DataStore.Parse(body));
                case "POST actions/upload_file":
                    return UploadFile((JObject)DataStore.Parse(body));
                case "POST actions/SaveTareWeight":
                    return SaveTareWeight(parameters);
            }
            throw new RequestException(404, string.Format("Unknown request {0} {1}", method, path));
        }

        // Tables=<entity>[,<entity>...] -> {"<entity>":[rows], ...}
        private static JObject GetSystemTables(string tables)
        {
            JObject result = new JObject();
            foreach (string table in (tables ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                result[table.Trim()] = _store.Table(table.Trim());
            }
            return result;
        }

        // The prices of the site and those for all sites (SiteNo "0" or empty).
        private static JObject GetWeighbridgePrices(string siteNumber)
        {
            JArray prices = new JArray(_store.Table("system/weighbridge_price").Cast<JObject>().Where(e =>
                string.IsNullOrEmpty(siteNumber) || Values.AreEqual(Values.Field(e, "SiteNo"), "0") ||
                Values.AreEqual(Values.Field(e, "SiteNo"), siteNumber)));
            return new JObject(new JProperty("WeighBridgePrices", prices));
        }

        // {"Tixs":[{"TicketId":"<ticket $id>","Comment":"..."}]} -> {} or {"errors":[{"EntityID","ErrorText"}]}
        private static JObject SaveTicketComments(JObject request)
        {
            JArray errors = new JArray();
            foreach (JToken ticket in (JArray)request["Tixs"])
            {
                string id = (string)ticket["TicketId"];
                JObject row = _store.Find(DataStore.TicketEntity, id);
                if (row == null)
                {
                    errors.Add(new JObject(new JProperty("EntityID", id), new JProperty("ErrorText", "Ticket not found")));
                    continue;
                }
                DataStore.SetField(row, "comment", ticket["Comment"]);
                DataStore.SetField(row, "update_timestamp", _store.Stamp());
            }
            _store.Save();

            JObject result = new JObject();
            if (errors.Count > 0)
                result["errors"] = errors;
            return result;
        }

        // {"linkID","linkTo","createDatetime","mimeType","fileName","description","content":<base64>}
        //   -> {"error":"","linkID":"<document id>"} or {"error":"<why>"}
        private static JObject UploadFile(JObject request)
        {
            string linkId = (string)request["linkID"];
            string fileName = Path.GetFileName((string)request["fileName"] ?? string.Empty);
            byte[] content;
            try
            {
                content = Convert.FromBase64String((string)request["content"] ?? string.Empty);
            }
            catch (FormatException)
            {
                content = new byte[0];
            }

            string error = string.IsNullOrEmpty(linkId) ? "linkID is required" :
                fileName.Length == 0 ? "fileName is required" :
                content.Length == 0 ? "The file has no content" : null;
            if (error != null)
                return new JObject(new JProperty("error", error));

            string id = (_store.Files.Count + 1).ToString();
            string storedAs = id + "_" + fileName;
            Directory.CreateDirectory(_store.PhotoFolder);
            File.WriteAllBytes(Path.Combine(_store.PhotoFolder, storedAs), content);

            JObject file = new JObject();
            file["id"] = id;
            file["linkID"] = linkId;
            file["linkTo"] = request["linkTo"];
            file["DocName"] = fileName;
            file["Comment"] = request["description"];
            file["mimeType"] = request["mimeType"];
            file["createDatetime"] = request["createDatetime"];
            file["storedAs"] = storedAs;
            _store.Files.Add(file);
            _store.Save();
            return new JObject(new JProperty("error", string.Empty), new JProperty("linkID", id));
        }

        // PlateNumber=..&TruckNumber=..&TareWeight=1234.5&TareDate=dd/MM/yyyy&TareExpiryDate=dd/MM/yyyy -> {"error":""}
        private static JObject SaveTareWeight(NameValueCollection parameters)
        {
            string truckNumber = parameters["TruckNumber"];
            JObject truck = _store.Table("vehicle/vehicle").Cast<JObject>().FirstOrDefault(
                e => Values.AreEqual(Values.Field(e, "truck_no"), truckNumber ?? string.Empty));
            decimal tare = 0;
            string tareDate = null, expiryDate = null;
            string error = truck == null ? string.Format("Truck \"{0}\" not found", truckNumber) :
                !decimal.TryParse(parameters["TareWeight"], NumberStyles.Float, CultureInfo.InvariantCulture, out tare) ? "Invalid TareWeight" :
                !TryDate(parameters["TareDate"], out tareDate) ? "Invalid TareDate" :
                !TryDate(parameters["TareExpiryDate"], out expiryDate) ? "Invalid TareExpiryDate" : null;
            if (error != null)
                return new JObject(new JProperty("error", error));

            DataStore.SetField(truck, "tare_wgt_1", tare);
            DataStore.SetField(truck, "tare_date_1", tareDate);
            DataStore.SetField(truck, "tare_expiry", expiryDate);
            DataStore.SetField(truck, "update_timestamp", _store.Stamp());
            _store.Save();
            return new JObject(new JProperty("error", string.Empty));
        }

        // "dd/MM/yyyy" -> "yyyy-MM-dd"; an empty date is kept as empty.
        private static bool TryDate(string text, out string date)
        {
            date = string.Empty;
            if (string.IsNullOrEmpty(text))
                return true;

            DateTime value;
            if (!DateTime.TryParseExact(text, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                return false;
            date = value.ToString("yyyy-MM-dd");
            return true;
        }
    }
}
