// Stand-in for the GoogleAnalyticsForApps tracking library: each hit is printed and kept; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsForApps {
	// Test hook: every hit so far, as printed.
	public static List<string> Hits = new List<string>();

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
		Hits.Add(hit);
		Debug.Log("[analytics] " + hit);
	}
}
