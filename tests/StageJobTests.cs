// One test per stage job, then the error paths a player meets on the stage. Each
// starts the game as the player does (scene start, routed to the stage by the saved levels), steps frames and
// taps, clicks and answers through the player's commands. Dates in the saves stand for time that has passed.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using NendUnityPlugin.AD;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestSetup;
using Object = UnityEngine.Object;

public abstract class StageTest : FreshTest, IDisposable
{
	/// <summary>
	/// Read once when the class is first used, so Dispose can put back the address the game ships
	/// with after a test has pointed the static Define field at a local port; otherwise that port
	/// would carry over into later tests.
	/// </summary>
	static readonly string defaultRoot = Define.SERVER_NOTICE_ROOT_URL;

	/// <summary>
	/// Runs after FreshTest's constructor, so the engine, saves and log are already fresh. It then
	/// empties the static records that the stubs keep across tests (shares, opened URLs, posted
	/// scores) and resets the billing and ad stubs.
	/// </summary>
	protected StageTest()
	{
		Share.History.Clear();
		Application.openedUrls.Clear();
		Social.scores.Clear();
		GoogleIAB.ResetForTest();
		NendAdInterstitial.ResetForTest();
		UnityAds.ResetForTest();
		ADGUnitySDKBanner.IsShown = false;
		// No notice server unless a test starts one: requests are refused at once.
		Define.SERVER_NOTICE_ROOT_URL = "http://127.0.0.1:" + FreePort() + "/";
	}

	/// <summary>
	/// StageTest lists IDisposable again, so xunit's Dispose call maps to this method rather than
	/// FreshTest's. The address is restored before base.Dispose, so it is back even if the base's
	/// check for engine exceptions fails the test.
	/// </summary>
	public new void Dispose()
	{
		Define.SERVER_NOTICE_ROOT_URL = defaultRoot;
		base.Dispose();
	}

	/// <summary>Starts the game on the saves with the given stage (0-based) due, and runs until the stage plays.</summary>
	protected static StageManager Stage(int stage, params string[] saves)
	{
		// Story level is the stage plus one: Stage(12) saves currentLevel_story=13 and
		// currentLevel_stage=12. The test's own saves come after these, and Play writes them in
		// order, so a repeated key takes its later value.
		Play(new[] { "currentLevel_story=" + (stage + 1), "currentLevel_stage=" + stage }.Concat(saves).ToArray());
		// Steps at most 30 s of frame time; the null check keeps the condition false until a
		// StageManager exists in the loaded scene.
		Assert.True(RunUntil(() => The<StageManager>()?.state == StageManager.STATE.NORMAL));
		Player.Host.Frame();
		return The<StageManager>();
	}

	/// <summary>Starts again on the saves so far, as the next launch does.</summary>
	protected static void Relaunch(params string[] saves)
	{
		// Play does not clear the stored saves, so everything written so far stays and the given
		// saves are written on top before the restart.
		Play(saves);
		Assert.True(RunUntil(() => The<StageManager>()?.state == StageManager.STATE.NORMAL));
		Player.Host.Frame();
	}

	/// <summary>Runs frames until the condition holds while a real request is in flight (at most 10 s of real time).</summary>
	protected static bool Await(Func<bool> done)
	{
		// Counts wall-clock time, unlike RunUntil, which adds fixed frame steps without sleeping.
		// The local HTTP requests finish on real time however many frames run.
		var clock = Stopwatch.StartNew();
		while (!done() && clock.ElapsedMilliseconds < 10000) Player.Host.Frame();
		// Checked once more after the loop, so a condition met on the last frame still counts.
		return done();
	}

