/*
 * Draws an on-screen debug panel of buttons and sliders that jump to stages, set status levels,
 * grant money or items, force fever, kill the enemy and simulate purchases, by calling the scene's
 * LevelManager, StatusManager, ItemManager and other managers directly. Start fills the sliders
 * from the current saved levels when Define.DEBUG_MODE is on, and otherwise destroys the object.
 * OnGUI redraws every row on each GUI event and stacks the rows with a running counter. A slider
 * and its apply button share a row, and the slider value takes effect only when that button is
 * pressed.
 */
using UnityEngine;

public class StageDebugManager : MonoBehaviour {

	/// <summary>
	/// Copied per instance from Define.DEBUG_MODE, so the Hide button can stop drawing without
	/// changing the global setting.
	/// </summary>
	private bool DebugMode = Define.DEBUG_MODE;
	/// <summary>
	/// Slider values are stored as floats because GUI.HorizontalSlider works in floats, and OnGUI
	/// cuts them to whole numbers each frame. stageLv is one-based, one higher than LevelManager's
	/// stage index.
	/// </summary>
	private float stageLv = 1f;
	private float attackLv = 1f;
	private float moneyLv = 1f;
	private float feverLv = 1f;
	private float loopCount = 1f;

	// Use this for initialization
	void Start () {
		//デバッグモードだったら、現在のステータスレベルをスライダーの初期値に設定。
		//デバッグモードではなかったら、消す
		if (DebugMode == true) {
			// The +1 turns the stored zero-based stage into the one-based number shown on the
			// slider, so stage index 4 shows as 5; the Go Stage button subtracts it back.
			stageLv = FindObjectOfType<LevelManager>().getCurrentLevelStage() + 1;
			attackLv = FindObjectOfType<StatusManager>().GetStatusLv("attack");
			moneyLv = FindObjectOfType<StatusManager>().GetStatusLv("moneyRate");
			feverLv = FindObjectOfType<StatusManager>().GetStatusLv("feverTime");
			loopCount = FindObjectOfType<LevelManager>().getLoopCount();
		} else {
			// Destroying the object also removes OnGUI, so nothing is drawn when debug mode is
			// off.
			Destroy(gameObject);
		}
	}
	

	public void OnGUI(){
		// カウントに応じて表示（デバッグモード　ON要素）

		if(DebugMode){

			int buttonMargin = 10;

			int buttonX = buttonMargin;
			int buttonY = buttonMargin;
			
			// Sizes scale with the screen. At 1000 px high a button is 40 px tall and each row
			// takes 42 px, so the row for count 2 starts at y = 10 + 2*42 = 94. Buttons fill the
			// first third of the width and sliders the next third.
			int buttonHeight = Screen.height / 25;
			int rowHeight = buttonHeight + 2;
			int buttonWidth = Screen.width / 3;
			
			int count = 0;

			// 全部リセット
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "All Reset")) {
				// Wipes every PlayerPrefs key, including stageInitFlag.
				PlayerPrefs.DeleteAll();
			}


