/*
 * Static wrappers over the Google Play plugin singletons. Connect starts the connection and
 * requests the leaderboards. GetRank reads the player's all-time global rank from the loaded board
 * data, so it returns 0 whenever GetLeaderBoard returns null. IsAvailable is true only in the
 * connected state.
 */
using UnityEngine;

public class GooglePlayLeaderBoard : MonoBehaviour {
	
	public static void Connect(){
		SA_Singleton<GooglePlayConnection>.Instance.connect ();
		SA_Singleton<GooglePlayManager>.Instance.LoadLeaderBoards ();
	}
	
	public static bool IsAvailable(){
		return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED;
	}
	
	public static void ShowLeaderBoard(string leaderBoardId){
		SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById (leaderBoardId);
	}
	
	public static void SendScore(string leaderBoardName, long score){
		SA_Singleton<GooglePlayManager>.Instance.SubmitScore (leaderBoardName, score);
	}
	
	public static int GetRank(string leaderBoardId){
		var leader = SA_Singleton<GooglePlayManager>.Instance.GetLeaderBoard (leaderBoardId);
		if (leader != null) {
			//ソーシャルランキング指定とコレクション指定が可能
			return leader.GetCurrentPlayerScore (GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).rank;
		}
		return 0;
	}
}
