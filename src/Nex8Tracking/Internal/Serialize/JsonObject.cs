/*
 * Serializes key/value pairs into JSON text. A value that implements IJsonSerializer is inlined
 * through its own ToJsonString, which is how an item array ends up inside a purchase object.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Nex8Tracking.Internal.Serialize {
  /// <summary>
  /// Builds a flat JSON object by hand; keys are written without escaping, string values are
  /// escaped, numbers use the invariant culture and a null value is written as null.
  /// </summary>
  public class JsonObject : IJsonSerializer {
    Dictionary<string, object> keyValuePairs;

    public JsonObject () {
      keyValuePairs = new Dictionary<string, object>();
    }

    internal void Put (string key, object value) {
      // Indexer assignment, so putting an existing key replaces its value instead of throwing.
      keyValuePairs[key] = value;
    }

    public string ToJsonString () {
      // An object with no pairs yields an empty string, not {}.
      if (keyValuePairs.Count == 0) {
        return string.Empty;
      }

      StringBuilder sb = new StringBuilder();
      sb.Append("{");

      foreach (KeyValuePair<string, object> pair in keyValuePairs) {
        sb.Append("\"" + pair.Key + "\"");
        sb.Append(": ");
        object value = pair.Value;

        // Only int, float and double count as numbers; long, decimal and other types do not.
        if (IsNumericValue(value)) {
          sb.Append(System.Convert.ToString(value, CultureInfo.InvariantCulture));
        } else if (value is string) {
          sb.Append("\"" + EscapeString((string)value) + "\"");
        } else if (value is IJsonSerializer) {
          sb.Append(((IJsonSerializer)value).ToJsonString());
        } else if (value == null) {
          sb.Append("null");
        }

        sb.Append(",");
      }

      // Drops the comma after the last pair; the count check above guarantees there is one.
      sb.Remove(sb.Length - 1, 1);
      sb.Append("}");

      return sb.ToString();
    }

    static bool IsNumericValue(object value) {
      return (value is int || value is float || value is double);
    }

    static string EscapeString(string value) {
      StringBuilder sb = new StringBuilder();
      foreach (char c in value) {
        if (c == '"' || c == '\\') {
          sb.Append('\\').Append(c);
        } else if (c < ' ') {
          sb.Append("\\u").Append(((int)c).ToString("x4"));
        } else {
          sb.Append(c);
        }
      }
      return sb.ToString();
    }
  }
}
