/*
 * Starts the app. Awake sets the frame rate to 60 fps and starts install tracking. Start clears
 * pending notifications, sends boot analytics, runs a one-time rollback for players at story level
 * 50 or above, and then loads scene_manager. In debug mode the scene stays put, and OnGUI offers
 * buttons that jump to each scene.
 */
using UnityEngine;

public class StartSceneManager : MonoBehaviour {
	private bool DebugMode = Define.DEBUG_MODE;
	private string OVER_50_RESET_FLAG = "OVER_50_RESET_FLAG";
	private string LATES_VERSION_REVIEW_RESET_FLAG = "LATES_VERSION_REVIEW_RESET_FLAG" + Define.BUNDLE_VERSION;

	void Awake () {
		// vSyncCount must be 0 for targetFrameRate to take effect.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
		
		// Nex8解析
		Nex8Tracking.Tracker.Instance.Initialize ("YOUR_NEX8_TRACKING_TOKEN");
		Nex8Tracking.Tracker.Instance.OpenedApp ();
	}

	void Start () {
		Notification.ResetAllLocalNotifications ();

		LevelManager levelManager = FindObjectOfType<LevelManager>();
		int storyLevel = levelManager.getCurrentLevelStory();
		int stageLevel = levelManager.getCurrentLevelStage();

		// 一番最初のプレイだった場合、解析用にセッション開始を通知
		if (storyLevel == 0 && stageLevel == 0) {
			if (GoogleAnalytics.instance) {
				GoogleAnalytics.instance.SendScreenTitle("/GameInit/");
			}
		}

		// ここで50撃破プレイヤーかを見る
		if (PlayerPrefs.GetInt(OVER_50_RESET_FLAG, 0) == 0) {
			
			// The flag is written before the level check, so this rollback runs once per install,
			// whatever the level.
			PlayerPrefs.SetInt(OVER_50_RESET_FLAG, 1);
			PlayerPrefs.Save();
			
			if (storyLevel >= 50) {
				// 魔王から造り直し
				levelManager.SetDebugLv(49);

				// データ保存
				PlayerPrefs.SetInt("stageInitFlag", 0);
				// Together with SetDebugLv(49) above, setting stageInitFlag to 0 makes the stage
				// scene start that level fresh.
				PlayerPrefs.Save();
			}
		}

		//　起動解析
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.SendScreenTitle("/GameBoot/");
		}

		// シーンの移動
		if (DebugMode == false) {
			// Skipped in debug mode, so the scene buttons below can be used.
			Application.LoadLevel("scene_manager");
		}
	}

	public void OnGUI(){
		// カウントに応じて表示（デバッグモード　ON要素）

		if(DebugMode){

			int buttonMargin = 10;

			int buttonX = buttonMargin;
			int buttonY = buttonMargin;
			
			int buttonHeight = Screen.height / 20;
			int rowHeight = buttonHeight + 5;
			int buttonWidth = Screen.width / 2;

			
			// Starting at 1 leaves the first row empty, so the top button sits at y = 10 +
			// rowHeight.
			int count = 1;

			if (GUI.Button (new Rect (buttonX, buttonY + (count++)*rowHeight, buttonWidth, buttonHeight), "scene_manager")) {
				Application.LoadLevel("scene_manager");
			}
			if (GUI.Button (new Rect (buttonX, buttonY + (count++)*rowHeight, buttonWidth, buttonHeight), "stage")) {
				Application.LoadLevel("stage");
			}
			if (GUI.Button (new Rect (buttonX, buttonY + (count++)*rowHeight, buttonWidth, buttonHeight), "story")) {
				Application.LoadLevel("story");
			}
			if (GUI.Button (new Rect (buttonX, buttonY + (count++)*rowHeight, buttonWidth, buttonHeight), "ending")) {
				Application.LoadLevel("ending");
			}
			if (GUI.Button (new Rect (buttonX, buttonY + (count++)*rowHeight, buttonWidth, buttonHeight), "test")) {
				Application.LoadLevel("test");
			}

		}

	}
}