	protected static T The<T>() where T : Object => Object.FindObjectOfType<T>();
	/// <summary>
	/// First throws if no scene object has the name, so a missing object fails the test at the
	/// lookup.
	/// </summary>
	protected static GameObject Go(string name) => Engine.SceneObjects.First(g => g.name == name);
	protected static string Shown(string name) => Go(name).GetComponent<Text>().text;
	/// <summary>
	/// The true argument includes inactive children, so a slot's text is found even while it is
	/// hidden.
	/// </summary>
	protected static string Child(string parent, string name) => Go(parent).GetComponentsInChildren<Text>(true).First(t => t.name == name).text;
	protected static int Saved(string key) => PlayerPrefs.GetInt(key);
	protected static void Do(params string[] commands) { foreach (var c in commands) Player.Host.Run(c); }
	protected static bool Logged(string line) => Log.Contains(line);
	protected static string LastBgm() => Log.Last(l => l.StartsWith("BGM "));
	/// <summary>
	/// Local time minus the given seconds, in the saves' date format; at 12:00:00.000, Ago(100)
	/// gives "11:58:20.000" on the same day.
	/// </summary>
	protected static string Ago(int seconds) => DateTime.Now.AddSeconds(-seconds).ToString("yyyy/MM/dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
	/// <summary>
	/// Counts every scene object whose layer number is at or above the "ball" layer.
	/// </summary>
	protected static int Pops() => Engine.SceneObjects.Count(g => g.layer >= LayerMask.NameToLayer("ball"));
	/// <summary>
	/// The first-boot test leaves Quiet out and gets the 60 balls and 10 coins, and the opening
	/// test leaves Resumed out and plays the start effect; the others add these to skip both.
	/// </summary>
	protected const string Quiet = "firstBootFlag=1", Resumed = "stageInitFlag=1";

	protected static int FreePort()
	{
		// Port 0 lets the system pick an unused loopback port, which is read back and released.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	/// <summary>A copy of stubs/notice-server whose notices name the image on this port, not the README's 8765, and
	/// whose first link carries a query of its own.</summary>
	protected static string NoticeServerFolder(int port)
	{
		var dir = new DirectoryInfo(AppContext.BaseDirectory);
		while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "notice-server"))) dir = dir.Parent;
		// Copies into the data folder so the stub's own files are never rewritten.
		var copy = Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "notice-server")).FullName;
		foreach (var f in Directory.GetFiles(Path.Combine(dir.FullName, "stubs", "notice-server"))) File.Copy(f, Path.Combine(copy, Path.GetFileName(f)));
		var index = Path.Combine(copy, "index.html");
		File.WriteAllText(index, File.ReadAllText(index).Replace("127.0.0.1:8765/", "127.0.0.1:" + port + "/").Replace("news/1", "news?no=1&from=app"));
		return copy;
	}
}

public class StageJobTests : StageTest
{
	[Fact]
	public void StageStartPlaysTheEffectFillsTheGaugeAndResumingKeepsTheSavedHp()
	{
		// Has no Resumed, so the start effect plays; loopCount=1 is shown as the second loop.
		Play("currentLevel_story=13", "currentLevel_stage=12", "loopCount=1", Quiet);
		Assert.True(RunUntil(() => The<StageManager>()?.state == StageManager.STATE.START_EFFECT_WAITING));
		Assert.Equal(0, The<HpManager>().hpBar.value);
		Assert.True(RunUntil(() => Engine.SceneObjects.Any(g => g.name == "charaPopEffect(Clone)")));
		// The gauge fills from 0 to 1 within 3 s while the state is still START_EFFECT_WAITING, as
		// the next assertion checks.
		Assert.True(RunUntil(() => The<HpManager>().hpBar.value == 1, 3));
		Assert.Equal(StageManager.STATE.START_EFFECT_WAITING, The<StageManager>().state);
		Assert.True(RunUntil(() => The<StageManager>().state == StageManager.STATE.NORMAL));
		Assert.Equal(Shown("hpMaxText"), Shown("hpCurrentText"));
		Assert.Equal(("はぐれ魔神ポポ", "13", true, false), (Shown("charaName"), Shown("charaNameNum"), Go("CharaNameTextPanel").activeSelf, Go("charaNameImage").activeSelf));
		Assert.Equal("2周目", Shown("loopText"));
		Assert.Contains("BGM play: main", Log);

		// The saved HP replaces the full gauge, and the bar shows its fraction as under 0.01.
		Relaunch("currentHpString=5000");
		Assert.Equal("5000", Shown("hpCurrentText"));
		Assert.True(The<HpManager>().hpBar.value < 0.01f);
	}

