// Stand-in for the LINE/Twitter share sheet plug-in (Share): prints the text, the image path and whether that file
// exists, keeps it for tests, and reports the share done to the callback when there is one.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Share {
	public class Shared {
		public string channel;
		public string text;
		public string imagePath;
		public bool imageExists;
	}

	// Test hook: every share so far, the last one at the end.
	public static List<Shared> History = new List<Shared>();

	public static Shared Last {
		get {
			return History.Count > 0 ? History[History.Count - 1] : null;
		}
	}

	public static void Line (string text) {
		Add("line", text, null);
	}

	public static void LineImage (string text, string imagePath) {
		Add("line", text, imagePath);
	}

	public static void Twitter (string text, Action<bool> callback) {
		Add("twitter", text, null);
		if (callback != null) {
			callback(true);
		}
	}

	public static void TwitterWithImage (string text, string imagePath, Action<bool> callback = null) {
		Add("twitter", text, imagePath);
		if (callback != null) {
			callback(true);
		}
	}

	static void Add (string channel, string text, string imagePath) {
		Shared s = new Shared();
		s.channel = channel;
		s.text = text;
		s.imagePath = imagePath;
		s.imageExists = imagePath != null && File.Exists(imagePath);
		History.Add(s);
		string image = imagePath == null ? "" : " image=" + imagePath + (s.imageExists ? " (exists)" : " (missing)");
		Debug.Log("[share] " + channel + ": " + text.Replace("\n", "\\n") + image);
	}
}
