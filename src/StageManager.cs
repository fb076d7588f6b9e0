/*
 * Runs the stage scene. Awake caches the scene's managers, and Start uses the saved stageInitFlag
 * to choose between a fresh stage (refill HP, play the character pop-in, then common init) and a
 * resumed one (common init only). A small state machine controls play: NORMAL allows taps, HP_ZERO
 * makes Update start the clear sequence once, and PLAY_STORY makes Update load scene_manager. The
 * clear sequence closes overlays, plays the defeat and reward animations, credits the clear money
 * and saves the level-up. Pausing schedules local notifications and resuming clears them.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class StageManager : MonoBehaviour {

	/// <summary>
	/// Stage flow states. Only NORMAL lets taps reach the character, and Update acts only on
	/// HP_ZERO and PLAY_STORY.
	/// </summary>
	public enum STATE {
		NONE,
		START_EFFECT_WAITING,
		NORMAL,
		FEVER_START_WAITING,
		HP_ZERO,
		HP_ZERO_WAITING,
		PLAY_STORY,
		LOOP_EFFECT_WAITING,
	}
	public STATE state { get; set; }

	// inspectorからセットするprefab
	public Text deadRewardText;
	public GameObject charaPopEffectPrefab;
	public GameObject displayNamePopEffectPrefab;
	public GameObject moneyUiCanvas;
	public GameObject moneyText;
	public GameObject stageClearButtonBox;
	public GameObject stageClearLineButton;
	public GameObject stageClearTwitterButton;
	public GameObject stageClearNextButton;
	public GameObject tapCoverCanvas;
	public GameObject loopTextContainer;
	public Text loopText;

	// キャッシュ用コンポーネント
	HpManager hpManager;
	FeverManager feverManager;
	PopManager popManager;
	SpecialDialogManager specialDialogManager;
	LevelManager levelManager;
	LevelDesignManager levelDesignManager;
	DamageManager damageManager;
	ShopManager shopManager;
	ItemPanelManager itemPanelManager;
	ConfigPanelManager configPanelManager;


	private string stageInitFlagSaveKey = "stageInitFlag";

	/// <summary>
	/// Looks up each manager once. Unity runs Awake on the scene's objects before any Start, so
	/// Start and later calls can use these fields.
	/// </summary>
	void Awake () {
		hpManager = FindObjectOfType<HpManager>();
		feverManager = FindObjectOfType<FeverManager>();
		popManager = FindObjectOfType<PopManager>();
		specialDialogManager = FindObjectOfType<SpecialDialogManager>();
		levelManager = FindObjectOfType<LevelManager>();
		levelDesignManager = FindObjectOfType<LevelDesignManager>();
		damageManager = FindObjectOfType<DamageManager>();
		shopManager = FindObjectOfType<ShopManager>();
		itemPanelManager = FindObjectOfType<ItemPanelManager>();
		configPanelManager = FindObjectOfType<ConfigPanelManager>();
	}

	void Start () {
		tapCoverCanvas.SetActive(false);
		loopTextContainer.SetActive(false);

		//セーブデータがgameInitの状態（＝初プレイorデータ引き継ぎorゲーム最初から）の時以外は、基本の処理を飛ばす
		bool isSetHpMax = false;
		// True when the flag is not set. A 0 in PlayerPrefs means the last stage was cleared or
		// never begun, so this is a fresh stage.
		if (!GetStageInitFlag() == true ) {
			isSetHpMax = true;

			//stageInitフラグを立てる
			SetStageInitFlag(true);

			// A negative stage index skips the pop-in effect but still runs the same init and
			// stage-start dialog check.
			if (levelManager.getCurrentLevelStage() >= 0) {
				StartCoroutine(PlayStageStartEffect(() => {
					StageCommonInit(isSetHpMax);
					specialDialogManager.CheckStageStartTiming();
				}));
			}else{
				StageCommonInit(isSetHpMax);
				specialDialogManager.CheckStageStartTiming();
			}
		} else {
			// Resumes a stage in the middle of a fight: HP is not refilled and only the server
			// notice is checked.
			StageCommonInit(isSetHpMax);
			specialDialogManager.CheckServerNotice();
		}
	}

	private void StageCommonInit (bool isSetHpMax) {
		// isSetHpMax is true only on a fresh stage.
		hpManager.InitHpData(isSetHpMax);

		AudioManager.Instance.PlayBgm(GetMainBgmName());

		// ステージ用ループ演出（ループ回数が二周目以上なら）
		int loopCount = levelManager.getLoopCount();
		// The label shows one more than the stored value, so loopCount 1 displays as 2周目.
		if (loopCount > 0) {
			loopText.text = (loopCount + 1).ToString() + "周目";
			loopTextContainer.SetActive(true);
		}

		// NORMAL is set last, so taps stay blocked until HP and BGM are ready.
		state = STATE.NORMAL;


	}

	void Update () {
		switch (state) {
		case STATE.NORMAL:
			break;
		case STATE.HP_ZERO:
			// Switching to HP_ZERO_WAITING in the same frame stops the clear coroutine from being
			// started again on the next Update.
			StartCoroutine(PlayStageClearEffect());
			state = STATE.HP_ZERO_WAITING;
			break;
		case STATE.PLAY_STORY:
			FindObjectOfType<AdManager>().HideBanner();
			AudioManager.Instance.StopBgm();

			// The state stays PLAY_STORY, so these calls repeat every frame until the scene
			// changes.
			Application.LoadLevel("scene_manager");
			break;
		}
	}

	/// <summary>
	/// Offers a store review once per bundle version, with a 1 in 10 chance, because
	/// Random.Range(0, 10) on ints returns 0 to 9. The flag is set only when the player agrees, so
	/// a refusal leaves it at 0 and the offer can appear on a later clear.
	/// </summary>
	private void showReviewDialog() {
		// 最新版で一度もレビューを示したことなかったら
		string reviewFlagName = "reviewFlag" + Define.BUNDLE_VERSION;
		if (PlayerPrefs.GetInt(reviewFlagName) == 0) {
			// 10%の確率で表示する。
			if (UnityEngine.Random.Range(0, 10) == 0) {
				DialogManager.Instance.SetLabel(Define.DIALOG_SELECT_TEXT_1, Define.DIALOG_SELECT_TEXT_2, Define.DIALOG_SELECT_TEXT_3);
				DialogManager.Instance.ShowSelectDialog(Define.REVIEW_DIALOG_TITLE, Define.REVIEW_DIALOG_BODY, (result) => {
					if (result) {
						// レビューを表示したフラグを立てる
						PlayerPrefs.SetInt(reviewFlagName, 1);
						
						string url = Define.STORE_URL;
						Application.OpenURL(url);
					}
				});
			}
		}
	}

	/// <summary>
	/// The order of steps matters. Fever, dialogs and panels are forced shut so nothing shows over
	/// the defeat animation. Then the screenshot is scheduled, the character is hidden, and the
	/// coroutine waits each frame until the dead animation ends.
	/// </summary>
	private IEnumerator PlayStageClearEffect () {
		// フィーバー強制終了
		feverManager.ForceFeverEnd();

		// 特殊ダイアログを強制終了
		specialDialogManager.ForceEndSpecialDialog();

		// ショップを強制的に非表示
		shopManager.forceHideShop();
		// アイテムパネルを非表示
		itemPanelManager.forceHide();

		// コンフィグパネルを非表示
		configPanelManager.forceHide();

		// 音楽を止める
		AudioManager.Instance.StopBgm();

		// 広告表示中の場合は強制的にクローズ
		NendUnityPlugin.AD.NendAdInterstitial.Instance.Dismiss();

		//------- 撃破演出スタート

		string shareImagePath = null;
		// The capture runs six seconds later, so shareImagePath stays null until then. The Twitter
		// listener reads the variable when it is tapped, not when it is added.
		TakeBossRectScreenShot((string path) => {
			shareImagePath = path;
		});


	// チャラ消し
		damageManager.HideChara();

		GameObject deadEffectObj = (GameObject)Instantiate(levelDesignManager.GetDeadAnimationPrefab());
		Animation deadEffectAnimation = deadEffectObj.GetComponent<Animation>();

		// 敵爆発アニメーションの終了待ち
		while (!deadEffectAnimation.IsAnimationEnd()) {
			yield return null;
		}

		// 撃破報酬プレハブを取得する
		GameObject deadRewardEffectPrefab = levelDesignManager.GetDeadRewardAnimationPrefab();


		// Without a reward prefab the stage still levels up and goes straight to the story, with
		// no money and no buttons.
		if (deadRewardEffectPrefab == null) {
			// 撃破報酬プレハブがなければ報酬なし
			// データのセーブ等
			ExecStageClearSave();

			// プレイ中ストーリーへ遷移
			state = STATE.PLAY_STORY;

		} else {
			//　撃破報酬エフェクト発動
			GameObject deadRewardEffectObj = (GameObject)Instantiate(deadRewardEffectPrefab);
			Animation animation = deadRewardEffectObj.GetComponent<Animation>();
			
			// 撃破報酬アニメーションの終了待ち
			while (!animation.IsAnimationEnd()) {
				yield return null;
			}

			// アニメーションが終了したら、お金UI発動

			// 数字のカウントアップを行うスクリプトをもつオブジェクトのSortingLayerをmoney_uiにする
			Canvas canvas = moneyUiCanvas.GetComponent<Canvas>();
			canvas.sortingLayerName = "money_ui";
			GameMoneyText gameMoneyText = moneyText.GetComponent<GameMoneyText>();
			// 即数値更新を防ぐ
			gameMoneyText.SetDuration(1f);

			decimal addMoney = levelDesignManager.GetClearBonusMoney();

			deadRewardText.gameObject.SetActive(true);
			NumTextUpdater textUpdater = deadRewardText.GetComponent<NumTextUpdater>();

			// The reward label counts up to the clear money over one second. The real balance is
			// added right after, and the one-second duration set above makes the money display
			// count too.
			textUpdater.UpdateNum(addMoney, 1f);

			// ここで実際のコインの値を増減させる
			GameMoney.Add(addMoney);

			// データのセーブ等
			ExecStageClearSave();

			// コイン獲得音を鳴らしながらしばらく待つ
			float timer = 0f;
			// Plays the coin sound every 0.05 s until about one second has passed, roughly twenty
			// times.
			while (true) {
				AudioManager.Instance.PlaySe("se_coinget_1", 1f);
				yield return new WaitForSeconds(0.05f);
				timer += 0.05f;
				if (timer >= 1f) {
					break;
				}
			}

			//---

			// 成功ボタン、ツイートボタン、次のステージボタンを表示する
			stageClearButtonBox.SetActive(true);
			uTools.uTweenScale uTS = stageClearButtonBox.GetComponent<uTools.uTweenScale>();
			// The buttons grow in with a forward scale tween, and the review offer may open over
			// them.
			uTS.Play(uTools.PlayDirection.Forward);
			showReviewDialog();



			// 成功ボタン、ツイートボタン、次のステージボタンにイベントをセットする
			stageClearLineButton.GetComponent<Button>().onClick.AddListener(() => {
				// LINEの場合
				string shareText = Define.SHARE_STAGECLEAR_LINE_TEXT;
				// LevelDesignManager fills the stage-specific values into the share text template.
				shareText = levelDesignManager.ReplaceStageShareText(shareText);
				Share.Line(shareText);

				// 解析
				if (GoogleAnalytics.instance) {
					GoogleAnalytics.instance.SendScreenTitle("/Share/StageClear/line");
				}
			});
			stageClearTwitterButton.GetComponent<Button>().onClick.AddListener(() => {
				// Twitterの場合
				string shareText = Define.SHARE_STAGECLEAR_TWITTER_TEXT;
				shareText = levelDesignManager.ReplaceStageShareText(shareText);
				Share.TwitterWithImage(shareText, shareImagePath);

				// 解析
				if (GoogleAnalytics.instance) {
					GoogleAnalytics.instance.SendScreenTitle("/Share/StageClear/twitter");
				}
			});
			// On the reward path, the Next button is the only way into PLAY_STORY; Update then
			// changes the scene.
			stageClearNextButton.GetComponent<Button>().onClick.AddListener(() => {
				state = STATE.PLAY_STORY;
			});
		}
	}

	/// <summary>
	/// Captures a band from the top of the camera viewport at its full width and 348/1136 of its
	/// height, and passes the saved image path to the callback.
	/// </summary>
	private void TakeBossRectScreenShot(Action<string> callback) {
		StartCoroutine(DelayCallback(6f, () => {
			// スクショを切り取る座標設定
			Rect cameraRect = FindObjectOfType<AspectCamera>().GetCameraRect();
			
			// Converts the viewport rect to pixels, so a full viewport on a 640×1136 screen gives
			// 640 by 1136.
			float takeWidth = Screen.width * cameraRect.width;
			float takeHeight = Screen.height * cameraRect.height;
			
			// 撮影する幅を640とした時の割合を出す
			float rateWidth = takeWidth / 640;
			
			// 幅を算出
			float width = 640 * rateWidth;
			
			// 撮影する高さを1136とした時の割合を出す
			float rateHeight = takeHeight / 1136;
			
			// 縦は348にその割合をかけたもの
			float height = 348 * rateHeight;
			
			// 切り取る座標を設定（Rectの座標は左下を基準にする）
			Rect rect = new Rect (Screen.width * cameraRect.x, Screen.height * cameraRect.y + takeHeight - height, width, height);

			// For a 1136-high viewport at y 0, the band is 348 tall and starts at y = 1136 - 348 =
			// 788, which is the top strip because Rect y counts from the bottom. The width works
			// out to takeWidth again.
			ScreenShot.Instance.TakeRect(rect, (string imagePath) => {
				Debug.Log("imagePath:"+imagePath);
				
				callback(imagePath);
			});
			
		}));
	}

	/// <summary>
	/// Shared timer helper: waits the given number of seconds, then runs the callback.
	/// </summary>
	private IEnumerator DelayCallback (float time, Action callback) {
		Debug.Log("startDelay");
		yield return new WaitForSeconds(time);
		Debug.Log("endDelay");
		callback();
	}


	//gameInitフラグの参照
	private bool GetStageInitFlag(){
		// A missing key reads as 0, so a new install counts as a fresh stage.
		return PlayerPrefs.GetInt (stageInitFlagSaveKey, 0) == 1;
	}

	//gameInitフラグの設定
	private void SetStageInitFlag (bool flag) {
		// Saved at once, so the flag persists even if the app is killed in the middle of a stage.
		PlayerPrefs.SetInt (stageInitFlagSaveKey, flag ? 1 : 0);
		PlayerPrefs.Save ();
	}

	//ステージクリア時のデータセーブ
	private void ExecStageClearSave(){
		// 撃破したのでレベルを上げる
		levelManager.incrementCurrentLevelStage();

		// 最後に戦ったレベルを保存（スタートフラグを消す）
		SetStageInitFlag(false);

		// Analytics用送信
		if (GoogleAnalytics.instance) {
			// Sent after the increment, so the path carries the new stage index and the loop
			// count, for example /StageClear/5/loop0.
			string sendStr = "/StageClear/" + levelManager.getCurrentLevelStage().ToString();
			sendStr = sendStr + "/loop" + levelManager.getLoopCount().ToString();
			GoogleAnalytics.instance.SendScreenTitle(sendStr);
		}
	}

	void OnApplicationPause (bool pauseStatus) {
		if (pauseStatus) {
			// Cleared first so repeated pauses do not add duplicates. Id 1 is the fever notice and
			// ids 2 onward are the daily return messages.
			Notification.ResetAllLocalNotifications ();

			// 参考：フィーバー終了時間に登録
			double sec = feverManager.GetFeverNoticeSec ();
			if (sec > 0) {
				Notification.RegisterLocalNotification (1, sec, Define.FEVER_NOTICE_MESSAGE);
			}

			// 参考：１日ごとに登録（いくつか登録しておく）
			string[] messages = Define.RETURN_NOTICE_MESSAGES;
			// Shuffles the messages by swapping each slot with a random one, so the order of days
			// changes between pauses.
			for (int i = 0; i < messages.Length; i++) {
				string text = messages[i];
				int rnd = UnityEngine.Random.Range(0, messages.Length);
				messages [i] = messages [rnd];
				messages [rnd] = text;
			}
			for (int i = 0; i < messages.Length; i++) {
				// Message i is scheduled i+1 days ahead, so index 0 goes out after 86400 s with id
				// 2.
				sec = ( i + 1 ) * 24 * 60 * 60; // (n+1)日後
				Notification.RegisterLocalNotification (i+2, sec, messages[i]);
			}
		} else {
			// 復帰したことを通知
			popManager.SetResumed();

			// アプリが閉じない状態で日をまたぐのを見るため
			FindObjectOfType<AdManager>().OnResumed();

			// Pending notifications are dropped once the player is back.
			Notification.ResetAllLocalNotifications ();
		}
	}


	// ステージスタート演出
	private IEnumerator PlayStageStartEffect (Action callback) {
		// Not NORMAL, so IsCanTapStageObj blocks taps during the pop-in.
		state = STATE.START_EFFECT_WAITING;

		// チャラ画像を非表示に
		levelDesignManager.HideCharaNameImage();
		damageManager.HideCatObj();

		// hpバーを０にしておく
		hpManager.SetHpGaugeMin();

		// 数秒待つ
		yield return new WaitForSeconds(1);

		// The HP gauge was emptied above. After one second it animates from min to max while the
		// character pops in.
		hpManager.PlayHpGaugeMinMaxAnimaiton();

		GameObject charaPopEffect = (GameObject)Instantiate(charaPopEffectPrefab);
		GameObject displayNamePopEffect = (GameObject)Instantiate(displayNamePopEffectPrefab);

		SpriteRenderer charaRenderer = charaPopEffect.transform.FindChild("mainChara").GetComponent<SpriteRenderer>();
		SpriteRenderer nameRenderer = displayNamePopEffect.transform.FindChild("displayName").GetComponent<SpriteRenderer>();

		charaRenderer.sprite = levelDesignManager.GetCharaSprite();
		nameRenderer.sprite = levelDesignManager.GetCharaNameSprite();

		Animation charaPopEffectAnimation = charaPopEffect.GetComponent<Animation>();
		Animation displayNamePopEffectAniamtion = displayNamePopEffect.GetComponent<Animation>();

		// ステージ0より大きく12未満の時だけ表示する
		bool isDispNamePopEffect = (levelManager.getCurrentLevelStage() > 0 && levelManager.getCurrentLevelStage() < 12);
		// The name pop-in is shown only for stage indexes 1 to 11. When it is hidden, the wait
		// loop ignores its animation.
		if (!isDispNamePopEffect) {
			displayNamePopEffect.SetActive(false);
		}

		// Checks every frame until the character animation ends, and the name animation too when
		// it is shown.
		while (true) {
			bool isAnimationEnd = charaPopEffectAnimation.IsAnimationEnd();
			if (isDispNamePopEffect) {
				isAnimationEnd = isAnimationEnd && displayNamePopEffectAniamtion.IsAnimationEnd();
			}

			if (isAnimationEnd) {
				break;
			}
			yield return null;
		}
		
		levelDesignManager.ShowCharaNameImage();

		damageManager.ShowCatObj();

		// The pop-in objects are destroyed before the callback runs the common init.
		Destroy(charaPopEffect);
		Destroy(displayNamePopEffect);

		callback();
	}

	// メインBGMファイル名を取得する
	public string GetMainBgmName () {
		return levelDesignManager.GetStageBgmName();
	}

	// ダイアログを表示する
	public void DelayDispTitleDialog(string title, float delayTime = 1f, string seName = "") {
		StartCoroutine(DelayCallback(delayTime, () => {
			// An empty seName, the default, plays no sound.
			if (seName != string.Empty) {
				AudioManager.Instance.PlaySe(seName, 1f);
			}

			Dialog.ShowTitleDialog(title);
		}));
	}


	// 画面のタップでチャラ・犬を叩いて良いか判定する
	public bool IsCanTapStageObj () {
		// Taps are allowed only in NORMAL, with the shop, special dialog, item panel and config
		// panel all closed.
		bool isCan = state == STATE.NORMAL;
		if (shopManager.isShopShowing == true) isCan = false;			// ショップ表示中はキャラNG
		if (specialDialogManager.isDialogShowing == true) isCan = false;	// ダイアログ表示中はキャラNG
		if (itemPanelManager.isShowing == true) isCan = false;		// アイテムパネル表示中はキャラNG
		if (configPanelManager.isShowing == true) isCan = false;		// コンフィグパネル表示中はキャラNG

		return isCan;
	}

	// 画面をタップできない状態にするカバー
	public void SetTapCanvasState (bool state) {
		tapCoverCanvas.SetActive(state);
	}
}