	[Fact]
	public void TappedBallsHitTheBossWithAttackPlusItemsAndTheComboTakesHp()
	{
		// Two balls, attack level 3 and two of item 1; the two taps must bring HP down to 38 with
		// a combo of 12.
		Stage(0, Quiet, "alreadyPopNum_ball_normal=2", "statusLvSaveKey_attack=3", "itemHaveNum_1=2");
		Do("touch ball", "touch ball");
		Assert.True(RunUntil(() => PlayerPrefs.GetString("currentHpString") == "38", 5));
		Assert.Equal((12m, "12"), (HighScore.Get(), Shown("highScoreText")));
		Assert.Equal("12", Shown("damageTextLast"));
	}

	[Fact]
	public void DefeatedBossPaysItsRewardRaisesTheStageAndNextGoesToTheStory()
	{
		// Makes the one-in-ten review roll come out, so the review dialog is expected after the
		// clear.
		UnityEngine.Random.source = new FirstRandom();
		var stage = Stage(0, Quiet, "alreadyPopNum_ball_normal=1", "statusLvSaveKey_attack=10");
		Do("touch ball");
		Assert.True(RunUntil(() => stage.stageClearButtonBox.activeSelf, 15));
		// Clearing stage 0 pays 100 and saves the stage index as 1.
		Assert.Equal((100m, 1), (GameMoney.Get(), Saved("currentLevel_stage")));
		Assert.True(RunUntil(() => Shown("deadRewardText") == "100", 2));
		Assert.Equal(Define.REVIEW_DIALOG_TITLE, DialogManager.Instance.Current?.title);
		// "yes" answers the review dialog, which stores reviewFlag under the bundle version; LINE
		// sharing opens the share URL.
		Do("yes", "click stageClearLineButton");
		Assert.Equal(1, Saved("reviewFlag" + Define.BUNDLE_VERSION));
		Assert.Contains(Define.SHARE_URL, Application.openedUrls);
		Assert.StartsWith("第1の魔神を殺害完了", Share.Last.text);
		Do("click stageClearNextButton");
		Assert.True(RunUntil(() => Application.loadedLevelName == "story", 2));
	}

	[Fact]
	public void FirstBootPopsSixtyBallsAndTenCoinsTimeAddsUpToEightyAndTheNextLaunchRestoresThem()
	{
		// No Quiet, so first boot pops 60 balls and 10 coins: 70 objects.
		Stage(0);
		Run(0.1f);
		Assert.Equal((60, 10, 70), (Saved("alreadyPopNum_ball_normal"), Saved("alreadyPopNum_coin"), Pops()));
		// Backdating the last pop by 100 s lets the pop timer add items, up to 80 in all.
		PlayerPrefs.SetString("popDateSaveKey", Ago(100));
		Run(0.1f);
		Assert.Equal((80, 80), (The<PopManager>().GetPopItemNum(), Pops()));
		// The next launch rebuilds the same 80 from the saved counts.
		Relaunch();
		Run(0.1f);
		Assert.Equal(80, Pops());
	}

	[Fact]
	public void ATappedCoinFliesToTheCounterAndAddsTheMoneyRate()
	{
		// Money rate level 3 means one coin adds 3 to the money.
		Stage(0, Quiet, Resumed, "alreadyPopNum_coin=1", "statusLvSaveKey_moneyRate=3");
		Do("touch coin");
		Assert.Equal(0, Saved("alreadyPopNum_coin"));
		Assert.True(RunUntil(() => GameMoney.Get() == 3, 3));
		Assert.True(RunUntil(() => Shown("moneyText") == "3", 1));
	}

