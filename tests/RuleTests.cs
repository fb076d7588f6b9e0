// Tests of the rules the jobs rest on, through the game's own scripts on the engine stand-in. Scenes hold only the
// objects the script under test fetches; masters are the test's own small files.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestSetup;

/// <summary>The objects of the stage scene that the item, status and level rules reach.</summary>
sealed class World
{
	/// <summary>
	/// Column order of the item rows below: "1,1,1,1,3,0,10,,,10" is id 1, rarity 1, attack 1,
	/// popping on stages 1 to 3 from loop 0 with stage weight 10, no condition and gacha weight 10.
	/// </summary>
	public const string ItemHeader = "id,rarity,attack_num,pop_stage_min,pop_stage_max,pop_loop_min,pop_stage_weight,pop_condition_type,pop_condition_num,pop_gacha_weight";
	public LevelManager level;
	public StatusManager status;
	public PopManager pops;
	public ItemManager items;
	public StageManager stage;

	/// <summary>Builds the objects (call inside Scene); the stage index and loop are saved first, as a save would hold them.</summary>
	public static World Build(int stageIndex = 0, int loop = 0)
	{
		var w = new World();
		w.level = Add<LevelManager>();
		w.level.SetDebugLv(stageIndex);
		w.level.SetDebugLoopCount(loop);
		w.stage = Add<StageManager>();
		// Managers whose own updates aren't under test are added disabled, so stepping frames
		// doesn't run them.
		w.stage.enabled = false;
		w.status = Add<StatusManager>();
		// Attack has three levels: level-ups cost 500 then 1000 and give 10, 20 and 40 pt, so
		// level 3 is the top.
		w.status.statusMasterList.Add(new StatusMaster { id = "attack", requireLvUpMoneyListText = "500\n1000", lvParamListText = "10\n20\n40", lvParamUnitName = "pt" });
		var panel = Add<ItemPanelManager>();
		panel.compPerText = Add<Text>();
		panel.attackSumText = Add<Text>();
		panel.iconNewImage = new GameObject("new");
		panel.gachaForceRarityImageObj = new GameObject("rarity3");
		panel.enabled = false;
		w.pops = Add<PopManager>();
		w.pops.defaultPopPoint = new GameObject("popPoint");
		w.pops.restorePopPoint = new GameObject("restorePoint");
		w.pops.enabled = false;
		w.items = Add<ItemManager>();
		w.items.attackAddTextContainer = new GameObject("attackAdd");
		w.items.enabled = false;
		return w;
	}

	public static World Load(int stageIndex = 0, int loop = 0)
	{
		World w = null;
		// Build runs inside the Scene call, and the World comes back through the captured
		// variable.
		Scene(() => w = Build(stageIndex, loop));
		return w;
	}

	/// <summary>Saved count of an item owned, and of copies lying on the field.</summary>
	public static void Own(int itemId, int owned, int onField = 0)
	{
		// For example, Own(1, 998, 1) writes itemHaveNum_1=998 and alreadyPopNum_item_1=1.
		PlayerPrefs.SetInt("itemHaveNum_" + itemId, owned);
		PlayerPrefs.SetInt("alreadyPopNum_item_" + itemId, onField);
	}
}

public class NumberRules : FreshTest
{
	/// <summary>
	/// Values from 10,000 up are divided by the unit and cut, not rounded, to four digits: 123456
	/// gives 12.34 and 123456789012 gives 1234 of the next unit. The last row comes out as plain
	/// digits.
	/// </summary>
	[Theory]
	[InlineData("9999", "9999")]
	[InlineData("10500", "1.05万")]
	[InlineData("123456", "12.34万")]
	[InlineData("123456789012", "1234億")]
	[InlineData("10000000000000000000000000000", "10000000000000000000000000000")]
	public void ShownInUnitsOfTenThousandWithAboutFourDigits(string num, string shown) =>
		Assert.Equal(shown, NumStringConverter.NumConvertToDispString(decimal.Parse(num)));

