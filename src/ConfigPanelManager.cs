#define ENABLE_UTWEEN

using UnityEngine;
using System.Collections;
using uTools;


public class ConfigPanelManager : MonoBehaviour {

	public GameObject configPanel;

	public bool isShowing = false;

	public uTweenAlpha utAlpha1;
	public uTweenAlpha utAlpha2;
	public uTweenScale utScale;


	public GameObject gameCenterButton;

	// Use this for initialization
	void Start () {
		configPanel.gameObject.SetActive(false);
	}

	public void Show() {
		configPanel.gameObject.SetActive(true);
		AudioManager.Instance.PlaySe("cursor7",1.0f);
		PlayTween();
		isShowing = true;
		gameCenterButton.SetActive(FindObjectOfType<HighScoreManager>().IsAvailableRanking());
	}

	public void Hide() {
		AudioManager.Instance.PlaySe("cursor7",1.0f);
		PlayTween();
		isShowing = false;

		StartCoroutine(Delay(0.1f,()=>{
			if(!isShowing){
				configPanel.gameObject.SetActive(false);
			}
		}));
	}

	public void forceHide(){
		if (!isShowing) {
			return;
		}

		PlayTween();
		isShowing = false;
	}

	private void PlayTween(){
#if ENABLE_UTWEEN
		utAlpha1.Toggle();
		utAlpha2.Toggle();
		utScale.Toggle();
#endif
	}

	public void OnButtonClick(string buttonName){
		switch (buttonName) {
		case "show":
			Show();
			break;
		case "close":
			Hide();
			break;
		case "gameCenter":
			FindObjectOfType<HighScoreManager>().OnShowLeaderBoardButtonClick();
			break;
		}
	}

	IEnumerator Delay(float time, System.Action callback){
		yield return new WaitForSeconds(time);
		callback();
	}
}
