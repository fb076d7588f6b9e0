// Stand-in for the Unity Ads video SDK (UnityAds): ready once initialised; Show reports the video as watched.
using System;
using UnityEngine;

public class UnityAds {
	// Test hooks.
	public static string GameId;
	public static int ShowCount;

	public static void Init (string gameId) {
		GameId = gameId;
		Debug.Log("[unityads] init id=" + gameId);
	}

	public static bool IsReady () {
		return GameId != null;
	}

	public static void Show (Action<bool> callback) {
		ShowCount++;
		Debug.Log("[unityads] show video: watched");
		callback(true);
	}

	public static void ResetForTest () {
		GameId = null;
		ShowCount = 0;
	}
}
