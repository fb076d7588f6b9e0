/*
 * Start hides the tap cover. The button handler runs the level loop, writes and saves
 * ENDING_FLAG_2, reports the loop count when analytics exists and loads scene_manager.
 */
using UnityEngine;
using System.Collections;

public class EndingTwoManager : MonoBehaviour {
	public GameObject tapCoverCanvas;

	// Use this for initialization
	void Start () {
		tapCoverCanvas.SetActive(false);
	}
	
	public void OnButtonClick() {
		FindObjectOfType<LevelManager>().ExecLoop();
		PlayerPrefs.SetInt(Define.ENDING_FLAG_2,0);
		PlayerPrefs.Save();
		if(GoogleAnalytics.instance){
			GoogleAnalytics.instance.SendScreenTitle("/ExecLoop/"+FindObjectOfType<LevelManager>().getLoopCount());
		}
		//演出なし
		Application.LoadLevel("scene_manager");

	}


	/// <summary>
	/// Stops BGM, spawns the warp prefab from Resources, waits frame by frame until its Animation
	/// reports the end, then runs the callback.
	/// </summary>
	IEnumerator PlayTrueBossEffect(System.Action callback){

		AudioManager.Instance.StopBgm();

		GameObject effectObj = (GameObject)Instantiate(Resources.Load<GameObject>("Prefab/chara_story/storyCharaWarp"));

		Animation animation = effectObj.GetComponentInChildren<Animation>();

		while (!animation.IsAnimationEnd()) {
			yield return null;
		}

		callback();

	}

}
