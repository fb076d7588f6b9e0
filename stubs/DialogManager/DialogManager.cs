// Stand-in for the native OS dialog plug-in (DialogManager): a dialog is kept open with its labels and callback and
// printed when it opens; Answer(yes) closes it and calls back (the player's yes/no and tests use it). Dialogs opened
// while one is open wait in line behind it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class DialogManager {
	public class NativeDialog {
		public bool isSelect;
		public string title;
		public string message;
		public string decideLabel;
		public string cancelLabel;
		public string closeLabel;
		public Action<bool> callback;

		public override string ToString () {
			string text = title + (message == null ? "" : " / " + message);
			if (isSelect) {
				return "select: " + text + " [yes: " + decideLabel + "] [no: " + cancelLabel + "]";
			}
			return "submit: " + text + " [" + closeLabel + "]";
		}
	}

	static DialogManager instance;

	public static DialogManager Instance {
		get {
			if (instance == null) {
				instance = new DialogManager();
			}
			return instance;
		}
	}

	string decideLabel;
	string cancelLabel;
	string closeLabel;
	Queue<NativeDialog> open = new Queue<NativeDialog>();

	// Test hook: the dialog now shown, or null.
	public NativeDialog Current {
		get {
			return open.Count > 0 ? open.Peek() : null;
		}
	}

	public void SetLabel (string decide, string cancel, string close) {
		decideLabel = decide;
		cancelLabel = cancel;
		closeLabel = close;
	}

	public void ShowSubmitDialog (string message, Action<bool> callback) {
		Show(false, message, null, callback);
	}

	public void ShowSubmitDialog (string title, string message, Action<bool> callback) {
		Show(false, title, message, callback);
	}

	public void ShowSelectDialog (string message, Action<bool> callback) {
		Show(true, message, null, callback);
	}

	public void ShowSelectDialog (string title, string message, Action<bool> callback) {
		Show(true, title, message, callback);
	}

	/// Closes the dialog now shown and calls its callback with the answer; false when none is open.
	public bool Answer (bool yes) {
		if (open.Count == 0) {
			return false;
		}
		NativeDialog dialog = open.Dequeue();
		bool waiting = open.Count > 0;
		Debug.Log("[dialog] answered " + (yes ? "yes" : "no") + ": " + dialog.title);
		if (dialog.callback != null) {
			dialog.callback(yes);
		}
		if (waiting) {
			Debug.Log("[dialog] " + open.Peek());
		}
		return true;
	}

	public static void ResetForTest () {
		instance = null;
	}

	void Show (bool isSelect, string title, string message, Action<bool> callback) {
		NativeDialog dialog = new NativeDialog();
		dialog.isSelect = isSelect;
		dialog.title = title;
		dialog.message = message;
		dialog.decideLabel = decideLabel;
		dialog.cancelLabel = cancelLabel;
		dialog.closeLabel = closeLabel;
		dialog.callback = callback;
		open.Enqueue(dialog);
		Debug.Log("[dialog] " + (open.Count > 1 ? "(waiting) " : "") + dialog);
	}
}