	[Fact]
	public void ATappedItemFliesToTheButtonAndIsOwnedWithItsAttack()
	{
		Stage(0, Quiet, Resumed, "alreadyPopNum_item_7=1");
		Do("touch item");
		Assert.True(RunUntil(() => Saved("itemHaveNum_7") == 1, 5));
		Assert.Equal(("+20", "20", 0), (Shown("ItemAttackAddText"), Shown("ItemAttackSumText"), Saved("alreadyPopNum_item_7")));
		Assert.True(Go("ItemNewIcon").activeSelf);
		Assert.Equal(20m, The<ItemManager>().GetItemAttackNum());
	}

	[Fact]
	public void FeverGaugeFillsByTheSecondThenFeverPopsFastAndEndsAfterItsTime()
	{
		// 100 fever points updated 5 s ago; the pattern accepts 01:14 or 01:15 left in case a
		// second ticks.
		Stage(0, Quiet, Resumed, "feverPoint=100", "feverGaugeUpdateDate=" + Ago(5));
		var fever = The<FeverManager>();
		Run(0.1f);
		Assert.Matches("^あと01:1[45]で回復$", Shown("feverStatusText"));
		// Backdating by 100 s fills the gauge, enabling the fever button within a second.
		PlayerPrefs.SetString("feverGaugeUpdateDate", Ago(100));
		Assert.True(RunUntil(() => fever.feverButton.interactable, 1));
		Assert.True(Go("feverOkText").activeSelf);
		Do("click feverButton");
		Assert.True(RunUntil(() => fever.isFeverMode() && Logged("BGM play: fever"), 3));
		Assert.Contains(Engine.SceneObjects, g => g.name == "ShatteredParts_0");
		PlayerPrefs.SetString("popDateSaveKey", Ago(5));
		Run(0.1f);
		Assert.True(Pops() >= 10);
		int before = Pops();
		var clock = Stopwatch.StartNew();
		// Pops during fever follow wall time, so this loop sleeps 15 ms per frame for 1.5 s.
		while (clock.ElapsedMilliseconds < 1500) { Player.Host.Frame(); System.Threading.Thread.Sleep(15); }
		// The upper bound is the elapsed seconds over the fever pop interval; with a 0.5 s
		// interval, 1.5 s allows at most 3 new pops.
		Assert.InRange(Pops() - before, 1, (int)(clock.Elapsed.TotalSeconds / The<PopManager>().FEVER_POP_INTERVAL_SEC));
		// A fever start 31 s ago must end fever within one frame-second; afterwards the bar's max
		// is 180 and the main music returns.
		PlayerPrefs.SetString("feverStartDate", Ago(31));
		Assert.True(RunUntil(() => !fever.isFeverMode(), 1));
		Assert.Equal(180, fever.feverBar.maxValue);
		Assert.True(RunUntil(() => LastBgm() == "BGM play: main", 1));
	}

	[Fact]
	public void ShopOpensWithItsMusicBuysALevelAndShowsAnAdOnClosing()
	{
		// 25 money lights the purchase badge, as attack level 1 costs 20.
		Stage(0, Quiet, Resumed, "gameMoneyString=25");
		var badge = Go("shopCanPurchaseBadge");
		Assert.True(badge.activeSelf);
		Do("click shopButton");
		Assert.Equal(("Lv 1", "1→2", "20"), (Shown("attackLvText"), Shown("attackSubText"), Shown("attackBuyButtonText")));
		Assert.False(Go("moneyRateBuyButton").GetComponent<Button>().interactable);
		Assert.True(RunUntil(() => Logged("BGM play: shop"), 1));
		Do("click attackBuyButton");
		// 25 minus 20 leaves 5, too little for anything, so the badge goes out.
		Assert.Equal((5m, 2, "Lv 2"), (GameMoney.Get(), Saved("statusLvSaveKey_attack"), Shown("attackLvText")));
		Assert.True(RunUntil(() => !badge.activeSelf, 1));
		Do("click shopCloseButton");
		// Closing the shop shows one interstitial, and the panel hides within a second.
		Assert.True(RunUntil(() => NendAdInterstitial.ShowCount == 1 && !Go("shopPanel").activeSelf, 1));
		Assert.True(RunUntil(() => LastBgm() == "BGM play: main", 1));
	}

