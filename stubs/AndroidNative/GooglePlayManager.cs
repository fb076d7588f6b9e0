// Stand-in for Android Native's GooglePlayManager and the GP* leaderboard types GooglePlayLeaderBoard uses: a local
// board per name; a board exists once a score was submitted to it, and then the player's rank is 1.
using System.Collections.Generic;
using UnityEngine;

public enum GPBoardTimeSpan {
	ALL_TIME,
}

public enum GPCollectionType {
	GLOBAL,
}

public class GPScore {
	public int rank;
}

public class GPLeaderBoard {
	public long bestScore;

	public GPScore GetCurrentPlayerScore (GPBoardTimeSpan timeSpan, GPCollectionType collection) {
		GPScore s = new GPScore();
		s.rank = 1;
		return s;
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {
	Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();

	public void LoadLeaderBoards () {
		Debug.Log("[googleplay] load leaderboards: " + boards.Count);
	}

	public void ShowLeaderBoardById (string leaderBoardId) {
		GPLeaderBoard board = GetLeaderBoard(leaderBoardId);
		Debug.Log("[googleplay] leaderboard " + leaderBoardId + ": " + (board == null ? "no score" : "rank 1, best " + board.bestScore));
	}

	public void SubmitScore (string leaderBoardName, long score) {
		GPLeaderBoard board = GetLeaderBoard(leaderBoardName);
		if (board == null) {
			board = new GPLeaderBoard();
			board.bestScore = score;
			boards[leaderBoardName] = board;
		} else if (score > board.bestScore) {
			board.bestScore = score;
		}
		Debug.Log("[googleplay] submit " + score + " to " + leaderBoardName);
	}

	public GPLeaderBoard GetLeaderBoard (string leaderBoardId) {
		GPLeaderBoard board;
		boards.TryGetValue(leaderBoardId, out board);
		return board;
	}
}
