// One test per job (boot, routing, story, endings, true-boss door, debug panels, tracking, leaderboard):
// the game starts as the player starts it, on saves that put it just before the part under test, and the test
// drives it with the player's own commands and asserts on what the job leaves behind.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestSetup;

public class JobTests : FreshTest
{
	static string Scene => Application.loadedLevelName;
	/// <summary>
	/// Keys never written read as 0, so a cleared flag and one that was never set look the same to
	/// the asserts.
	/// </summary>
	static int Saved(string key) => PlayerPrefs.GetInt(key, 0);
	/// <summary>
	/// Looks the StoryManager up on every read, so it only works while the story scene is loaded.
	/// </summary>
	static string Message => Object.FindObjectOfType<StoryManager>().messageText.text;

	/// <summary>Runs until that scene is loaded.</summary>
	static bool Reach(string scene, float maxSeconds = 5) => RunUntil(() => Scene == scene, maxSeconds);

	/// <summary>Reads the story as a player does, tapping whenever it waits for a tap (and picking that choice), until
	/// another scene loads.</summary>
	static bool ReadStory(float maxSeconds, string choice = null) => RunUntil(() =>
	{
		// Leaving the story scene ends the wait with success, so a call made outside the story
		// returns true at once.
		if (Scene != "story") return true;
		var state = Object.FindObjectOfType<StoryManager>().state;
		// The state is read once per poll, so at most one of the tap and the click is sent each
		// time.
		if (state == StoryManager.STATE.TAP_WAITING) Player.Host.Run("tap 320 568");
		// With no choice given, null concatenates as nothing and the command is just "click ".
		if (state == StoryManager.STATE.CHOICE_WAITING) Player.Host.Run("click " + choice);
		return false;
	}, maxSeconds);

	[Fact]
	public void BootClearsNotificationsSendsAnalyticsResetsOver50AndGoesToSceneManager()
	{
		// Scheduled before Play, so the empty list afterwards shows that boot cleared a
		// notification made before it ran.
		AndroidNotificationManager.Instance.ScheduleLocalNotification("t", "left from last time", 60);
		Play("currentLevel_story=60", "currentLevel_stage=60");
		Assert.True(Reach("scene_manager", 1));
		Assert.Empty(AndroidNotificationManager.Instance.scheduled);
		Assert.Contains("[analytics] appview /GameBoot/", Log);
		// Levels saved at 60 come back as 49 and the reset flag is set to 1, while stageInitFlag
		// reads 0.
		Assert.Equal((49, 49, 1, 0), (Saved("currentLevel_story"), Saved("currentLevel_stage"), Saved("OVER_50_RESET_FLAG"), Saved("stageInitFlag")));
	}

	/// <summary>
	/// Rows give the routing order: isEnd wins over isEnd2 and isEnd3, and isEnd2 over isEnd3.
	/// Without ending flags, equal levels (5, 5) lead to story and a story level one ahead (6, 5)
	/// leads to stage.
	/// </summary>
	[Theory]
	[InlineData("ending", "isEnd=1", "isEnd2=1", "isEnd3=1")]
	[InlineData("ending2", "isEnd2=1", "isEnd3=1")]
	[InlineData("ending3", "isEnd3=1")]
	[InlineData("story", "currentLevel_story=5", "currentLevel_stage=5")]
	[InlineData("stage", "currentLevel_story=6", "currentLevel_stage=5")]
	public void SceneManagerRoutesEndingsInOrderThenStoryOrStage(string scene, params string[] saves)
	{
		Play(saves);
		Assert.True(Reach(scene, 1));
	}

	[Fact]
	public void StoryTypesTextWaitsForTapsThenRaisesStoryLevelAndClearsRebirth()
	{
		Play("currentLevel_story=12", "currentLevel_stage=12", "isPlayRebirthSpecialStory=1");
		Assert.True(Reach("story"));
		var story = Object.FindObjectOfType<StoryManager>();
		Assert.True(RunUntil(() => Message == "…"));
		Assert.Equal(0f, story.fadeCover.color.a);
		Assert.Contains(Engine.SceneObjects, g => g.name.Contains("storyCharaIn"));
		Assert.True(RunUntil(() => Message == "……"));
		Assert.True(RunUntil(() => story.state == StoryManager.STATE.TAP_WAITING, 1));
		Assert.True(story.cursorImage.activeSelf);
		// A second without a tap leaves the text as it was.
		Run(1);
		Assert.Equal("……", Message);
		Assert.True(ReadStory(120));
		Assert.Equal("scene_manager", Scene);
		// Reading on to the end raises the story level from 12 to 13 and clears the rebirth flag.
		Assert.Equal((13, 0), (Saved("currentLevel_story"), Saved("isPlayRebirthSpecialStory")));
		Assert.Contains("[analytics] appview /StoryEnd/12", Log);
	}