	/// <summary>
	/// The check looks at the shown digits: 22200 shows as 2.22 and passes, 2202 mixes digits, and
	/// a single 7 does not count.
	/// </summary>
	[Theory]
	[InlineData("22200", true)]
	[InlineData("2202", false)]
	[InlineData("7", false)]
	public void ZoromeWhenEveryShownDigitIsTheSame(string num, bool zorome) =>
		Assert.Equal(zorome, NumStringConverter.IsZorome(decimal.Parse(num)));

	[Fact]
	public void DigitSumCountsOnlyTheShownDigits()
	{
		// 12399 shows as 1.23, so only 1+2+3 = 6 matches; 24, the sum of all its digits, does not.
		Assert.True(NumStringConverter.IsNumSumEqual(12399m, 6));
		Assert.False(NumStringConverter.IsNumSumEqual(12399m, 24));
	}
}

public class MasterRules : FreshTest
{
	[Fact]
	public void RowsMapByHeaderNameWithEmptyNumbersAsZeroAndRowsOfWrongWidthSkipped()
	{
		// The de-DE culture checks that 1.5 still reads as one and a half.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");	// a comma-decimal device
		// The header order differs from the class and has an unknown column, and rows ending in \r
		// still load. Empty numbers read as 0, the three-field row is skipped with a log line, and
		// the empty last line adds no row.
		Master("Items", "rarity,name,attack_num,id,no_such_column\r", "2,Nail,1.5,7,x\r", ",Cup,,8,x", "3,Short,1", "");
		var table = new ItemMasterTable();
		table.Load("Master/Items");
		Assert.Equal(new[] { 7, 8 }, table.All.Select(m => m.id));
		Assert.Equal(("Nail", 2, 1.5m), (table.All[0].name, table.All[0].rarity, table.All[0].attack_num));
		Assert.Equal((0, 0m), (table.All[1].rarity, table.All[1].attack_num));
		Assert.Contains(Log, l => l.Contains("can't load: 3,Short,1"));
	}

	[Theory]
	[InlineData(3, 0, "1", "5")]
	[InlineData(4, 0, "2", "")]
	[InlineData(7, 1, "1,2,3", "5")]
	public void StageDropsFollowStageRangeUntilALoopIsClearedAndTheLoopMinimum(int stage, int loop, string normal, string special)
	{
		// Item 1 pops on stages 1-3 and item 2 on 4-6, item 3 only from loop 1, item 4 has stage
		// weight 0, and item 5 has a condition (stage_coin 30).
		Master("ItemMaster", World.ItemHeader, "1,1,1,1,3,0,10,,,10", "2,1,1,4,6,0,10,,,10", "3,1,1,1,6,1,10,,,10",
			"4,1,1,1,6,0,0,,,10", "5,1,1,1,3,0,10,stage_coin,30,0");
		var table = new ItemMasterTable();
		table.Load();
		// Stage 3 of loop 0 gives normal 1 and special 5, while stage 4 gives only 2. From loop 1
		// the stage range no longer limits 1, 2, 3 or 5, while item 4, with weight 0, never
		// appears.
		Assert.Equal(normal, string.Join(",", table.GetStageNormalAvailableDataList(stage, loop).Select(m => m.id)));
		Assert.Equal(special, string.Join(",", table.GetStageSpecialAvailableDataList(stage, loop).Select(m => m.id)));
	}
}

public class StatusRules : FreshTest
{
	/// <summary>
	/// Level 1 costs 500 for the next level, holds 10 and gives 20 next; level 3 is the top, with 0
	/// for cost and next value.
	/// </summary>
	[Theory]
	[InlineData(1, 500, 10, 20, true)]
	[InlineData(3, 0, 40, 0, false)]
	public void LevelReadsItsCostAndValueAndIsKeptOverLaunches(int lv, int cost, int value, int next, bool more)
	{
		var w = World.Load();
		// The level is set in one load and read in a second, so it must come back from the save.
		if (lv > 1) w.status.SetStatusLv("attack", lv);
		w = World.Load();
		var d = w.status.GetStatusData("attack");
		Assert.Equal((lv, cost, value, next, more), (d.currentLv, (int)d.requireMoneyForNextLv, (int)d.lvParam, (int)d.lvParamForNextLv, d.isNextLvAbailable));
	}

