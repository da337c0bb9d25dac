// Stand-in for the Wastedge server, which can't be had here: the filter strings of ApiQuery.Query.
//   expr := and (OR and)*            and  := atom (AND atom)*
//   atom := '(' expr ')' | operand op operand | operand IN '(' operand, ... ')' | operand LIKE operand
//   op   := = != <> > >= < <=        operand := field | 'text' ('' and \x inside) | number | true | false | null
// Values compare as numbers when both read as numbers, as date/times when both start yyyy-MM-dd, as booleans when
// one is a boolean, else as text ignoring case; null and '' are "empty", equal to each other and to 0.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WastedgeServer
{
    static class Values
    {
        private static readonly Regex DatePattern = new Regex(@"^\d{4}-\d{2}-\d{2}");

        public static object FromToken(JToken token)
        {
            if (token == null)
                return null;

            switch (token.Type)
            {
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                case JTokenType.Integer:
                case JTokenType.Float:
                    return Convert.ToDecimal(((JValue)token).Value, CultureInfo.InvariantCulture);
                case JTokenType.Boolean:
                    return (bool)token;
                case JTokenType.String:
                    return (string)token;
                default:
                    return token.ToString(Formatting.None);
            }
        }

        public static object Field(JObject row, string name)
        {
            return FromToken(row.GetValue(name, StringComparison.OrdinalIgnoreCase));
        }

        public static string ToText(object value)
        {
            if (value == null)
                return string.Empty;
            if (value is bool)
                return (bool)value ? "true" : "false";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static bool IsEmpty(object value)
        {
            return value == null || (value is string && ((string)value).Length == 0);
        }

        public static bool AreEqual(object a, object b)
        {
            bool emptyA = IsEmpty(a);
            bool emptyB = IsEmpty(b);
            if (emptyA || emptyB)
                return (emptyA && emptyB) || (emptyA ? IsZero(b) : IsZero(a));

            if (a is bool || b is bool)
                return string.Equals(ToText(a), ToText(b), StringComparison.OrdinalIgnoreCase);

            return Compare(a, b) == 0;
        }

        // null when either side is empty: such values are neither greater nor less than anything.
        public static int? Compare(object a, object b)
        {
            if (IsEmpty(a) || IsEmpty(b))
                return null;

            decimal numberA, numberB;
            if (TryNumber(a, out numberA) && TryNumber(b, out numberB))
                return numberA.CompareTo(numberB);

            DateTimeOffset timeA, timeB;
            if (TryTime(a, out timeA) && TryTime(b, out timeB))
                return timeA.CompareTo(timeB);

            return string.Compare(ToText(a), ToText(b), StringComparison.OrdinalIgnoreCase);
        }

        // For ordering: empty values first.
        public static int SortCompare(object a, object b)
        {
            int? result = Compare(a, b);
            if (result.HasValue)
                return result.Value;
            return (IsEmpty(a) ? 0 : 1) - (IsEmpty(b) ? 0 : 1);
        }

        private static bool IsZero(object value)
        {
            decimal number;
            return TryNumber(value, out number) && number == 0;
        }

        private static bool TryNumber(object value, out decimal number)
        {
            if (value is decimal)
            {
                number = (decimal)value;
                return true;
            }
            number = 0;
            return value is string && decimal.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }

        private static bool TryTime(object value, out DateTimeOffset time)
        {
            time = DateTimeOffset.MinValue;
            string text = value as string;
            return text != null && DatePattern.IsMatch(text) &&
                DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out time);
        }
    }

    class FilterParser
    {
        private enum Kind { Word, Text, Number, Op, Open, Close, Comma, End }

        private class Token
        {
            public Kind Kind;
            public string Text;
        }

        private readonly List<Token> _tokens = new List<Token>();
        private int _pos;

        private FilterParser(string text)
        {
            Tokenize(text);
        }

        // Throws FormatException on a string outside the grammar.
        public static Func<JObject, bool> Parse(string text)
        {
            FilterParser parser = new FilterParser(text);
            Func<JObject, bool> condition = parser.ParseOr();
            if (parser.Current.Kind != Kind.End)
                throw new FormatException(string.Format("Unexpected \"{0}\" in query", parser.Current.Text));
            return condition;
        }

        private Token Current
        {
            get { return _tokens[_pos]; }
        }

        private bool IsWord(string word)
        {
            return Current.Kind == Kind.Word && string.Equals(Current.Text, word, StringComparison.OrdinalIgnoreCase);
        }

        private void Expect(Kind kind)
        {
            if (Current.Kind != kind)
                throw new FormatException(string.Format("Expected {0} but found \"{1}\" in query", kind, Current.Text));
            ++_pos;
        }

        private Func<JObject, bool> ParseOr()
        {
            Func<JObject, bool> left = ParseAnd();
            while (IsWord("OR"))
            {
                ++_pos;
                Func<JObject, bool> first = left, second = ParseAnd();
                left = row => first(row) || second(row);
            }
            return left;
        }

        private Func<JObject, bool> ParseAnd()
        {
            Func<JObject, bool> left = ParseAtom();
            while (IsWord("AND"))
            {
                ++_pos;
                Func<JObject, bool> first = left, second = ParseAtom();
                left = row => first(row) && second(row);
            }
            return left;
        }

        private Func<JObject, bool> ParseAtom()
        {
            if (Current.Kind == Kind.Open)
            {
                ++_pos;
                Func<JObject, bool> inner = ParseOr();
                Expect(Kind.Close);
                return inner;
            }

            Func<JObject, object> left = ParseOperand();
            if (IsWord("IN"))
            {
                ++_pos;
                Expect(Kind.Open);
                List<Func<JObject, object>> list = new List<Func<JObject, object>> { ParseOperand() };
                while (Current.Kind == Kind.Comma)
                {
                    ++_pos;
                    list.Add(ParseOperand());
                }
                Expect(Kind.Close);
                return row => list.Exists(e => Values.AreEqual(left(row), e(row)));
            }

            if (IsWord("LIKE"))
            {
                ++_pos;
                Func<JObject, object> pattern = ParseOperand();
                return row => Like(Values.ToText(left(row)), Values.ToText(pattern(row)));
            }

            string op = Current.Text;
            Expect(Kind.Op);
            Func<JObject, object> right = ParseOperand();
            return row => Compare(left(row), op, right(row));
        }

        private Func<JObject, object> ParseOperand()
        {
            Token token = Current;
            ++_pos;
            switch (token.Kind)
            {
                case Kind.Text:
                    return row => token.Text;
                case Kind.Number:
                    decimal number = decimal.Parse(token.Text, NumberStyles.Float, CultureInfo.InvariantCulture);
                    return row => number;
                case Kind.Word:
                    switch (token.Text.ToLowerInvariant())
                    {
                        case "true": return row => true;
                        case "false": return row => false;
                        case "null": return row => null;
                        default: return row => Values.Field(row, token.Text);
                    }
                default:
                    throw new FormatException(string.Format("Expected a value but found \"{0}\" in query", token.Text));
            }
        }

        private static bool Compare(object a, string op, object b)
        {
            if (op == "=")
                return Values.AreEqual(a, b);
            if (op == "!=" || op == "<>")
                return !Values.AreEqual(a, b);

            int? result = Values.Compare(a, b);
            if (!result.HasValue)
                return false;

            switch (op)
            {
                case ">": return result.Value > 0;
                case ">=": return result.Value >= 0;
                case "<": return result.Value < 0;
                default: return result.Value <= 0;
            }
        }

        // % is any run of characters, _ any one character.
        private static bool Like(string value, string pattern)
        {
            StringBuilder regex = new StringBuilder("^");
            foreach (char c in pattern)
            {
                regex.Append(c == '%' ? ".*" : c == '_' ? "." : Regex.Escape(c.ToString()));
            }
            regex.Append("$");
            return Regex.IsMatch(value, regex.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        private void Tokenize(string text)
        {
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c))
                {
                    ++i;
                }
                else if (c == '(' || c == ')' || c == ',')
                {
                    Add(c == '(' ? Kind.Open : c == ')' ? Kind.Close : Kind.Comma, c.ToString());
                    ++i;
                }
                else if (c == '\'')
                {
                    StringBuilder sb = new StringBuilder();
                    ++i;
                    while (true)
                    {
                        if (i >= text.Length)
                            throw new FormatException("Unterminated string in query");
                        if (text[i] == '\'' && i + 1 < text.Length && text[i + 1] == '\'')
                        {
                            sb.Append('\'');
                            i += 2;
                        }
                        else if (text[i] == '\'')
                        {
                            ++i;
                            break;
                        }
                        else if (text[i] == '\\' && i + 1 < text.Length)
                        {
                            sb.Append(text[i + 1]);
                            i += 2;
                        }
                        else
                        {
                            sb.Append(text[i++]);
                        }
                    }
                    Add(Kind.Text, sb.ToString());
                }
                else if ("=!<>".IndexOf(c) >= 0)
                {
                    int length = i + 1 < text.Length && (text[i + 1] == '=' || (c == '<' && text[i + 1] == '>')) ? 2 : 1;
                    Add(Kind.Op, text.Substring(i, length));
                    i += length;
                }
                else if (char.IsDigit(c) || (c == '-' && i + 1 < text.Length && char.IsDigit(text[i + 1])))
                {
                    int start = i++;
                    while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.'))
                        ++i;
                    Add(Kind.Number, text.Substring(start, i - start));
                }
                else if (char.IsLetter(c) || c == '_' || c == '$')
                {
                    int start = i++;
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '$' || text[i] == '.'))
                        ++i;
                    Add(Kind.Word, text.Substring(start, i - start));
                }
                else
                {
                    throw new FormatException(string.Format("Unexpected character '{0}' in query", c));
                }
            }
            Add(Kind.End, "end of query");
        }

        private void Add(Kind kind, string text)
        {
            _tokens.Add(new Token { Kind = kind, Text = text });
        }
    }
}