			// ステージ移動
			stageLv = GUI.HorizontalSlider(new Rect(buttonX + buttonWidth, buttonY + count * rowHeight, buttonWidth, buttonHeight), stageLv, 1, 99);
			// The slider reads count before the button's count++, so both land on the same row.
			// Cutting the value to an integer here keeps both the label and the value passed on
			// whole.
			stageLv = (int)stageLv;
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "Go Stage " + stageLv.ToString())) {
				// Turns the one-based slider value back into LevelManager's zero-based index
				// before refilling HP and reloading the stage scene.
				FindObjectOfType<LevelManager>().SetDebugLv((int)stageLv - 1);
				FindObjectOfType<HpManager>().DebugSetHpMax();
				FindObjectOfType<AdManager>().HideBanner();
				// Setting stageInitFlag to 0 makes StageManager.Start treat the reload as a fresh
				// stage, so it refills HP and plays the start effect instead of resuming.
				PlayerPrefs.SetInt("stageInitFlag", 0);
				Application.LoadLevel("stage");
			}
			// 攻撃力自動調整
			attackLv = GUI.HorizontalSlider(new Rect(buttonX + buttonWidth, buttonY + count * rowHeight, buttonWidth, buttonHeight), attackLv, 1, 999);
			attackLv = (int)attackLv;
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "Set Attack Lv = " + attackLv.ToString())) {
				// Applies only when pressed; moving the slider alone changes no saved value.
				FindObjectOfType<StatusManager>().SetStatusLv("attack", (int)attackLv);
			}
			// お金アップ自動調整
			moneyLv = GUI.HorizontalSlider(new Rect(buttonX + buttonWidth, buttonY + count * rowHeight, buttonWidth, buttonHeight), moneyLv, 1, 150);
			moneyLv = (int)moneyLv;
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "Set Money Lv = " + moneyLv.ToString())) {
				FindObjectOfType<StatusManager>().SetStatusLv("moneyRate", (int)moneyLv);
			}
			// フィーバー自動調整
			feverLv = GUI.HorizontalSlider(new Rect(buttonX + buttonWidth, buttonY + count * rowHeight, buttonWidth, buttonHeight), feverLv, 1, 99);
			feverLv = (int)feverLv;
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "Set Fever Lv = " + feverLv.ToString())) {
				FindObjectOfType<StatusManager>().SetStatusLv("feverTime", (int)feverLv);
			}

			// Unlike the other sliders this one starts at 0, which matches StageManager, where a
			// loop count of 0 shows no loop label.
			loopCount = GUI.HorizontalSlider(new Rect(buttonX + buttonWidth, buttonY + count * rowHeight, buttonWidth, buttonHeight), loopCount, 0, 10);
			loopCount = (int)loopCount;
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "Set Loop Count = " + loopCount.ToString())) {
				FindObjectOfType<LevelManager>().SetDebugLoopCount((int)loopCount);
			}

			// コイン100枚相当のお金を獲得
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "Money Get Coin x 100")) {
				// Grants the money of 100 coins at the current moneyRate parameter, so a parameter
				// of 5 adds 500.
				GameMoney.Add(FindObjectOfType<StatusManager>().GetLvParam("moneyRate") * 100);
			}

			// 最大お金獲得
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "Money Max")) {
				GameMoney.Add(999900000000000000000000000m);
			}

			

			// 最大フィーバー
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "Fever Max")) {
				FindObjectOfType<FeverManager>().SetFeverGaugeMax();
			}

			// Kill
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "Kill")) {
				FindObjectOfType<HpManager>().DebugKill();
			}

			// 物語一覧
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "Go to Story")) {
				FindObjectOfType<AdManager>().HideBanner();
				AudioManager.Instance.StopBgmImmediately();
				Application.LoadLevel("story");
			}

			// 物語とステージを１進める
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "Stage & Story Lv Add")) {
				FindObjectOfType<LevelManager>().incrementCurrentLevelStage();
				FindObjectOfType<LevelManager>().incrementCurrentLevelStory();
			}

			


			// デバッグ機能消去
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "Hide")) {
				// Only stops drawing. The object stays alive, and nothing in this class sets the
				// flag back to true.
				DebugMode = false;
			}

			// ハイスコアリセット
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "reset highscore")) {
				HighScore.DebugReset();
			}

			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "GACHA 1")) {
				// Availability is checked first, so ExecGacha runs only when the manager reports
				// that this gacha can run; otherwise a notice dialog opens.
				if (FindObjectOfType<ItemGachaManager>().IsCanExecGacah(1)) {
					FindObjectOfType<ItemGachaManager>().ExecGacha(1);
				} else {
					Dialog.ShowTitleDialog("ガチャ不可");
				}
			}
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "GACHA 3")) {
				if (FindObjectOfType<ItemGachaManager>().IsCanExecGacah(3)) {
					FindObjectOfType<ItemGachaManager>().ExecGacha(3);
				} else {
					Dialog.ShowTitleDialog("ガチャ不可");
				}
			}

			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "GO TROY STAGE")) {
				AdManager adManager = FindObjectOfType<AdManager>();
				adManager.HideBanner();

				LevelManager levelManager = FindObjectOfType<LevelManager>(); 
				// Puts the level data into the true boss event state before scene_manager is
				// loaded.
				levelManager.SetLevelToTrueBossEventState();	

				Application.LoadLevel("scene_manager");
			}

			//1000回DROP実行
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "Exec 1000 Drop")) {
				// Simulates one batch of drops from the normal pop weights. Money is the moneyRate
				// parameter times coinPopWeight, itemPopWeight item rolls are made, and damage is
				// GetGamageNum(1) times ballPopWeight. Everything is listed in one dialog.
				PopWeightData popData = FindObjectOfType<PopManager>().normalPopWeightData; 
				string debugText = string.Empty;

				decimal addMoney = FindObjectOfType<StatusManager>().GetLvParam("moneyRate") * popData.coinPopWeight;
				GameMoney.Add(addMoney);
				debugText = debugText + "お金+" + NumStringConverter.NumConvertToDispString(addMoney) + "\n";

				for (int i = 0; i < popData.itemPopWeight; i++) {
					int popItemId = FindObjectOfType<ItemManager>().GetPopItemId();
					// An id of 0 means the roll gave no item, so it is left out of both the
					// inventory and the summary.
					if (popItemId != 0) {
						FindObjectOfType<ItemManager>().AddStagePopItem(popItemId);
						ItemMaster itemMaster = FindObjectOfType<ItemManager>().GetItemMasterData(popItemId);
						debugText = debugText + "アイテム+" + itemMaster.name + "(レア度" + itemMaster.rarity.ToString() +")\n";
					}
				}

				decimal bombDamage = FindObjectOfType<DamageManager>().GetGamageNum(1) * popData.ballPopWeight;
				// The simulated damage is taken from the current HP through minusCurrentHp, the
				// same way as hits in play.
				FindObjectOfType<HpManager>().minusCurrentHp(bombDamage);
				debugText = debugText + "ダメージ+" + NumStringConverter.NumConvertToDispString(bombDamage);

				Dialog.ShowTitleDialog(debugText);
			}

			//ITEM 100個GET
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "Item 100 Get")) {
				for (int i = 0; i < 100; i++) {
					var popItemId = FindObjectOfType<ItemManager>().GetPopItemId();
					if (popItemId != 0) {
						FindObjectOfType<ItemManager>().AddStagePopItem(popItemId);
					}
				}
			}

			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "Gacha Item 10 Get")) {
				for (int i = 0; i < 10; i++) {
					// Rolls from gacha table 0 and adds each item through the gacha path instead
					// of the stage drop path.
					var popItemId = FindObjectOfType<ItemManager>().GetGachaPopItemId(0);
					if (popItemId != 0) {
						FindObjectOfType<ItemManager>().AddGachaPopItem(popItemId);
					}
				}
			}

			//ALLItem取得
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "All Item Get")) {
				// Adds one of every master item by id through AddDebugItem.
				foreach (ItemMaster mst in FindObjectOfType<ItemManager>().GetAllItemMasterData()) {
					FindObjectOfType<ItemManager>().AddDebugItem(mst.id);
				}
			}

			// ストアで課金
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "Debug Pruchase MoneyLvUp")) {
				// Calls PurchaseDone with the iOS product id of list entry 1, as if the store had
				// confirmed the purchase. The three purchase buttons use entries 1, 3 and 4, so
				// the list must hold at least five entries.
				FindObjectOfType<InAppPurchaseManager>().PurchaseDone(
					FindObjectOfType<InAppPurchaseManager>().purchaseItemDataList[1].iOSProductId);
			}
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "Debug Pruchase Gacha1")) {
				FindObjectOfType<InAppPurchaseManager>().PurchaseDone(
					FindObjectOfType<InAppPurchaseManager>().purchaseItemDataList[3].iOSProductId);
			}
			if (GUI.Button (new Rect (buttonX, buttonY + (count++) * rowHeight, buttonWidth, buttonHeight), "Debug Pruchase Gacha3")) {
				FindObjectOfType<InAppPurchaseManager>().PurchaseDone(
					FindObjectOfType<InAppPurchaseManager>().purchaseItemDataList[4].iOSProductId);
			}
		}
	}
}
