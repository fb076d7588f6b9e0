// Stand-in for the AdGeneration banner SDK (ADGUnitySDKBanner): keeps the settings AdGenerationBanner sets and
// prints each call; no ad is shown.
using UnityEngine;

public class ADGUnitySDKBanner {
	public static string AndroidLocationID;
	public static string AdType;
	public static int Width;
	public static int Height;
	public static float Scale;
	public static bool IsIOSEasyPosition;
	public static string Horizontal;
	public static string Vertical;

	// Test hook: true between showADG and hideADG.
	public static bool IsShown;

	public static void initADG () {
		Debug.Log("[adg] init id=" + AndroidLocationID + " type=" + AdType + " size=" + Width + "x" + Height
			+ " scale=" + Scale + " position=" + Horizontal + "/" + Vertical);
	}

	public static void showADG () {
		IsShown = true;
		Debug.Log("[adg] show");
	}

	public static void hideADG () {
		IsShown = false;
		Debug.Log("[adg] hide");
	}

	public static void pauseADG () {
		Debug.Log("[adg] pause");
	}

	public static void resumeADG () {
		Debug.Log("[adg] resume");
	}
}
