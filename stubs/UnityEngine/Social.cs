// Stand-in for Unity's Social API (sign-in and leaderboards, UnityEngine.SocialPlatforms): the local user
// signs in at once, reported scores are kept per board (the best one), and a board that has a score of the
// local user ranks it 1.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		int rank { get; }
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		IScore localUserScore { get; }
		void LoadScores(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>The best score reported per board.</summary>
		public static Dictionary<string, long> scores = new Dictionary<string, long>();
		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			scores[board] = scores.TryGetValue(board, out var best) ? Math.Max(best, score) : score;
			Debug.Log("[Social] score " + score + " reported to " + board);
			callback(true);
		}

		public static ILeaderboard CreateLeaderboard() => new Leaderboard();

		public static void ShowLeaderboardUI()
		{
			Debug.Log("[Social] leaderboards:");
			foreach (var pair in scores) Debug.Log("[Social]   " + pair.Key + ": 1. you " + pair.Value);
		}

		class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback)
			{
				Debug.Log("[Social] signed in");
				callback(true);
			}
		}

		class Score : IScore
		{
			public int rank { get; set; }
		}

		class Leaderboard : ILeaderboard
		{
			public string id { get; set; }
			public IScore localUserScore { get; private set; }
			public void LoadScores(Action<bool> callback)
			{
				localUserScore = scores.ContainsKey(id) ? new Score { rank = 1 } : new Score();
				callback(true);
			}
		}
	}
}

namespace AOT
{
	/// <summary>Stand-in for the attribute that marks callbacks from native code.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type) { }
	}
}
