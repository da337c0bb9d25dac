// Stand-in for the Wastedge API client library, which can't be had here: the query side (ApiQuery, ResultSet),
// sent as "GET data/<entity>?..." to the server stand-in (see Api.cs for the wire protocol).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WastedgeApi
{
    public enum OutputFormat
    {
        Standard,   // expanded children travel as nested JSON (the indexer gives their JSON text)
        Concise,    // fields without a value are left out of the rows
        Text        // expanded children travel as JSON text
    }

    public enum QueryOrderDirection
    {
        Ascending,
        Descending
    }

    public class QueryOrder
    {
        public QueryOrder(string field)
            : this(field, QueryOrderDirection.Ascending)
        {
        }

        public QueryOrder(string field, QueryOrderDirection direction)
        {
            Field = field;
            Direction = direction;
        }

        internal string Field { get; }
        internal QueryOrderDirection Direction { get; }
    }

    public class ApiQuery
    {
        private readonly Api _api;

        internal ApiQuery(Api api, EntitySchema entity)
        {
            _api = api;
            Entity = entity;
            Output = OutputFormat.Standard;
            Expand = new StringCollection();
            Order = new List<QueryOrder>();
        }

        public EntitySchema Entity { get; }
        public string Query { get; set; }
        public string Display { get; set; }
        public int Offset { get; set; }
        public int Count { get; set; }
        public string Start { get; set; }
        public OutputFormat Output { get; set; }
        public StringCollection Expand { get; }
        public List<QueryOrder> Order { get; }

        public ResultSet ExecuteReader()
        {
            List<string> parameters = new List<string>();
            AddParameter(parameters, "query", Query);
            AddParameter(parameters, "display", Display);
            AddParameter(parameters, "expand", string.Join(",", Expand));
            AddParameter(parameters, "order", string.Join(",", Order.Select(
                e => e.Field + (e.Direction == QueryOrderDirection.Descending ? " desc" : " asc"))));
            AddParameter(parameters, "offset", Offset > 0 ? Offset.ToString() : null);
            AddParameter(parameters, "count", Count > 0 ? Count.ToString() : null);
            AddParameter(parameters, "start", Start);
            AddParameter(parameters, "output", Output.ToString());

            JObject reply = (JObject)Api.ParseJson(_api.Send("GET", "data/" + Entity.Name, string.Join("&", parameters), null));
            return new ResultSet(reply["rows"].Cast<JObject>().ToList(), (bool)reply["hasMore"], (string)reply["next"]);
        }

        private static void AddParameter(List<string> parameters, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                parameters.Add(name + "=" + Uri.EscapeDataString(value));
            }
        }
    }

    public class ResultSet
    {
        private readonly List<JObject> _rows;
        private int _index = -1;

        internal ResultSet(List<JObject> rows, bool hasMore, string nextResult)
        {
            _rows = rows;
            HasMore = hasMore;
            NextResult = nextResult;
        }

        public bool HasMore { get; }
        public string NextResult { get; }

        public bool Next()
        {
            if (_index < _rows.Count)
            {
                ++_index;
            }
            return _index < _rows.Count;
        }

        // A field the row doesn't carry reads as null; JSON values come back as string, long, decimal or bool,
        // nested objects and arrays as their JSON text.
        public object this[string field]
        {
            get
            {
                JToken token = _rows[_index].GetValue(field, StringComparison.OrdinalIgnoreCase);
                if (token == null)
                {
                    return null;
                }

                switch (token.Type)
                {
                    case JTokenType.Null:
                    case JTokenType.Undefined:
                        return null;
                    case JTokenType.Object:
                    case JTokenType.Array:
                        return token.ToString(Formatting.None);
                    default:
                        return ((JValue)token).Value;
                }
            }
        }
    }
}