	[Fact]
	public void APaidPurchaseShowsItsGainAndPriceRaisesTheLevelsAndIsCounted()
	{
		// Marks this SKU paid in the billing stub, so the purchase goes through at once.
		GoogleIAB.MarkPaidForTest("attack_lvup3");
		Stage(12, Quiet, Resumed);
		Do("click ItemButton", "click ItemTab4");
		Assert.Equal(("1→7", "¥120"), (Shown("PurchaseSub0a"), Shown("PurchasePrice0")));
		Do("click PurchaseButton0");
		// The purchase raises the saved attack level to 4, counts one purchase of the SKU and adds
		// its price of 120 to the sum.
		Assert.Equal((4, 1, 120), (Saved("statusLvSaveKey_attack"), Saved("purchaseCount_" + "attack_lvup3"), Saved("purchasePriceSum")));
		Assert.False(Go("LoadingCanvas").activeSelf);
	}

	[Fact]
	public void ThreeDrawGachaGivesARarityThreeFirstShowsNewResultsSharesAndCloses()
	{
		// Paid stub for the three-draw gacha.
		GoogleIAB.MarkPaidForTest("gacha3");
		Stage(12, Quiet, Resumed);
		Do("click ItemButton", "click ItemTab4", "click PurchaseButton4");
		// Exactly three items owned across ids 1 to 15 after the draw.
		Assert.Equal(3, Enumerable.Range(1, 15).Sum(id => Saved("itemHaveNum_" + id)));
		// The id of the first drawn item is read from its "getItemId:" log line.
		int first = int.Parse(Log.First(l => l.StartsWith("getItemId:")).Substring("getItemId:".Length));
		Assert.Equal(3, The<ItemManager>().GetItemMasterData(first).rarity);
		Assert.True(RunUntil(() => Go("GachaResultButtons").activeSelf, 15));
		// All three results are new, as nothing was owned before.
		Assert.Equal(3, Engine.SceneObjects.Count(g => g.name == "NewImage" && g.activeSelf));
		Do("click GachaLine");
		Assert.StartsWith("ガチャで『", Share.Last.text);
		Do("click GachaClose");
		Assert.False(Go("GachaResultCanvas").activeSelf);
		// Closing removes the dark overlay clone too.
		Assert.DoesNotContain(Engine.SceneObjects, g => g.name == "blackFilter(Clone)");
	}

	[Fact]
	public void ItemPanelListsTabsAndShowsDetailHintUrlAndCollectionShare()
	{
		// Item 11 is owned twice and flagged new, so the item button shows its new icon until the
		// detail is opened.
		Stage(12, Quiet, Resumed, "itemHaveNum_11=2", "itemNewState_11=1");
		Assert.True(Go("ItemNewIcon").activeSelf);
		Do("click ItemButton");
		// Collection rate and attack sum come from that single owned item.
		Assert.Equal(("6.7%", "400"), (Shown("ItemCompPerText"), Shown("ItemAttackSumText")));
		Assert.Contains(Engine.SceneObjects, g => g.name == "ItemSlot1");
		Do("click ItemTab2");
		Assert.Equal(("黄金のたまご", "x 2"), (Child("ItemSlot11", "ItemContainerTitle"), Child("ItemSlot11", "ItemContainerHaveNum")));
		Do("click ItemSlot11");
		Assert.Equal(("黄金のたまご", "（合計+400)"), (Shown("ItemDetailTitle"), Shown("ItemDetailParamSum")));
		Assert.False(Go("ItemNewIcon").activeSelf);
		Do("click ItemDetailUrl", "click ItemDetailClose", "click ItemTab3", "click ItemSlot14");
		// Only the detail link was opened; the hint slot opens a panel instead.
		Assert.Equal("https://example.com/tamago", Application.openedUrls.Single());
		Assert.True(Go("ItemHintPanel").activeSelf);
		Do("click ItemHintClose", "click ItemPanelLine");
		Assert.StartsWith("アーティファクト攻撃力400\nアーティファクト収集率6.7%", Share.Last.text);
	}