	[Fact]
	public void LevelUpsStopAtTheMaxLevel()
	{
		var w = World.Load();
		w.status.SetStatusLv("attack", 2);
		// Five levels up from 2 are valued at the top level's 40, and adding them stops at level
		// 3.
		Assert.Equal(40m, w.status.GetLvParamForSpecifiedUpLv("attack", 5));
		w.status.AddStatusLv("attack", 5);
		Assert.Equal(3, w.status.GetStatusLv("attack"));
	}
}

public class LevelDesignRules : FreshTest
{
	/// <summary>
	/// The top value both HP and reward are held to: 9999 followed by 24 zeros.
	/// </summary>
	const decimal Max = 9999000000000000000000000000m;

	static LevelDesignManager Design(int stageIndex, int loop, Action<World> before = null)
	{
		// Stage rows are found from the stage index plus one: index 1 reads stage 2 and index 9999
		// reads stage 10000, which has no hp but an attack-relative factor of 300.
		Master("StageMaster", "stage,hp,money,attack_relative_hp", "1,50,100,", "2,150,250,", "10000,,10000000,300");
		Master("ItemMaster", World.ItemHeader, "1,1,5,1,9,0,10,,,10");
		LevelDesignManager design = null;
		Scene(() => {
			var w = World.Build(stageIndex, loop);
			before?.Invoke(w);
			design = Add<LevelDesignManager>();
			design.enabled = false;
		});
		return design;
	}

	[Fact]
	public void FirstLoopTakesHpAndRewardFromTheMaster()
	{
		// Index 1 at loop 0 takes stage 2's 150 HP and 250 money unchanged.
		var design = Design(1, 0);
		Assert.Equal((150m, 250m), (design.GetMaxHp(), design.GetClearBonusMoney()));
	}

	/// <summary>
	/// Expected HP is 1e18 times 1.05 to the step count, compared within a relative 1e-4; index 0
	/// of loop 1 is 72 steps, and index 79 of loop 1 is 143.
	/// </summary>
	[Theory]
	[InlineData(0, 1, 72)]
	[InlineData(79, 1, 143)]
	[InlineData(39, 6, 471)]
	public void HpGrowsFivePercentPerStageOverTheLoops(int stageIndex, int loop, int steps) =>
		Assert.Equal(Math.Pow(1.05, steps), (double)Design(stageIndex, loop).GetMaxHp() / 1e18, Math.Pow(1.05, steps) * 1e-4);

	/// <summary>
	/// From index 40 of loop 6, and at index 0 of loop 7, HP equals the cap exactly.
	/// </summary>
	[Theory]
	[InlineData(40, 6)]
	[InlineData(0, 7)]
	public void HpIsCappedFromLoop6Stage41(int stageIndex, int loop) =>
		Assert.Equal(Max, Design(stageIndex, loop).GetMaxHp());

	/// <summary>
	/// Reward is 2e20 times 1.05 to the step count. From index 4 of loop 5 it is capped, and index
	/// 9999 keeps the master's 10,000,000 at loop 3.
	/// </summary>
	[Theory]
	[InlineData(3, 5, 363)]
	[InlineData(4, 5, -1)]
	[InlineData(0, 6, -1)]
	[InlineData(9999, 3, 0)]
	public void RewardGrowsByLoopUntilItsCapAndIsFixedForTheEventStage(int stageIndex, int loop, int steps)
	{
		var reward = Design(stageIndex, loop).GetClearBonusMoney();
		// A step count of -1 marks the cap and 0 the fixed master value.
		if (steps < 0) Assert.Equal(Max, reward);
		else if (steps == 0) Assert.Equal(10000000m, reward);
		else Assert.Equal(Math.Pow(1.05, steps), (double)reward / 2e20, Math.Pow(1.05, steps) * 1e-4);
	}

