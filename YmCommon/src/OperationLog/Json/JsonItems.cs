using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Obtato.OperationLog.Json
{
    /// <summary>
    /// One part of an operation-log record that can write itself as JSON.
    /// </summary>
    public interface IJsonItem
    {
        string CreateJson();
    }

    /// <summary>
    /// A named entry. Holding one value or array, it writes that value; holding named entries
    /// (or none), it writes them as an object.
    /// </summary>
    public class KeyValue : IJsonItem
    {
        public string Key { get; set; }

        public IList<IJsonItem> Collection { get; set; }

        public string CreateJson()
        {
            if (Collection.Count == 1 && !(Collection[0] is KeyValue))
            {
                return Collection[0].CreateJson();
            }

            return "{" + string.Join(",", Collection.Cast<KeyValue>().Select(kv => ValueObject.Quote(kv.Key) + ":" + kv.CreateJson())) + "}";
        }
    }

    /// <summary>
    /// A single value: null, a string, a number or a boolean.
    /// </summary>
    public class ValueObject : IJsonItem
    {
        public object Value { get; set; }

        public string CreateJson()
        {
            if (Value == null)
            {
                return "null";
            }
            if (Value is bool)
            {
                return (bool)Value ? "true" : "false";
            }
            if (Value is double)
            {
                return ((double)Value).ToString("R", CultureInfo.InvariantCulture);
            }
            return Quote(Convert.ToString(Value, CultureInfo.InvariantCulture));
        }

        internal static string Quote(string text)
        {
            StringBuilder builder = new StringBuilder("\"");
            foreach (char c in text)
            {
                switch (c)
                {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    default:
                        if (c < 0x20)
                        {
                            builder.AppendFormat("\\u{0:x4}", (int)c);
                        }
                        else
                        {
                            builder.Append(c);
                        }
                        break;
                }
            }
            return builder.Append('"').ToString();
        }
    }

    /// <summary>
    /// An array of values.
    /// </summary>
    public class ArrayValue : IJsonItem
    {
        public IList<IJsonItem> Collection { get; set; }

        public string CreateJson()
        {
            return "[" + string.Join(",", Collection.Select(i => i.CreateJson())) + "]";
        }
    }
}
