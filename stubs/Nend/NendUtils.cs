// Stand-in for the nend ad SDK's NendUnityPlugin.Common.NendUtils: finds the banner component on the object of that name.
using UnityEngine;
using NendUnityPlugin.AD;

namespace NendUnityPlugin.Common {
	public class NendUtils {
		public static NendAdBanner GetBannerComponent (string name) {
			GameObject obj = GameObject.Find(name);
			if (obj == null) {
				return null;
			}
			return obj.GetComponent<NendAdBanner>();
		}
	}
}
