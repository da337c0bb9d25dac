// Stand-in for the Wastedge API client library, which can't be had here: written from its only caller
// (src/Service/WastedgeTicketService.cs), it talks plain JSON over HTTP to the server stand-in in stubs/WastedgeServer.
//
// Wire protocol (every request carries the credentials in the headers X-Api-Key ("<key>\<company>"), X-User, X-Password):
//   GET  schema                    -> {"entities":["system/branch", ...]}
//   GET  schema/<entity>           -> {"name":"<entity>"}
//   GET  data/<entity>?query=&display=&expand=&order=&offset=&count=&start=&output=
//                                  -> {"rows":[{...}], "hasMore":bool, "next":"<start token or empty>"}
//   POST data/<entity>  {"records":[...]}  -> {"ids":["$id", ...]}   (create)
//   PUT  data/<entity>  {"records":[...]}  -> {"ids":["$id", ...]}   (update, each record carries "$id")
//   <method> <action path>?<parameters> [body] -> the action's own JSON reply, returned as text
// Errors: 401 "Unauthorized" becomes a WebException whose message contains "Unauthorized"; any other error status
// carries {"message":"...", "rows":[{"row":n, "errors":[{"field":"...", "error":"..."}]}]} and becomes an ApiException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WastedgeApi
{
    public class ApiCredentials
    {
        public ApiCredentials(string url, string company, string userName, string password)
        {
            Url = url;
            Company = company;
            UserName = userName;
            Password = password;
        }

        internal string Url { get; }
        internal string Company { get; }
        internal string UserName { get; }
        internal string Password { get; }
    }

    public class Schema
    {
        internal Schema(List<string> entities)
        {
            Entities = entities;
        }

        public List<string> Entities { get; }
    }

    public class EntitySchema
    {
        internal EntitySchema(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class Api
    {
        private readonly ApiCredentials _credentials;

        public Api(ApiCredentials credentials)
        {
            _credentials = credentials;
        }

        public Schema GetSchema()
        {
            JObject reply = (JObject)ParseJson(Send("GET", "schema", null, null));
            List<string> entities = new List<string>();
            foreach (JToken entity in (JArray)reply["entities"])
            {
                entities.Add((string)entity);
            }
            return new Schema(entities);
        }

        public EntitySchema GetEntitySchema(string path)
        {
            JObject reply = (JObject)ParseJson(Send("GET", "schema/" + path.Trim('/'), null, null));
            return new EntitySchema((string)reply["name"]);
        }

        public ApiQuery CreateQuery(EntitySchema entity)
        {
            return new ApiQuery(this, entity);
        }

        public ApiCreate CreateCreate(EntitySchema entity, RecordSet records)
        {
            return new ApiCreate(this, entity, records);
        }

        public ApiUpdate CreateUpdate(EntitySchema entity, RecordSet records)
        {
            return new ApiUpdate(this, entity, records);
        }

        public string ExecuteRaw(string path, string parameters, string method)
        {
            return Send(method, path, parameters, null);
        }

        public string ExecuteRaw(string path, string parameters, string method, string body)
        {
            return Send(method, path, parameters, body);
        }

        internal static JToken ParseJson(string text)
        {
            using (JsonTextReader reader = new JsonTextReader(new StringReader(text)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Decimal;
                return JToken.ReadFrom(reader);
            }
        }

        internal StringCollection SendRecords(string method, EntitySchema entity, RecordSet records)
        {
            JObject request = new JObject();
            request["records"] = records.ToJson();
            JObject reply = (JObject)ParseJson(Send(method, "data/" + entity.Name, null, request.ToString(Formatting.None)));
            StringCollection ids = new StringCollection();
            foreach (JToken id in (JArray)reply["ids"])
            {
                ids.Add((string)id);
            }
            return ids;
        }

        internal string Send(string method, string path, string parameters, string body)
        {
            string url = _credentials.Url.TrimEnd('/') + "/" + path.TrimStart('/');
            if (!string.IsNullOrEmpty(parameters))
            {
                url += "?" + parameters;
            }

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Headers["X-Api-Key"] = _credentials.Company;
            request.Headers["X-User"] = _credentials.UserName;
            request.Headers["X-Password"] = _credentials.Password;
            if (body != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                request.ContentType = "application/json; charset=utf-8";
                request.ContentLength = bytes.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            else if (method != "GET")
            {
                request.ContentLength = 0;
            }

            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    return ReadText(response);
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                HttpWebResponse response = (HttpWebResponse)ex.Response;
                string text = ReadText(response);
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new WebException("The remote server returned an error: (401) Unauthorized.", ex,
                        WebExceptionStatus.ProtocolError, response);
                }
                throw ApiException.FromReply((int)response.StatusCode, text);
            }
        }

        private static string ReadText(HttpWebResponse response)
        {
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
