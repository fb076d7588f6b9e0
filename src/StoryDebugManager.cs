/*
 * Draws a debug-only IMGUI panel that saves a chosen story number into StoryManager's debug state
 * in PlayerPrefs and loads the story scene. It also offers shortcuts that change the running
 * StoryManager or load the stage scene. When debug is off, the object destroys itself in Start.
 */
using UnityEngine;

public class StoryDebugManager : MonoBehaviour {

	/// <summary>
	/// Copied once at creation; Hide clears it, which stops drawing but keeps the object.
	/// </summary>
	private bool DebugMode = Define.DEBUG_MODE;
	private float	storyLv = -1f;

	void Start () {
		if( !DebugMode )
		{
			Destroy(this.gameObject);
		}
	}

	public void OnGUI()
	{
		if( DebugMode )
		{
		var x = 10;
		var y = 10;
		int h = Screen.height / 20;
		int dy = h + 5;
		int w = Screen.width / 2;
		int c = 1;

		//メッセージ
		GUI.Label(new Rect(x, y,w * 2, h), "Choose storyLv by slider and push play button.");

		//ストーリーレベルを選んで再生ボタン
		storyLv = GUI.HorizontalSlider(new Rect(x, y + (c++ * dy),w, h), storyLv, -1f, 75f);
		// Truncates the slider value to a whole number so the button label and the saved number
		// match.
		storyLv = (int)storyLv;
		if( GUI.Button(new Rect(x, y + (c++ * dy),w, h), "Play Story " + storyLv.ToString()) )
		{
			// Saves the flag and number that StoryManager.Start reads from PlayerPrefs after the
			// story scene loads.
			FindObjectOfType<StoryManager>().SetDebugModeState(true);
			FindObjectOfType<StoryManager>().SetDebugModeNo((int)storyLv);
			Application.LoadLevel("story");
		}

		//ストーリー９９９９
		if( GUI.Button(new Rect(x, y + (c++ * dy),w, h), "Story9999") )
		{
			FindObjectOfType<StoryManager>().SetDebugModeState(true);
			FindObjectOfType<StoryManager>().SetDebugModeNo(9999);
			Application.LoadLevel("story");
		}

		//ストーリー１００００
		if( GUI.Button(new Rect(x, y + (c++ * dy),w, h), "Story10000") )
		{
			FindObjectOfType<StoryManager>().SetDebugModeState(true);
			FindObjectOfType<StoryManager>().SetDebugModeNo(10000);
			Application.LoadLevel("story");
		}

		//テキスト表示速度最速化
		if( GUI.Button(new Rect(x, y + (c++ * dy),w, h), "Text Speed Max") )
		{
			FindObjectOfType<StoryManager>().textDispSec = 0f;
		}

		//ストーリー終了までスキップ
		if( GUI.Button(new Rect(x, y + (c++ * dy),w, h), "Skip to End") )
		{
			FindObjectOfType<StoryManager>().state = StoryManager.STATE.SCENE_CHANGE;
		}

		//冒頭のストーリーを終えてステージ画面へ
		if( GUI.Button(new Rect(x, y + (c++ * dy),w, h), "Go to Stage") )
		{
			Application.LoadLevel("stage");
		}

		//デバッグ用表示を隠す
		if( GUI.Button(new Rect(x, y + (c++ * dy),w, h), "Hide") )
		{
			DebugMode = false;
		}
		}
	}
}
