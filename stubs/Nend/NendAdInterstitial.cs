// Stand-in for the nend ad SDK's interstitial (NendUnityPlugin.AD.NendAdInterstitial): no ads on this machine;
// each request prints one line and is counted so tests can check it.
using UnityEngine;

namespace NendUnityPlugin.AD {
	public class NendAdInterstitial {
		static NendAdInterstitial instance;

		public static NendAdInterstitial Instance {
			get {
				if (instance == null) {
					instance = new NendAdInterstitial();
				}
				return instance;
			}
		}

		// Test hooks: what was asked so far.
		public static string LastApiKey;
		public static int ShowCount;

		public void Load (string apiKey, string spotId) {
			LastApiKey = apiKey;
			Debug.Log("[nend] interstitial load apiKey=" + apiKey + " spotId=" + spotId);
		}

		public void Show () {
			ShowCount++;
			Debug.Log("[nend] interstitial show (#" + ShowCount + ")");
		}

		public void Dismiss () {
			Debug.Log("[nend] interstitial dismiss");
		}

		public static void ResetForTest () {
			LastApiKey = null;
			ShowCount = 0;
		}
	}
}
