/*
 * On scene start, restores the level from the true-boss event state, writes 0 to ENDING_FLAG_3 and
 * loads scene_manager.
 */
using UnityEngine;

public class EndingThreeManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		FindObjectOfType<LevelManager>().RestoreLevelFromTrueBossEventState();
		PlayerPrefs.SetInt(Define.ENDING_FLAG_3,0);
		Application.LoadLevel("scene_manager");
	}
}