	[Fact]
	public void AttackRelativeHpFollowsAttackAndItemsBeforeAnyLoopRule()
	{
		var design = Design(9999, 7, w => { w.status.SetStatusLv("attack", 2); World.Own(1, 2); });
		// Attack level 2 gives 20 and two copies of item 1 add 5 each, so HP is 300 × 30 = 9000,
		// though loop 7 caps the other stages.
		Assert.Equal(300m * (20 + 2 * 5), design.GetMaxHp());
	}
}

public class ItemRules : FreshTest
{
	[Fact]
	public void SpecialItemJoinsTheRollOnlyWhileItsConditionHolds()
	{
		// A rarity-3 item with gacha weight 0 that needs attack level 5.
		Master("ItemMaster", World.ItemHeader, "1,3,100,1,9,0,10,attack_lv,5,0");
		var w = World.Load();
		w.status.SetStatusLv("attack", 4);
		// At attack level 4 the only item is left out and the roll gives 0.
		Assert.Equal(0, w.items.GetPopItemId());
		w.status.SetStatusLv("attack", 5);
		Assert.Equal(1, w.items.GetPopItemId());
	}

	/// <summary>
	/// Owned plus field copies are held below 999: 998 with none on the field still pops, while
	/// 999, or 998 with one out, does not.
	/// </summary>
	[Theory]
	[InlineData(998, 0, 1)]
	[InlineData(999, 0, 0)]
	[InlineData(998, 1, 0)]
	public void StageRollGivesNothingOnceOwnedAndFieldCopiesReachTheCap(int owned, int onField, int popped)
	{
		Master("ItemMaster", World.ItemHeader, "1,1,1,1,9,0,10,,,10");
		World.Own(1, owned, onField);
		Assert.Equal(popped, World.Load().items.GetPopItemId());
	}

	[Fact]
	public void GachaDrawsOnlyItemsBelowTheCapAndRefusesWhenNothingIsLeft()
	{
		// Item 1 is at the cap and item 3 has gacha weight 0, so item 2 is the only draw.
		Master("ItemMaster", World.ItemHeader, "1,1,1,1,9,0,10,,,10", "2,3,1,1,9,0,10,,,10", "3,1,1,1,9,0,10,,,0");
		World.Own(1, 999);
		World.Own(2, 998);
		ItemGachaManager gacha = null;
		World w = null;
		Scene(() => {
			w = World.Build();
			gacha = Add<ItemGachaManager>();
			gacha.gachaResultCanvas = new GameObject("result");
			gacha.gachaResultButtonContainer = new GameObject("buttons");
		});
		Assert.All(Enumerable.Range(0, 20), _ => Assert.Equal(2, w.items.GetGachaPopItemId()));
		// IsCanExecGacah passes for 1 and fails for 2 while one item remains below the cap.
		Assert.True(gacha.IsCanExecGacah(1));
		Assert.False(gacha.IsCanExecGacah(2));

		// Drawing item 2 once brings it to 999; then no item is left and both draws give 0.
		w.items.AddGachaPopItem(2);
		Assert.Equal((0, 0), (w.items.GetGachaPopItemId(), w.items.GetGachaPopItemId(3)));
		Assert.False(gacha.IsCanExecGacah(1));
	}
}

public class MoneyAndConfigRules : FreshTest
{
	[Fact]
	public void MoneyStopsAtItsCapAndNeverGoesBelowZero()
	{
		// 9998 + 5000 (× 10^24) stops at 9999 × 10^24, and a negative Set is stored as 0.
		GameMoney.Set(9998000000000000000000000000m);
		GameMoney.Add(5000000000000000000000000000m);
		Assert.Equal(9999000000000000000000000000m, GameMoney.Get());
		GameMoney.Set(-5);
		Assert.Equal(0m, GameMoney.Get());
	}