	[Fact]
	public void Story12ChoiceLabel2SkipsTheEndingAndPlaysOnToTheNextStage()
	{
		Play("currentLevel_story=12", "currentLevel_stage=12");
		Assert.True(Reach("story"));
		var story = Object.FindObjectOfType<StoryManager>();
		// Taps through every wait until the choice comes up, without picking yet.
		Assert.True(RunUntil(() =>
		{
			if (story.state == StoryManager.STATE.TAP_WAITING) Player.Host.Run("tap 320 568");
			return story.state == StoryManager.STATE.CHOICE_WAITING;
		}, 200));
		Player.Host.Run("click label2");
		// The label2 branch opens with its own line; reading on reaches level 13 with isEnd still
		// 0.
		Assert.True(RunUntil(() => Message.StartsWith("ククク……\nどうやら"), 5));
		Assert.True(ReadStory(200));
		Assert.Equal((13, 0), (Saved("currentLevel_story"), Saved("isEnd")));
	}

	/// <summary>
	/// Each row pairs a story level with the flag and scene of its ending. OVER_50_RESET_FLAG=1 is
	/// the value boot left after pulling 60 back to 49 in the boot test, and is set here so levels
	/// 73 and 10000 are kept.
	/// </summary>
	[Theory]
	[InlineData(12, "isEnd", "ending")]
	[InlineData(73, "isEnd2", "ending2")]
	[InlineData(10000, "isEnd3", "ending3")]
	public void EndingTagsSaveTheirFlagAndOpenTheirScene(int level, string flag, string scene)
	{
		Play("currentLevel_story=" + level, "currentLevel_stage=" + level, "OVER_50_RESET_FLAG=1");
		Assert.True(Reach("story"));
		// label1 is the choice that leads into the ending, where label2 in the test above skips
		// it.
		Assert.True(ReadStory(300, "label1"));
		Assert.Equal(scene, Scene);
		Assert.Equal(1, Saved(flag));
	}

	[Fact]
	public void Ending1WrongPasswordShakesRightOneStartsTheRebirthStory()
	{
		Play("isEnd=1", "currentLevel_story=12", "currentLevel_stage=12");
		Assert.True(Reach("ending"));
		Player.Host.Run("type PasswordInput nope");
		Player.Host.Run("click CheckButton");
		var field = GameObject.Find("PasswordInput").transform;
		// The wrong password shakes the field: it swings past -20 and settles back at exactly 0,
		// each within a second, and the scene stays.
		Assert.True(RunUntil(() => field.localPosition.x < -20, 1));
		Assert.True(RunUntil(() => field.localPosition.x == 0, 1));
		Assert.Equal("ending", Scene);
		Player.Host.Run("type PasswordInput rebirth");
		Player.Host.Run("click CheckButton");
		Assert.True(Reach("story", 1));
		// The accepted password clears isEnd and sets the rebirth flag.
		Assert.Equal((0, 1), (Saved("isEnd"), Saved("isPlayRebirthSpecialStory")));
	}

	[Fact]
	public void Ending2LoopButtonStartsTheNextLoopFromStory0()
	{
		Play("isEnd2=1", "currentLevel_story=73", "currentLevel_stage=72", "OVER_50_RESET_FLAG=1");
		Assert.True(Reach("ending2"));
		Player.Host.Run("click LoopButton");
		Assert.True(Reach("story"));
		// The loop button counts the loop and resets both levels and the ending flag to 0.
		Assert.Equal((1, 0, 0, 0), (Saved("loopCount"), Saved("currentLevel_story"), Saved("currentLevel_stage"), Saved("isEnd2")));
		Assert.True(ReadStory(200));
		Assert.True(Reach("stage"));
		Assert.True(RunUntil(() => Object.FindObjectOfType<StageManager>().loopText.text == "2周目", 10));
	}

	[Fact]
	public void Ending3RestoresTheLevelsSavedBeforeTheTrueBoss()
	{
		Play("isEnd3=1", "currentLevel_story=10001", "currentLevel_stage=10000", "savedCurrentLevel_story=31", "savedCurrentLevel_stage=30", "OVER_50_RESET_FLAG=1");
		Assert.True(Reach("ending3"));
		// No command is sent: the ending3 scene moves on to stage by itself, putting back the
		// saved levels 31 and 30.
		Assert.True(Reach("stage"));
		Assert.Equal((31, 30, 0), (Saved("currentLevel_story"), Saved("currentLevel_stage"), Saved("isEnd3")));
	}

