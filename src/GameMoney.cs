/*
 * Keeps the player's money as a decimal, stored in PlayerPrefs as a string and saved on every
 * change. Set clamps negatives to 0, and Add caps the sum at MAX_NUM.
 */
using UnityEngine;
using System;

public class GameMoney: MonoBehaviour {

	private static string saveKey = "gameMoneyString";

	private static decimal MAX_NUM = 9999000000000000000000000000m;

	public static decimal Get(){
		return decimal.Parse (PlayerPrefs.GetString (saveKey, "0"));
	}

	public static void Set(decimal num){
		if (num < 0m) {
			num = 0m;
		}
		PlayerPrefs.SetString (saveKey, num.ToString ());
		PlayerPrefs.Save ();
	}

	public static void Add(decimal addNum){
		var afterNum = Get () + addNum;
		afterNum = Math.Min (afterNum, MAX_NUM);
		GameMoney.Set (afterNum);
	}

	/// 使用できたらtrue, できなかったらfalse
	public static bool Use(decimal useNum){
		// With a balance of 100, Use(150) gives -50, so it returns false and the stored balance
		// stays 100.
		var afterNum = GameMoney.Get () - useNum;
		if (afterNum < 0) {
			return false;
		}

		GameMoney.Set (afterNum);
		return true;
	}



}
