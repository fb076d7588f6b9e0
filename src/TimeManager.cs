using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// Remembers dates in PlayerPrefs, so time keeps counting while the game is closed. The date is
/// stored as readable local time to the millisecond, so intervals under a second (fever pops) hold.
/// </summary>
public class TimeManager {

	private static string dateFormat = "yyyy/MM/dd HH:mm:ss.fff";

	/// <summary>
	/// Seconds since the date saved under key. A key never saved counts as saved now: it is saved
	/// and 0 is returned.
	/// </summary>
	public static double getPassedSecFromLastSaveDate(string key){
		if (!PlayerPrefs.HasKey(key)) {
			updateLastSaveDate(key);
			return 0;
		}
		DateTime lastSaveDate = DateTime.ParseExact(PlayerPrefs.GetString(key), dateFormat, CultureInfo.InvariantCulture);
		return (DateTime.Now - lastSaveDate).TotalSeconds;
	}

	/// 今の日時を保存する
	public static void updateLastSaveDate(string key){
		PlayerPrefs.SetString(key, DateTime.Now.ToString(dateFormat, CultureInfo.InvariantCulture));
	}
}