	[Fact]
	public void ConfigSavesAndAppliesItsTogglesAndOffersTheLeaderboard()
	{
		Stage(0, Quiet, Resumed);
		Do("click configButton");
		Assert.True(Go("configPanel").activeSelf && Go("gameCenterButton").activeSelf);
		int stops = Log.Count(l => l == "BGM stop");
		// Each toggle saves 1; BGM turned off logs one more "BGM stop".
		Do("toggle bgmToggle", "toggle seToggle", "toggle notificationToggle");
		Assert.Equal((1, 1, 1), (Saved("config_BGM"), Saved("config_SE"), Saved("config_NOTIFICATION")));
		Assert.Equal(stops + 1, Log.Count(l => l == "BGM stop"));
		Do("pause");
		// With notifications toggled to 1, pausing schedules nothing, so 1 means off.
		Assert.Empty(SA_Singleton<AndroidNotificationManager>.Instance.scheduled);
		Do("click gameCenterButton", "click configCloseButton");
		Assert.Contains("[Social] leaderboards:", Log);
		Assert.True(RunUntil(() => !Go("configPanel").activeSelf, 1));
	}

	[Fact]
	public void BestComboIsShownSentToTheLeaderboardAndItsRankShownInTurn()
	{
		// 50 HP with attack level 3: one tap must give a best combo of 4.
		Stage(0, Quiet, Resumed, "alreadyPopNum_ball_normal=1", "statusLvSaveKey_attack=3", "currentHpString=50");
		Do("touch ball");
		Assert.True(RunUntil(() => HighScore.Get() == 4, 3));
		Assert.Equal("4", Shown("highScoreText"));
		Assert.True(Go("highScoreUpdateImage").activeSelf);
		// Waits up to 12 s for the score to reach the Social stub.
		Assert.True(RunUntil(() => Social.scores.ContainsKey(Define.LEADERBOARD_ID), 12));
		Assert.Equal(4, Social.scores[Define.LEADERBOARD_ID]);
		// Once the rank arrives, it takes the high score's place.
		Assert.True(RunUntil(() => Go("rankContainer").activeSelf, 5));
		Assert.Equal("rank 1", Shown("rankText"));
		Assert.False(Go("highScoreContainer").activeSelf);
	}

	[Fact]
	public void AStageStartDialogShowsItsAnswerIsSavedAndItsActionRuns()
	{
		// Stage 1 without Resumed shows the tutorial fever dialog at stage start.
		Stage(1, Quiet);
		Assert.True(RunUntil(() => The<SpecialDialogManager>().isDialogShowing, 1));
		Assert.StartsWith("フィーバーゲージをMAXにしたよ", Shown("tutorial_fever_message"));
		Do("click tutorial_fever_yes");
		// Answering yes saves 1 and fills the fever gauge to 180.
		Assert.Equal((1, 180), (Saved("specialDialogResult_tutorial_fever"), Saved("feverPoint")));
		Assert.Equal("フィーバーゲージが\nMAXになりました！", DialogManager.Instance.Current?.title);
		Assert.False(The<SpecialDialogManager>().isDialogShowing);
	}