	/// <summary>
	/// Paying the exact balance is allowed and leaves 0; one over is refused and leaves the
	/// balance.
	/// </summary>
	[Theory]
	[InlineData(100, 101, false, 100)]
	[InlineData(100, 100, true, 0)]
	public void UseRefusesWhenMoneyIsShort(int balance, int price, bool paid, int left)
	{
		GameMoney.Set(balance);
		Assert.Equal((paid, (decimal)left), (GameMoney.Use(price), GameMoney.Get()));
	}

	[Fact]
	public void SettingsAreOnUntilTurnedOffAndStoredInverted()
	{
		Assert.True(Config.GetConfigValue(Config.CONFIG_TYPE.BGM));
		// Turning BGM off writes 1, so an unset key, read as 0, means on; SE is untouched and
		// stays on.
		Config.SetConfigValue(Config.CONFIG_TYPE.BGM, false);
		Assert.Equal(1, PlayerPrefs.GetInt("config_BGM"));
		Assert.False(Config.GetConfigValue(Config.CONFIG_TYPE.BGM));
		Assert.True(Config.GetConfigValue(Config.CONFIG_TYPE.SE));
	}

	[Fact]
	public void CacheKeepsTheFirstReadUntilASettingIsSaved()
	{
		Assert.True(Config.GetConfigValueFromCache(Config.CONFIG_TYPE.SE));
		// A direct write to the key is not seen by the cached read; SetConfigValue updates the
		// cache.
		PlayerPrefs.SetInt("config_SE", 1);
		Assert.True(Config.GetConfigValueFromCache(Config.CONFIG_TYPE.SE));
		Config.SetConfigValue(Config.CONFIG_TYPE.SE, false);
		Assert.False(Config.GetConfigValueFromCache(Config.CONFIG_TYPE.SE));
	}
}

public class SpecialDialogRules : FreshTest
{
	/// <summary>
	/// Each master's prefab makes an object named after its id and carrying a SpecialDialog, which
	/// Shown finds by name. stageStartTiming puts the dialog in the stage-start check.
	/// </summary>
	static SpecialDialogMaster Dialog(string id, int min = 0, int max = 99, int loopMin = 0, bool once = true, int every = 0, params SpecialDialogResultData[] needs) =>
		new SpecialDialogMaster {
			id = id, stageLvMin = min, stageLvMax = max, loopCountMin = loopMin, onlyOnce = once, dispPerCount = every,
			otherSpecialDialogResultList = needs.ToList(), stageStartTiming = true,
			dispDialogPrefab = Engine.Prefab(() => { var go = new GameObject(id); go.AddComponent<SpecialDialog>(); return go; }),
		};

	static SpecialDialogManager Manager(int stageIndex, int loop, params SpecialDialogMaster[] masters)
	{
		// Stage 1 has special dialogs enabled (is_disable_sp_dialog 0).
		Master("StageMaster", "stage,is_disable_sp_dialog", "1,0");
		SpecialDialogManager manager = null;
		StageManager stage = null;
		Scene(() => {
			var level = Add<LevelManager>();
			level.SetDebugLv(stageIndex);
			level.SetDebugLoopCount(loop);
			stage = Add<StageManager>();
			stage.enabled = false;
			Add<LevelDesignManager>().enabled = false;
			Add<DamageManager>().enabled = false;
			manager = Add<SpecialDialogManager>();
			manager.specialDialogMasterList.AddRange(masters);
		});
		// The checks run with the stage in its normal state.
		stage.state = StageManager.STATE.NORMAL;
		return manager;
	}

	/// <summary>Checks at stage start; gives the id shown, or null, and closes it.</summary>
	static string Shown(SpecialDialogManager manager)
	{
		manager.CheckStageStartTiming();
		// Instantiated copies carry a "(Clone)" suffix, which is cut to get back the dialog id.
		string id = manager.isDialogShowing ? Engine.SceneObjects.First(g => g.GetComponent<SpecialDialog>() != null).name.Replace("(Clone)", "") : null;
		manager.ForceEndSpecialDialog();
		// Steps one frame after the forced close, before the next check can run.
		Engine.Step(1f / 60);
		return id;
	}

