// Stand-in for the Wastedge server, which can't be had here: the records it keeps in memory, loaded from the seed
// file (or from the data file once that exists) and written back to the data file after every change.
//
// File layout: {"users":[{"company","user","password"}], "nextUniqueSeqNum":n,
//   "rules":{"<entity>":{"key":["field",...], "required":["field",...]}}, "tables":{"<entity>":[{"$id":"...",...}]},
//   "files":[{"id","linkID","linkTo","DocName","Comment","mimeType","createDatetime","storedAs"}]}
// In the seed, "{today}", "{today-N}" and "{today+N}" become dates (yyyy-MM-dd) when it is loaded, and rows without
// create_timestamp/update_timestamp are stamped then. A field holding a JSON object or array is a child, returned only
// when the query expands it; landfill/booking (the tickets) also has the computed TempReference and images.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WastedgeServer
{
    class RequestException : Exception
    {
        public RequestException(int status, string message, JArray rows = null)
            : base(message)
        {
            Status = status;
            Rows = rows;
        }

        public int Status { get; }
        public JArray Rows { get; }

        public JObject ToJson()
        {
            JObject reply = new JObject();
            reply["message"] = Message;
            if (Rows != null)
                reply["rows"] = Rows;
            return reply;
        }
    }

    class DataStore
    {
        private static readonly string LogSource = "DataStore";
        public static readonly string TicketEntity = "landfill/booking";

        private readonly string _dataFile;
        private readonly JObject _data;
        private DateTime _lastStamp = DateTime.MinValue;

        public DataStore(string seedFile, string dataFile)
        {
            _dataFile = Path.GetFullPath(dataFile);
            PhotoFolder = Path.Combine(Path.GetDirectoryName(_dataFile), Path.GetFileNameWithoutExtension(_dataFile) + "-photos");
            if (File.Exists(_dataFile))
            {
                _data = (JObject)Parse(File.ReadAllText(_dataFile));
                Console.WriteLine("{0}: loaded {1}", LogSource, _dataFile);
                return;
            }

            string seed = Regex.Replace(File.ReadAllText(seedFile), @"\{today([+-]\d+)?\}", m => DateTime.Today.AddDays(
                m.Groups[1].Success ? int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) : 0).ToString("yyyy-MM-dd"));
            _data = (JObject)Parse(seed);
            foreach (JProperty table in Tables.Properties())
            {
                foreach (JObject row in table.Value)
                {
                    if (row["create_timestamp"] == null)
                        row["create_timestamp"] = Stamp();
                    if (row["update_timestamp"] == null)
                        row["update_timestamp"] = Stamp();
                }
            }
            Save();
            Console.WriteLine("{0}: loaded seed {1}, writing to {2}", LogSource, seedFile, _dataFile);
        }

        public string PhotoFolder { get; }

        public JObject Tables
        {
            get { return (JObject)_data["tables"]; }
        }

        public JArray Files
        {
            get { return (JArray)_data["files"]; }
        }

        public static JToken Parse(string text)
        {
            using (JsonTextReader reader = new JsonTextReader(new StringReader(text)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Decimal;
                return JToken.ReadFrom(reader);
            }
        }

        public void Save()
        {
            File.WriteAllText(_dataFile, _data.ToString(Formatting.Indented));
        }

        public bool IsUser(string company, string user, string password)
        {
            return _data["users"].Any(e => string.Equals((string)e["company"], company, StringComparison.OrdinalIgnoreCase) &&
                string.Equals((string)e["user"], user, StringComparison.OrdinalIgnoreCase) && (string)e["password"] == password);
        }

        public JArray Table(string entity)
        {
            JArray table = Tables[entity] as JArray;
            if (table == null)
                throw new RequestException(404, string.Format("Unknown entity \"{0}\"", entity));
            return table;
        }

        public JObject Find(string entity, string id)
        {
            return Table(entity).Cast<JObject>().FirstOrDefault(e => (string)e["$id"] == id);
        }

        public int NextUniqueSeqNum()
        {
            int usn = (int)_data["nextUniqueSeqNum"];
            _data["nextUniqueSeqNum"] = usn + 1;
            Save();
            return usn;
        }

        // Local time with its offset, to the millisecond, later than any stamp given before.
        public string Stamp()
        {
            DateTime now = DateTime.Now;
            now = new DateTime(now.Ticks - now.Ticks % TimeSpan.TicksPerMillisecond, DateTimeKind.Local);
            if (now <= _lastStamp)
                now = _lastStamp.AddMilliseconds(1);
            _lastStamp = now;
            return now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture);
        }

        public static void SetField(JObject row, string name, JToken value)
        {
            JProperty property = row.Properties().FirstOrDefault(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
            if (property != null)
                property.Value = value;
            else
                row[name] = value;
        }

        public JObject Query(string entity, NameValueCollection parameters, string baseUrl)
        {
            JArray table = Table(entity);
            Func<JObject, bool> condition = null;
            if (!string.IsNullOrWhiteSpace(parameters["query"]))
            {
                try
                {
                    condition = FilterParser.Parse(parameters["query"]);
                }
                catch (FormatException ex)
                {
                    throw new RequestException(400, ex.Message);
                }
            }

            IEnumerable<JObject> rows = table.Cast<JObject>().Where(e => condition == null || condition(e));
            IOrderedEnumerable<JObject> ordered = null;
            Comparer<object> comparer = Comparer<object>.Create(Values.SortCompare);
            foreach (string order in Split(parameters["order"], ','))
            {
                string[] parts = order.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                bool descending = parts.Length > 1 && parts[1].Equals("desc", StringComparison.OrdinalIgnoreCase);
                Func<JObject, object> key = e => Values.Field(e, parts[0]);
                if (ordered == null)
                    ordered = descending ? rows.OrderByDescending(key, comparer) : rows.OrderBy(key, comparer);
                else
                    ordered = descending ? ordered.ThenByDescending(key, comparer) : ordered.ThenBy(key, comparer);
            }
            List<JObject> matches = (ordered ?? rows).ToList();

            string start = parameters["start"];
            int begin = !string.IsNullOrEmpty(start) ? int.Parse(start) : int.Parse(parameters["offset"] ?? "0");
            int count = int.Parse(parameters["count"] ?? "0");
            List<JObject> page = matches.Skip(begin).Take(count > 0 ? count : int.MaxValue).ToList();
            bool hasMore = begin + page.Count < matches.Count;

            List<string> expand = Split(parameters["expand"], ',');
            JArray result = new JArray();
            foreach (JObject row in page)
            {
                result.Add(Project(entity, row, parameters["display"], expand, parameters["output"], baseUrl));
            }

            JObject reply = new JObject();
            reply["rows"] = result;
            reply["hasMore"] = hasMore;
            reply["next"] = hasMore ? (begin + page.Count).ToString() : string.Empty;
            return reply;
        }

        // Display is "field,field,...", optionally followed by "|child;field,field,..." segments for expanded children.
        private JObject Project(string entity, JObject row, string display, List<string> expand, string output, string baseUrl)
        {
            JObject full = row;
            if (entity == TicketEntity)
            {
                full = (JObject)row.DeepClone();
                string reference = Values.ToText(Values.Field(row, "Reference"));
                full["TempReference"] = reference.Contains('|') ? reference : string.Empty;
                if (expand.Contains("images"))
                    full["images"] = Images(row, baseUrl);
            }

            string[] segments = (display ?? string.Empty).Split('|');
            List<string> fields = string.IsNullOrWhiteSpace(display) ? full.Properties().Select(e => e.Name).ToList() : Split(segments[0], ',');
            Dictionary<string, List<string>> childFields = new Dictionary<string, List<string>>();
            foreach (string segment in segments.Skip(1))
            {
                string[] parts = segment.Split(';');
                childFields[parts[0].Trim()] = Split(parts.Length > 1 ? parts[1] : null, ',');
            }

            JObject result = new JObject();
            result["$id"] = full["$id"];
            foreach (string field in fields)
            {
                JToken value = full.GetValue(field, StringComparison.OrdinalIgnoreCase);
                if (value != null && !(value is JContainer) && result[field] == null)
                    result[field] = value;
            }

            foreach (string child in expand)
            {
                JToken value = full.GetValue(child, StringComparison.OrdinalIgnoreCase);
                if (!(value is JContainer))
                    continue;

                if (childFields.ContainsKey(child))
                    value = SelectFields(value, childFields[child]);
                result[child] = output == "Text" ? new JValue(value.ToString(Formatting.None)) : value;
            }

            if (output == "Concise")
            {
                foreach (JProperty property in result.Properties().Where(e => e.Value.Type == JTokenType.Null).ToList())
                    property.Remove();
            }
            return result;
        }

        private static JToken SelectFields(JToken value, List<string> fields)
        {
            if (value is JArray)
                return new JArray(value.Select(e => SelectFields(e, fields)));

            JObject selected = new JObject();
            foreach (string field in fields)
            {
                JToken fieldValue = ((JObject)value).GetValue(field, StringComparison.OrdinalIgnoreCase);
                if (fieldValue != null)
                    selected[field] = fieldValue;
            }
            return selected;
        }

        // The photos uploaded for a ticket are linked to "<site_number>-<ticket_number>".
        private JArray Images(JObject ticket, string baseUrl)
        {
            string linkId = string.Format("{0}-{1}", Values.ToText(Values.Field(ticket, "site_number")), Values.ToText(Values.Field(ticket, "ticket_number")));
            JArray images = new JArray();
            foreach (JObject file in Files.Where(e => (string)e["linkID"] == linkId))
            {
                JObject image = new JObject();
                image["DocName"] = file["DocName"];
                image["Comment"] = file["Comment"];
                image["DownloadLink"] = baseUrl + "files/" + Uri.EscapeDataString((string)file["storedAs"]);
                images.Add(image);
            }
            return images;
        }

        // Create (ids made from the entity's key fields) or update (each record names its "$id"). Either every
        // record is written or, when one breaks the entity's rules, none is and the row errors are thrown.
        public JArray Write(string entity, JArray records, bool create)
        {
            JArray table = Table(entity);
            JObject rule = _data["rules"][entity] as JObject;
            if (create && (rule == null || rule["key"] == null))
                throw new RequestException(405, string.Format("Entity \"{0}\" does not take new records", entity));

            List<string> ids = new List<string>();
            JArray rowErrors = new JArray();
            for (int i = 0; i < records.Count; ++i)
            {
                JObject record = (JObject)records[i];
                JArray errors = new JArray();
                string id;
                if (create)
                {
                    id = string.Join("|", rule["key"].Select(e => Values.ToText(Values.Field(record, (string)e))));
                    if (Find(entity, id) != null || ids.Contains(id))
                        errors.Add(Error("$id", string.Format("Record \"{0}\" already exists", id)));
                }
                else
                {
                    id = Values.ToText(Values.Field(record, "$id"));
                    if (Find(entity, id) == null)
                        errors.Add(Error("$id", string.Format("Record \"{0}\" not found", id)));
                }

                foreach (JToken required in (JArray)rule?["required"] ?? new JArray())
                {
                    string field = (string)required;
                    bool given = record.GetValue(field, StringComparison.OrdinalIgnoreCase) != null;
                    if ((create || given) && Values.IsEmpty(Values.Field(record, field)))
                        errors.Add(Error(field, "Value is required"));
                }

                if (errors.Count > 0)
                {
                    JObject row = new JObject();
                    row["row"] = i;
                    row["errors"] = errors;
                    rowErrors.Add(row);
                }
                ids.Add(id);
            }

            if (rowErrors.Count > 0)
                throw new RequestException(422, "Validation failed", rowErrors);

            for (int i = 0; i < records.Count; ++i)
            {
                JObject target = create ? new JObject(new JProperty("$id", ids[i])) : Find(entity, ids[i]);
                foreach (JProperty property in ((JObject)records[i]).Properties().Where(e => e.Name != "$id"))
                {
                    SetField(target, property.Name, property.Value.DeepClone());
                }

                string stamp = Stamp();
                if (create)
                {
                    target["create_timestamp"] = stamp;
                    table.Add(target);
                }
                SetField(target, "update_timestamp", stamp);
            }
            Save();
            return new JArray(ids);
        }

        private static JObject Error(string field, string error)
        {
            JObject result = new JObject();
            result["field"] = field;
            result["error"] = error;
            return result;
        }

        private static List<string> Split(string text, char separator)
        {
            if (string.IsNullOrEmpty(text))
                return new List<string>();
            return text.Split(separator).Select(e => e.Trim()).Where(e => e.Length > 0).Distinct().ToList();
        }
    }
}
