// Stand-in for the Wastedge API client library, which can't be had here: records sent by create and update,
// the collection of ids they return, and the exception that carries the server's row errors (see Api.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace WastedgeApi
{
    public class StringCollection : IEnumerable<string>
    {
        private readonly List<string> _items = new List<string>();

        public void Add(string item)
        {
            _items.Add(item);
        }

        public IEnumerator<string> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class Record
    {
        private readonly JObject _fields = new JObject();

        public void Add(string field, object value)
        {
            _fields[field] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        }

        internal JObject ToJson()
        {
            return _fields;
        }
    }

    public class RecordSet
    {
        private readonly List<Record> _records = new List<Record>();

        public int Count
        {
            get { return _records.Count; }
        }

        public void Add(Record record)
        {
            _records.Add(record);
        }

        internal JArray ToJson()
        {
            JArray array = new JArray();
            foreach (Record record in _records)
            {
                array.Add(record.ToJson());
            }
            return array;
        }
    }

    public class ApiCreate
    {
        private readonly Api _api;
        private readonly EntitySchema _entity;
        private readonly RecordSet _records;

        internal ApiCreate(Api api, EntitySchema entity, RecordSet records)
        {
            _api = api;
            _entity = entity;
            _records = records;
        }

        // Returns the "$id" the server gave each record, in the order of the records.
        public StringCollection Execute()
        {
            return _api.SendRecords("POST", _entity, _records);
        }
    }

    public class ApiUpdate
    {
        private readonly Api _api;
        private readonly EntitySchema _entity;
        private readonly RecordSet _records;

        internal ApiUpdate(Api api, EntitySchema entity, RecordSet records)
        {
            _api = api;
            _entity = entity;
            _records = records;
        }

        public void Execute()
        {
            _api.SendRecords("PUT", _entity, _records);
        }
    }

    public class ApiError
    {
        internal ApiError(string field, string error)
        {
            Field = field;
            Error = error;
        }

        public string Field { get; }
        public string Error { get; }
    }

    public class ApiRowErrors
    {
        internal ApiRowErrors(List<ApiError> errors)
        {
            Errors = errors;
        }

        public List<ApiError> Errors { get; }
    }

    public class ApiException : Exception
    {
        internal ApiException(string message, List<ApiRowErrors> errors)
            : base(message)
        {
            Errors = errors;
        }

        public List<ApiRowErrors> Errors { get; }

        // The reply of a failed request: {"message":"...", "rows":[{"row":n, "errors":[{"field":"...", "error":"..."}]}]};
        // a reply that is not JSON becomes the message as it is.
        internal static ApiException FromReply(int status, string text)
        {
            List<ApiRowErrors> rows = new List<ApiRowErrors>();
            JObject reply;
            try
            {
                reply = Api.ParseJson(text) as JObject;
            }
            catch (Newtonsoft.Json.JsonException)
            {
                reply = null;
            }

            if (reply == null)
            {
                return new ApiException(string.Format("Server error {0}: {1}", status, text), rows);
            }

            if (reply["rows"] is JArray rowArray)
            {
                foreach (JToken row in rowArray)
                {
                    List<ApiError> errors = new List<ApiError>();
                    foreach (JToken error in (JArray)row["errors"])
                    {
                        errors.Add(new ApiError((string)error["field"], (string)error["error"]));
                    }
                    rows.Add(new ApiRowErrors(errors));
                }
            }
            return new ApiException((string)reply["message"], rows);
        }
    }
}