	/// <summary>
	/// Stage bounds 3 and 5 are both inclusive and loop 2 is the minimum: index 2 or 6, or loop 1,
	/// shows nothing.
	/// </summary>
	[Theory]
	[InlineData(2, 2, false)]
	[InlineData(3, 2, true)]
	[InlineData(5, 2, true)]
	[InlineData(6, 2, false)]
	[InlineData(3, 1, false)]
	public void ShownWithinTheStageRangeFromTheLoopMinimum(int stageIndex, int loop, bool shown) =>
		Assert.Equal(shown ? "a" : null, Shown(Manager(stageIndex, loop, Dialog("a", min: 3, max: 5, loopMin: 2))));

	[Theory]
	[InlineData(true, null)]
	[InlineData(false, "a")]
	public void AnOnlyOnceDialogIsNotShownAgainOnceAnswered(bool once, string shown)
	{
		var manager = Manager(0, 0, Dialog("a", once: once));
		// A NO answer is recorded before the check; only the onlyOnce dialog is held back by it.
		manager.SetSpecialDialogResult("a", SpecialDialogResult.SELECT_NO);
		Assert.Equal(shown, Shown(manager));
	}

	[Theory]
	[InlineData(SpecialDialogResult.SELECT_NO, null)]
	[InlineData(SpecialDialogResult.SELECT_YES, "b")]
	public void ADialogNeedingAnAnswerWaitsForIt(SpecialDialogResult answer, string shown)
	{
		// Dialog b needs a YES from a; a NO leaves it hidden.
		var manager = Manager(0, 0, Dialog("b", needs: new SpecialDialogResultData { id = "a", result = SpecialDialogResult.SELECT_YES }));
		manager.SetSpecialDialogResult("a", answer);
		Assert.Equal(shown, Shown(manager));
	}

	[Fact]
	public void AnEveryNthDialogShowsOnEachNthCheck()
	{
		var manager = Manager(0, 0, Dialog("a", once: false, every: 3));
		// With dispPerCount 3 the dialog shows on the third and sixth checks.
		Assert.Equal(new[] { null, null, "a", null, null, "a" }, Enumerable.Range(0, 6).Select(_ => Shown(manager)));
	}
}

public class StoryRules : FreshTest
{
	static StoryManager Story(int level)
	{
		StoryManager story = null;
		Scene(() => {
			Add<LevelManager>().SetDebugLv(level);
			story = Add<StoryManager>();
			story.messageText = Add<Text>();
			story.cursorImage = new GameObject("cursor");
			// The fade cover gets a half-second uTweenAlpha.
			story.fadeCover = Add<Image>("fade");
			story.fadeCover.gameObject.AddComponent<uTools.uTweenAlpha>().duration = 0.5f;
			story.bgSprite = Add<SpriteRenderer>();
			story.textAudio = Add<AudioSource>();
			story.faceSprite = Add<SpriteRenderer>();
			story.waitingFace = new Sprite();
			story.randomFaceList = new List<Sprite> { new Sprite(), new Sprite() };
		});
		return story;
	}

	/// <summary>
	/// Steps whole frames at 60 per second, so 2.5 seconds is 150 steps.
	/// </summary>
	static void Run(float seconds)
	{
		for (int i = 0; i < Mathf.RoundToInt(seconds * 60); i++) Engine.Step(1f / 60);
	}

	[Fact]
	public void CommandLinesPassWithoutATapAndWaitHoldsTheText()
	{
		PlayerPrefs.SetInt("isPlayRebirthSpecialStory", 1);	// the rebirth story opens: chara, fadeIn, wait=2.0, "……"
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");	// a comma-decimal device
		var story = Story(0);
		// At 2.5 seconds the 2.0 wait still holds the text empty; by 4 seconds the line is typed
		// and waits for a tap. The de-DE culture checks that "2.0" is read as two.
		Run(2.5f);
		Assert.Equal(("", StoryManager.STATE.DISP_TEXT), (story.messageText.text, story.state));
		Run(1.5f);
		Assert.Equal(("……", StoryManager.STATE.TAP_WAITING), (story.messageText.text, story.state));
	}

