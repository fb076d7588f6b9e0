/*
 * At startup, routes to a scene. The first ending flag set, checked in the order 1, 2, 3, loads
 * its ending scene. Otherwise the story scene loads when the story level is not ahead of the stage
 * level, and the stage scene loads when it is.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt(Define.ENDING_FLAG_1, 0) == 1) {
			Application.LoadLevel ("ending");
		} else if (PlayerPrefs.GetInt(Define.ENDING_FLAG_2, 0) == 1) {
			Application.LoadLevel ("ending2");
		} else if (PlayerPrefs.GetInt(Define.ENDING_FLAG_3, 0) == 1) {
			Application.LoadLevel ("ending3");
		} else {
			LevelManager levelManager = FindObjectOfType<LevelManager> ();
			int storyLv = levelManager.getCurrentLevelStory ();
			int stageLv = levelManager.getCurrentLevelStage ();
			Debug.Log ("storyLv:" + storyLv);
			Debug.Log ("stageLv:" + stageLv);
			string loadLevel = "";
			// Example: story 3 and stage 3 load "story"; story 4 and stage 3 load "stage".
			if (storyLv <= stageLv) {
				loadLevel = "story";
			} else {
				loadLevel = "stage";
			}
			Application.LoadLevel (loadLevel);
		}
	}
}