	[Fact]
	public void NoticesAndAdSettingsComeFromTheNoticeServer()
	{
		int port = FreePort();
		// Serves the copied folder with Python's http.server on a free port; -u keeps its output
		// unbuffered, so the listening line can be read.
		var server = Process.Start(new ProcessStartInfo("python3", "-u -m http.server " + port + " --bind 127.0.0.1 --directory " + NoticeServerFolder(port))
			{ RedirectStandardOutput = true, RedirectStandardError = true });
		try
		{
			server.StandardOutput.ReadLine(); // "Serving HTTP on ..." once it listens
			// Set before the stage starts, so the game's requests go to this server; Dispose
			// restores the shipped address.
			Define.SERVER_NOTICE_ROOT_URL = "http://127.0.0.1:" + port + "/";
			Stage(0, Quiet, Resumed);
			// Waits in real time for the notice dialog, the banner and the Unity Ads id, all fed
			// by the server's files.
			Assert.True(Await(() => Engine.SceneObjects.Any(g => g.name == "ServerNoticeDialog(Clone)") && ADGUnitySDKBanner.IsShown && UnityAds.GameId != null));
			Assert.Equal("いつも遊んでくれてありがとう！新しいお知らせです。", Shown("NoticeTextNoImage"));
			Assert.False(Go("NoticeTextWithImage").activeSelf);
			Assert.Equal(("notice-server-nend-api-key", "notice-server-unityads-id", "notice-server-adg-id"),
				(NendAdInterstitial.LastApiKey, UnityAds.GameId, ADGUnitySDKBanner.AndroidLocationID));
			Do("click NoticeYes");
			// The link with its query is percent-encoded into link_url under the notice root's
			// article_click.
			Assert.Equal(Define.SERVER_NOTICE_ROOT_URL + "article_click?id=1&link_url=https%3A%2F%2Fexample.com%2Fnews%3Fno%3D1%26from%3Dapp", Application.openedUrls.Last());
			Assert.Equal(1, Saved("specialDialogResult_serverNoticeDataId_1"));
			// The next launch shows the notice with an image, whose 64-pixel sprite loads over
			// real time.
			Relaunch();
			Assert.True(Await(() => Engine.SceneObjects.Any(g => g.name == "ServerNoticeDialog(Clone)")));
			Assert.Equal("画像つきのお知らせです。", Shown("NoticeTextWithImage"));
			Assert.True(Await(() => Go("NoticeImage").GetComponent<Image>().sprite?.rect.width == 64));
			Assert.False(Go("NoticeTextNoImage").activeSelf);
		}
		finally
		{
			// Kill and wait run even when an assertion throws, so the server never outlives the
			// test.
			server.Kill();
			server.WaitForExit();
		}
	}

	[Fact]
	public void BannerHidesAroundFeverAndInterstitialsComeEveryOtherRequestOncePerResume()
	{
		// Stage 2 with 4 balls and 400 HP, so the four taps leave the boss standing.
		Stage(2, Quiet, Resumed, "alreadyPopNum_ball_normal=4", "currentHpString=400");
		Assert.True(Await(() => Engine.SceneObjects.Any(g => g.name == "NendAdBanner(Clone)" && g.GetComponent<NendAdBanner>().isShown)));
		var banner = Go("NendAdBanner(Clone)").GetComponent<NendAdBanner>();
		int[] shown = new int[4];
		// After each tap the interstitial count is recorded; a pause and resume come before the
		// third and fourth taps, and the counts must read 1, 1, 1, 2.
		for (int i = 0; i < 4; i++)
		{
			if (i > 1) Do("pause", "resume");
			Do("touch ball");
			Run(2.5f);
			shown[i] = NendAdInterstitial.ShowCount;
		}
		Assert.Equal(new[] { 1, 1, 1, 2 }, shown);
		// A 200 s backdate fills the fever gauge.
		PlayerPrefs.SetString("feverGaugeUpdateDate", Ago(200));
		Assert.True(RunUntil(() => The<FeverManager>().isFeverGaugeMax(), 1));
		Do("click feverButton");
		// The banner hides at once on fever and is back within 3 s.
		Assert.False(banner.isShown);
		Assert.True(RunUntil(() => banner.isShown, 3));
	}

	[Fact]
	public void StageAndHintSharesCarryTheirTextsAndScreenshots()
	{
		Stage(12, Quiet, Resumed, "loopCount=1");
		// The LINE share is recorded at once; the Twitter share comes some frames later with its
		// screenshot.
		Do("click StageShareLine", "click StageShareTwitter");
		Assert.StartsWith("2周目の第13の魔神を殺害中", Share.History[0].text);
		Assert.True(RunUntil(() => Share.History.Count == 2, 1));
		Assert.Equal(("twitter", true), (Share.Last.channel, Share.Last.imageExists));
		Do("click ItemButton", "click ItemTab3", "click ItemSlot14", "click ItemHintTwitter");
		Assert.True(RunUntil(() => Share.History.Count == 3, 1));
		Assert.StartsWith("この謎、解けますか", Share.Last.text);
		Assert.True(Share.Last.imageExists);
	}

