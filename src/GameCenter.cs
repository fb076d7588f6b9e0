using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;

public class GameCenter {

	public static void Auth(){
		#if UNITY_ANDROID
		Social.localUser.Authenticate(ProcessAuthentication);
		#elif UNITY_IOS
		GameCenter_iOS.Auth();
		#endif
	}
	
	private static void ProcessAuthentication (bool success) {
		isAvailable = success;
		if (success){
			Debug.Log ("Authenticated, checking achievements");
		} else {
			Debug.Log ("Failed to authenticate");
		}
	}
	
	public static void ShowLeaderboardUI(){
		#if UNITY_ANDROID
		Social.ShowLeaderboardUI();
		#elif UNITY_IOS
		GameCenter_iOS.ShowLeaderboardUI();
		#endif
	}
	
	public static void ReportScore(string leaderboardID, long score, Action<bool> callback = null){
		if (!GameCenter.isAvailable) {
			if (callback != null) {
				callback (false);
			}
			return;
		}
		
		Debug.Log (string.Concat ("スコア ", score, " を次の Leaderboard に報告します。", leaderboardID));
		#if UNITY_ANDROID
		Social.ReportScore (score, leaderboardID, success => {
			Debug.Log(success ? "スコア報告は成功しました" : "スコア報告は失敗しました");
			if (callback != null) {
				callback(success);
			}
		});
		#elif UNITY_IOS
		GameCenter_iOS.ReportScore(score, leaderboardID, success => {
			Debug.Log (success ? "スコア報告は成功しました" : "スコア報告は失敗しました");
			if (callback != null) {
				callback(success);
			}
		});
		#endif
	}
	
	public static void GetRank(string leaderboardID, Action<int> callback){
		if (!GameCenter.isAvailable) {
			callback (0);
			return;
		}
		#if UNITY_ANDROID
		ILeaderboard leaderboard = Social.CreateLeaderboard();
		leaderboard.id = leaderboardID;
		leaderboard.LoadScores(result => {
			if(leaderboard.localUserScore != null && leaderboard.localUserScore.rank > 0){
				callback(leaderboard.localUserScore.rank);
			}else{
				callback(0);
			}
		});
		#elif UNITY_IOS
		GameCenter_iOS.GetRank(leaderboardID, (rank) => {
			callback(rank);
		});
		#endif
	}

	public static bool IsAvailable(){
		return GameCenter.isAvailable;
	}
	
	private static bool isAvailable = false;
}
