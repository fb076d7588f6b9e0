using System.Collections.Generic;
using System.Text;

namespace Nex8Tracking.Internal.Serialize {
  /// <summary>
  /// Builds a flat JSON object by hand; keys and string values are written without escaping.
  /// </summary>
  public class JsonObject : IJsonSerializer {
    Dictionary<string, object> keyValuePairs;

    public JsonObject () {
      keyValuePairs = new Dictionary<string, object>();
    }

    /// <summary>
    /// A repeated key overwrites the earlier value, so each key appears once in the output.
    /// </summary>
    internal void Put (string key, object value) {
      keyValuePairs[key] = value;
    }

    public string ToJsonString () {
      // An object with no keys serializes to an empty string rather than "{}".
      if (keyValuePairs.Count == 0) {
        return string.Empty;
      }

      StringBuilder sb = new StringBuilder();
      sb.Append("{");

      foreach (KeyValuePair<string, object> pair in keyValuePairs) {
        sb.Append("\"" + pair.Key + "\"");
        sb.Append(": ");
        object value = pair.Value;

        if (IsNumericValue(value)) {
          sb.Append(value);
        } else if (value is string) {
          sb.Append("\"" + value + "\"");
        } else if (value is IJsonSerializer) {
          sb.Append(((IJsonSerializer)value).ToJsonString());
        }

        sb.Append(",");
      }

      // Drops the trailing comma left by the last pair.
      sb.Remove(sb.Length - 1, 1);
      sb.Append("}");

      return sb.ToString();
    }

    static bool IsNumericValue(object value) {
      return (value is int || value is float || value is double);
    }
  }
}
