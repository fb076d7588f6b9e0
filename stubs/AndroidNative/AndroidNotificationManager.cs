// Stand-in for Android Native's AndroidNotificationManager (local notifications): scheduling keeps and prints the
// notification; cancelling forgets them all. Nothing reaches an OS.
using System.Collections.Generic;
using UnityEngine;

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager> {
	public class ScheduledNotification {
		public int id;
		public string title;
		public string message;
		public int seconds;
	}

	// Test hook: the notifications scheduled and not cancelled.
	public List<ScheduledNotification> scheduled = new List<ScheduledNotification>();
	int lastId;

	public int ScheduleLocalNotification (string title, string message, int seconds) {
		lastId++;
		ScheduledNotification n = new ScheduledNotification();
		n.id = lastId;
		n.title = title;
		n.message = message;
		n.seconds = seconds;
		scheduled.Add(n);
		Debug.Log("[notification] #" + n.id + " in " + seconds + " s: " + title + " / " + message);
		return n.id;
	}

	public void CancelAllLocalNotifications () {
		scheduled.Clear();
		Debug.Log("[notification] cancel all");
	}
}