	[Fact]
	public void TrueBossDoorOpensAt80PercentAndWarpsToStory9999()
	{
		var saves = new List<string> { "loopCount=1", "currentLevel_story=31", "currentLevel_stage=30" };
		// Items 1 to 12 owned once each, with loopCount 1, open the door on the stage.
		for (int id = 1; id <= 12; id++) saves.Add("itemHaveNum_" + id + "=1");
		Play(saves.ToArray());
		// The warp prefab is built on each request as an object with an effect child carrying an
		// Animator and an Animation.
		Player.Scenes.Prefab("Prefab/chara_story/storyCharaWarp", () =>
		{
			var warp = new GameObject("storyCharaWarp");
			var child = new GameObject("effect");
			child.transform.SetParent(warp.transform, false);
			child.AddComponent<Animator>();
			child.AddComponent<Animation>();
			return warp;
		});
		Assert.True(Reach("stage"));
		Run(0.1f);
		Assert.Equal("扉は開かれた…", GameObject.Find("TrueBossText").GetComponent<Text>().text);
		Player.Host.Run("click TrueBossButton");
		Assert.Equal("本当に扉に入りますか？", DialogManager.Instance.Current.title);
		Player.Host.Run("yes");
		Assert.True(Reach("story"));
		// Entering copies the current levels into the saved keys and moves both current levels to
		// 9999; the story afterwards raises story to 10000 and leaves stage at 9999.
		Assert.Equal((31, 30, 9999, 9999), (Saved("savedCurrentLevel_story"), Saved("savedCurrentLevel_stage"), Saved("currentLevel_story"), Saved("currentLevel_stage")));
		Assert.True(ReadStory(200));
		Assert.True(Reach("stage"));
		Assert.Equal((10000, 9999), (Saved("currentLevel_story"), Saved("currentLevel_stage")));
	}

	[Fact]
	public void DebugPanelsPickScenesAndChangeLevels()
	{
		// The debug flag is static, so the finally puts it back even when an assert throws, and
		// later tests start without it.
		Define.DEBUG_MODE = true;
		try
		{
			Play();
			Run(0.1f);
			Assert.Equal("start", Scene);
			Player.Host.Run("gui story");
			Assert.True(Reach("story", 1));
			Player.Host.Run("gui Go to Stage");
			Assert.True(Reach("stage", 1));
			Player.Host.Run("gui Stage & Story Lv Add");
			Assert.Equal((1, 1), (Saved("currentLevel_story"), Saved("currentLevel_stage")));
			Player.Host.Run("slide 1 120");
			// Sliding to 120 is held at the slider's top of 99.
			Assert.Contains("slider 1 = 99 (1..99)", GUI.drawn);
			Player.Host.Run("gui Go Stage 99");
			// Going to stage 99 saves 98 for both levels, one below the shown number.
			Assert.Equal((98, 98), (Saved("currentLevel_story"), Saved("currentLevel_stage")));
		}
		finally { Define.DEBUG_MODE = false; }
	}

	[Fact]
	public void BootOpensTheTrackerAndItsEventsReachTheSdkStubAsJson()
	{
		Play();
		Assert.True(Reach("scene_manager", 1));
		// Set after boot, so the 1.5 below only parses and compares if the tracker writes numbers
		// the same way on a comma-decimal device.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");	// a comma-decimal device
		var item = new Nex8Tracking.Item.Builder().SetName("gacha").Build();
		// A name with quotes and a backslash, a null explanation and a fractional price exercise
		// the escaping, null and number output.
		var quoted = new Nex8Tracking.Item.Builder().SetName("say \"hi\" \\ 3").SetExplanation(null).SetUnitPrice(1.5).Build();
		Nex8Tracking.Tracker.Instance.DisplayedItems(new List<Nex8Tracking.Item> { item, quoted });
		Assert.Equal(new[] { "InitializeTracker: YOUR_NEX8_TRACKING_TOKEN", "OpenedApp" }, Log.Where(l => l.StartsWith("InitializeTracker") || l == "OpenedApp"));
		var shown = Log.Single(l => l.StartsWith("DisplayedItems: "));
		Assert.StartsWith("DisplayedItems: [{", shown);
		Assert.Contains("\"en\": \"gacha\"", shown);
		// Element 1 is the second item, so the list kept its order; its name round-trips
		// unescaped, the explanation is JSON null and the price is 1.5.
		var second = System.Text.Json.JsonDocument.Parse(shown.Substring("DisplayedItems: ".Length)).RootElement[1];
		Assert.Equal(("say \"hi\" \\ 3", System.Text.Json.JsonValueKind.Null, 1.5), (second.GetProperty("en").GetString(), second.GetProperty("ee").ValueKind, second.GetProperty("eup").GetDouble()));
	}

	[Fact]
	public void GooglePlayLeaderBoardConnectsSendsShowsAndRanks()
	{
		// Connection state is static; forcing it to disconnected makes the test start unavailable
		// whatever ran before.
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		Assert.False(GooglePlayLeaderBoard.IsAvailable());
		GooglePlayLeaderBoard.Connect();
		Assert.True(GooglePlayLeaderBoard.IsAvailable());
		Assert.Equal(0, GooglePlayLeaderBoard.GetRank("combo"));
		GooglePlayLeaderBoard.SendScore("combo", 1200);
		GooglePlayLeaderBoard.ShowLeaderBoard("combo");
		Assert.Equal(1, GooglePlayLeaderBoard.GetRank("combo"));
		Assert.Contains("[googleplay] submit 1200 to combo", Log);
		Assert.Contains("[googleplay] leaderboard combo: rank 1, best 1200", Log);
	}
}
