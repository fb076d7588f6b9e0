// Stand-in for the GoogleAnalyticsForApps tracking library: each hit is printed; nothing is sent.
using UnityEngine;

public class GoogleAnalyticsForApps {
	public GoogleAnalyticsForApps (string profileId, string appName, string appVersion, MonoBehaviour behaviour) {
		Debug.Log("[analytics] " + profileId + " " + appName + " " + appVersion);
	}

	public void TrackSession (bool start) {
		Hit(start ? "session start" : "session end");
	}

	public void TrackAppview (string title) {
		Hit("appview " + title);
	}

	public void TrackEvent (string category, string label, string action, int value) {
		Hit("event " + category + " / " + label + " / " + action + " / " + value);
	}

	void Hit (string hit) {
		Debug.Log("[analytics] " + hit);
	}
}
