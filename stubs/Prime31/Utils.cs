// Stand-in for Prime31.Utils: logObject prints an object, a list item by item.
using System.Collections;
using UnityEngine;

namespace Prime31 {
	public class Utils {
		public static void logObject (object obj) {
			IEnumerable list = obj as IEnumerable;
			if (list == null || obj is string) {
				Debug.Log(obj);
				return;
			}
			int count = 0;
			foreach (object item in list) {
				Debug.Log(item);
				count++;
			}
			if (count == 0) {
				Debug.Log("(empty)");
			}
		}
	}
}