	[Fact]
	public void PausingSchedulesTheFeverAndDailyRemindersUnlessTurnedOffAndResumingClearsThem()
	{
		// 100 of 180 points, so the fever reminder is due in about 80 s.
		Stage(0, Quiet, Resumed, "feverPoint=100");
		var notices = SA_Singleton<AndroidNotificationManager>.Instance;
		Do("pause");
		Assert.Equal(1 + Define.RETURN_NOTICE_MESSAGES.Length, notices.scheduled.Count);
		Assert.Equal(Define.FEVER_NOTICE_MESSAGE, notices.scheduled[0].message);
		Assert.InRange(notices.scheduled[0].seconds, 79, 80); // 180 - 100 points, a second may tick meanwhile
		// The last return reminder comes after 14 days, 1,209,600 s.
		Assert.Equal(14 * 86400, notices.scheduled.Last().seconds);
		Do("resume");
		Assert.Empty(notices.scheduled);
		// 1 turns notifications off, so the next pause schedules none.
		PlayerPrefs.SetInt("config_NOTIFICATION", 1);
		Do("pause");
		Assert.Empty(notices.scheduled);
	}

	// ---- error paths ----

	[Fact]
	public void ShopSaysNotEnoughMoneyWhenTheBalanceFellSinceItOpened()
	{
		Stage(0, Quiet, Resumed, "gameMoneyString=25");
		Do("click shopButton");
		// The balance drops to 10 while the shop is open, so buying is checked against the money
		// at the time of the click.
		GameMoney.Set(10);
		Do("click attackBuyButton");
		Assert.Equal("所持金が足りません", DialogManager.Instance.Current?.title);
		// Nothing is taken or raised on refusal.
		Assert.Equal((10m, 1), (GameMoney.Get(), Saved("statusLvSaveKey_attack")));
	}

	[Fact]
	public void AnUnpaidPurchaseFailsWithADialogAndGivesNothing()
	{
		// The SKU is listed at ¥240 but not marked paid, so the stub fails the purchase.
		GoogleIAB.AddSkuForTest("money_lvup3", "¥240");
		Stage(12, Quiet, Resumed);
		Do("click ItemButton", "click ItemTab4", "click PurchaseButton1");
		Assert.Equal("購入に失敗しました", DialogManager.Instance.Current?.title);
		Assert.Equal((1, 0), (Saved("statusLvSaveKey_moneyRate"), Saved("purchaseCount_" + "money_lvup3")));
		// The loading overlay is hidden again after the failure.
		Assert.False(Go("LoadingCanvas").activeSelf);
	}

	[Fact]
	public void WithoutTheNoticeServerNoNoticeShowsAndAdsUseTheBuiltInIds()
	{
		Stage(0, Quiet, Resumed);
		// the three requests (ad ids, banner type, notices) each log their failure
		Assert.True(Await(() => Log.Count(l => l == "Connection refused") == 3));
		Run(1);
		// One more second lets the banner appear without server settings.
		Assert.True(Go("NendAdBanner(Clone)").GetComponent<NendAdBanner>().isShown);
		// With no server ids, the interstitial key and the Unity Ads id must each be one of two
		// built-in values.
		Assert.Contains(NendAdInterstitial.LastApiKey, new[] { Define.NEND_INT_API_KEY_1, Define.NEND_INT_API_KEY_2 });
		Assert.Contains(UnityAds.GameId, new[] { Define.UNITYADS_ID_1, Define.UNITYADS_ID_2 });
		Assert.DoesNotContain(Engine.SceneObjects, g => g.name == "ServerNoticeDialog(Clone)");
	}

	/// <summary>Draws the lowest number every time: the one-in-ten review prompt comes at once.</summary>
	class FirstRandom : System.Random
	{
		/// <summary>
		/// Seeded as in Fresh; only Next(int, int) is overridden, so the other draws still come
		/// from the seeded base.
		/// </summary>
		public FirstRandom() : base(1) { }
		public override int Next(int minValue, int maxValue) => minValue;
	}
}
