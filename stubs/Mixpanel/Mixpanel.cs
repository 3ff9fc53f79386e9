// Stand-in for the Mixpanel Unity SDK: prints what each call would send.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace mixpanel.detail
{
    /// <summary>
    /// A property value: a string, a list or an object, rendered as JSON text.
    /// </summary>
    public class Value
    {
        private string text;
        private List<Value> list;
        private Dictionary<string, Value> fields;

        public Value()
        {
        }

        public Value(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Only a string converts to a Value here, while the SDK's Value also takes numbers and
        /// booleans, so code passing those would not compile against this stub.
        /// </summary>
        public static implicit operator Value(string text)
        {
            return new Value(text);
        }

        public Value this[string key]
        {
            get
            {
                Value found;
                return fields != null && fields.TryGetValue(key, out found) ? found : null;
            }
            set
            {
                if (fields == null)
                {
                    fields = new Dictionary<string, Value>();
                }
                fields[key] = value;
            }
        }

        public void append(Value item)
        {
            if (list == null)
            {
                list = new List<Value>();
            }
            list.Add(item);
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        private void Write(StringBuilder sb)
        {
            if (text != null)
            {
                WriteString(sb, text);
            }
            else if (list != null)
            {
                sb.Append('[');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(',');
                    }
                    WriteItem(sb, list[i]);
                }
                sb.Append(']');
            }
            else
            {
                sb.Append('{');
                bool first = true;
                if (fields != null)
                {
                    foreach (KeyValuePair<string, Value> pair in fields)
                    {
                        if (!first)
                        {
                            sb.Append(',');
                        }
                        first = false;
                        WriteString(sb, pair.Key);
                        sb.Append(':');
                        WriteItem(sb, pair.Value);
                    }
                }
                sb.Append('}');
            }
        }

        private static void WriteItem(StringBuilder sb, Value item)
        {
            if (item == null)
            {
                sb.Append("null");
            }
            else
            {
                item.Write(sb);
            }
        }

        private static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                if (c == '"' || c == '\\')
                {
                    sb.Append('\\').Append(c);
                }
                else if (c < ' ')
                {
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                }
                else
                {
                    sb.Append(c);
                }
            }
            sb.Append('"');
        }
    }
}

namespace mixpanel
{
    public class Value : detail.Value
    {
    }

    public static class Mixpanel
    {
        public static readonly People people = new People();

        public static void Identify(string uniqueId)
        {
            Send("Identify " + Quote(uniqueId));
        }

        public static void Track(string eventName)
        {
            Send("Track " + Quote(eventName));
        }

        public static void Track(string eventName, Value properties)
        {
            Send("Track " + Quote(eventName) + " " + properties);
        }

        public class People
        {
            private string name;

            public string Name
            {
                get { return name; }
                set
                {
                    name = value;
                    Send("people.Name = " + Quote(value));
                }
            }

            public void Set(Value properties)
            {
                Send("people.Set " + properties);
            }

            public void SetOnce(Value properties)
            {
                Send("people.SetOnce " + properties);
            }

            public void Union(string property, Value values)
            {
                Send("people.Union " + Quote(property) + " " + values);
            }

            public void Increment(string property, double by)
            {
                Send("people.Increment " + Quote(property) + " " + Number(by));
            }

            public void TrackCharge(double amount)
            {
                Send("people.TrackCharge " + Number(amount));
            }

            public void TrackCharge(double amount, Value properties)
            {
                Send("people.TrackCharge " + Number(amount) + " " + properties);
            }
        }

        private static void Send(string line)
        {
            Console.WriteLine("Mixpanel: " + line);
        }

        private static string Quote(string s)
        {
            return s == null ? "null" : new detail.Value(s).ToString();
        }

        private static string Number(double n)
        {
            return n.ToString(CultureInfo.InvariantCulture);
        }
    }
}