	[Theory]
	[InlineData("label2", "ククク……\nどうやら")]
	[InlineData("label9", null)]
	public void JumpToLabelPlaysOnFromTheMatchingLabelOrEndsTheStory(string label, string text)
	{
		var story = Story(12);
		// One frame lets the story start before the jump.
		Engine.Step(1f / 60);
		story.JumpToLabel(label);
		if (text == null) {
			// A label the story doesn't have ends it at once.
			Assert.Equal(StoryManager.STATE.SCENE_CHANGE, story.state);
			return;
		}
		Run(8);
		Assert.StartsWith(text, story.messageText.text);
	}
}

public class PopRules : FreshTest
{
	/// <summary>
	/// Each pop prefab is tagged with its name, or with "item" and an Item component, so field
	/// objects can be counted by tag.
	/// </summary>
	static void PopPrefab(string name, bool item = false) =>
		Resources.prefabs["Prefab/pop_obj/" + name] = Engine.Prefab(() => {
			var go = new GameObject(name);
			go.tag = item ? "item" : name;
			go.AddComponent<SpriteRenderer>();
			if (item) go.AddComponent<Item>();
			return go;
		});

	[Fact]
	public void SavedPopsComeBackAndTimedPopsStopAtTheCap()
	{
		Master("ItemMaster", World.ItemHeader, "1,1,1,1,9,0,10,,,10", "2,1,1,1,9,0,10,,,10");
		foreach (var name in new[] { "ball_normal", "ball_special", "coin" }) PopPrefab(name);
		PopPrefab("item", true);
		PlayerPrefs.SetInt("firstBootFlag", 1);
		PlayerPrefs.SetInt("alreadyPopNum_ball_normal", 70);
		PlayerPrefs.SetInt("alreadyPopNum_coin", 7);
		PlayerPrefs.SetInt("alreadyPopNum_item_2", 1);
		// The last save was a minute ago, written in the invariant format.
		PlayerPrefs.SetString("popDateSaveKey", DateTime.Now.AddSeconds(-60).ToString("yyyy/MM/dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture));
		World w = null;
		Scene(() => {
			w = World.Build();
			var fever = Add<FeverManager>();
			fever.feverOkButton = new GameObject("ok");
			fever.feverOkTextEffectObj = new GameObject("okText");
			fever.feverGoingTextEffectObj = new GameObject("goingText");
			fever.enabled = false;
			// Only a ball weight is set, so the timed pops are normal balls.
			w.pops.normalPopWeightData = new PopWeightData { ballPopWeight = 1 };
			w.pops.enabled = true;
		});
		w.stage.state = StageManager.STATE.NORMAL;
		for (int i = 0; i < 3; i++) Engine.Step(1f / 60);

		// The restored 70 + 7 + 1 = 78 grow by two balls to 80 and stop there.
		Assert.Equal(80, w.pops.GetPopItemNum());
		var field = Engine.SceneObjects.GroupBy(g => g.tag).ToDictionary(g => g.Key, g => g.Count());
		Assert.Equal((72, 7, 1), (field["ball_normal"], field["coin"], field["item"]));
		// The restored item is item 2, as saved.
		Assert.Equal(2, Engine.SceneObjects.Single(g => g.tag == "item").GetComponent<Item>().itemId);
	}
}

public class PurchaseRules : FreshTest
{
	[Fact]
	public void PurchasesAreFoundByThisPlatformsIdAndTheirStorePricesAdded()
	{
		Master("ItemMaster", World.ItemHeader, "1,1,1,1,9,0,10,,,10");
		World w = null;
		InAppPurchaseManager iap = null;
		var rows = new List<ShopPurchaseItemContainer>();
		Scene(() => {
			w = World.Build();
			var shop = Add<ShopManager>();
			shop.itemContainerList = new List<GameObject>();
			shop.enabled = false;
			iap = Add<InAppPurchaseManager>();
			iap.purchaseItemDataList = new List<PurchaseItemData>();
			foreach (var id in new[] { "attack1", "attack1b" }) {
				var row = Add<ShopPurchaseItemContainer>();
				row.purchaseButton = Add<Button>();
				row.priceText = Add<Text>();
				row.subTextList = new List<Text>();
				row.lvUpEffectPrefab = Engine.Prefab(() => new GameObject("lvUpEffect"));
				row.lvUpEffectPosObj = row.gameObject;
				rows.Add(row);
				iap.purchaseItemDataList.Add(new PurchaseItemData { iOSProductId = "ios." + id, AndroidProductId = "an." + id, attackLvUpNum = 1, shopPurchaseItemContainer = row });
			}
			iap.enabled = false;
		});
		// Store prices arrive in the other order and are matched by product id.
		iap.SetStoreProductList(new List<StoreProductData> {
			new StoreProductData { productId = "an.attack1b", priceText = "￥360" },
			new StoreProductData { productId = "an.attack1", priceText = "¥1,200" },
		});
		Assert.Equal(new[] { "¥1,200", "￥360" }, rows.Select(r => r.priceText.text));

		// The iOS id doesn't count here, so attack stays at its start level 1; the two Android ids
		// raise it to 3.
		iap.PurchaseDone("ios.attack1");
		Assert.Equal(1, w.status.GetStatusLv("attack"));
		iap.PurchaseDone("an.attack1");
		iap.PurchaseDone("an.attack1b");
		Assert.Equal(3, w.status.GetStatusLv("attack"));
		// Price texts ¥1,200 and ￥360 are added as 1200 + 360 = 1560, and each product's buys are
		// counted under its id.
		Assert.Equal((1560, 1), (PlayerPrefs.GetInt("purchasePriceSum"), PlayerPrefs.GetInt("purchaseCount_an.attack1")));
	}
}

public class TrackerRules : FreshTest
{
	[Fact]
	public void BoughtItemsJsonHoldsOrderPricesAndOnlyTheItemNumbersSet()
	{
		var item = new Nex8Tracking.Item.Builder().SetName("gacha3").SetCode("c1").SetQuantity(2).SetUnitPrice(360).Build();
		// Order fields go in argument order; the item's unset strings are written empty, and its
		// quantity and price as numbers.
		Nex8Tracking.Tracker.Instance.BoughtItems("o-1", 720, 0, 0, 53.5, new List<Nex8Tracking.Item> { item });
		Assert.Equal("BoughtItems: {\"eo\": \"o-1\",\"ez\": 720,\"ed\": 0,\"ef\": 0,\"et\": 53.5,\"items\": [{\"ec1\": \"\",\"ec2\": \"\",\"ec3\": \"\","
			+ "\"en\": \"gacha3\",\"ew\": \"\",\"eu\": \"\",\"ei\": \"c1\",\"es\": \"\",\"ee\": \"\",\"ecy\": \"\",\"eq\": 2,\"eup\": 360}]}", Log.Last());
	}

	[Fact]
	public void MemberJsonAlwaysHasSexAndGenerationAndBirthOnlyWhenSet()
	{
		// A member with only an account id still has sx 0 but no gn or bt; the second member has
		// sx 2 and gn 20 from the enums.
		Nex8Tracking.Tracker.Instance.RegisteredMember(new Nex8Tracking.Member.Builder().SetAccountId("u1").Build());
		Nex8Tracking.Tracker.Instance.LoggedIn(new Nex8Tracking.Member.Builder().SetSex(Nex8Tracking.Member.Sex.Female).SetGeneration(Nex8Tracking.Member.Generation.Twenties).SetBirthTime(19900101).Build());
		Assert.Equal(new[] {
			"RegisteredMember: {\"sx\": 0,\"oc\": \"\",\"pf\": \"\",\"ac\": \"u1\"}",
			"LoggedIn: {\"sx\": 2,\"gn\": 20,\"bt\": 19900101,\"oc\": \"\",\"pf\": \"\",\"ac\": \"\"}",
		}, Log.TakeLast(2));
	}
}
