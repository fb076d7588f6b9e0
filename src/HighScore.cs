/*
 * Keeps the best score as a decimal string in PlayerPrefs. UpdateHighScore writes and returns true
 * only when the new score is strictly higher, so a tie is not saved.
 */
using UnityEngine;

public class HighScore: MonoBehaviour {
	
	private static string saveKey = "highScoreString";
	
	public static decimal Get(){
		return decimal.Parse (PlayerPrefs.GetString (saveKey, "0"));
	}
	
	public static bool UpdateHighScore(decimal num){
		
		if( num > HighScore.Get() ){
			PlayerPrefs.SetString(saveKey, num.ToString());
			PlayerPrefs.Save();
			return true;
		}
		return false;
	}
	
	/// ハイスコアリセット
	public static void DebugReset(){
		PlayerPrefs.SetString (saveKey, "0");
		PlayerPrefs.Save ();
	}
}
