/*
 * Wraps a list of JsonObject values as a read-only collection and writes them as a JSON array,
 * with each element written by its own ToJsonString.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Text;

namespace Nex8Tracking.Internal.Serialize {
  class JsonObjectArray : ReadOnlyCollection<JsonObject>, IJsonSerializer {
    internal JsonObjectArray (List<JsonObject> list) : base(list) {
    }

    public string ToJsonString () {
      // An empty list yields an empty string, not [].
      if (Count == 0) {
        return string.Empty;
      }

      StringBuilder sb = new StringBuilder();
      sb.Append("[");

      foreach (JsonObject obj in this) {
        sb.Append(obj.ToJsonString());
        sb.Append(",");
      }

      sb.Remove(sb.Length - 1, 1);
      sb.Append("]");

      return sb.ToString();
    }
  }
}
