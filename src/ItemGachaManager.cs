/*
 * Runs the item gacha granted by purchases: it draws items, records them with ItemManager, plays a
 * staged reveal, then offers sharing and closing. ExecGacha draws and stores every result at once,
 * then hands a copy of the list to the PlayGachaAnimation coroutine. The coroutine spawns filters,
 * effects and number labels and keeps each spawned object in saveDestroyObjList. When the last
 * rarity animation finishes, the button container scales in. Its buttons call OnButtonClick, where
 * sharing reads saveResultItemList and closing destroys the saved objects, restores music and the
 * banner, and hides the canvases.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using uTools;
using UnityEngine.UI;

public class ItemGachaManager : MonoBehaviour {

	public GameObject gachaResultCanvas;
	public GameObject gachaResultButtonContainer;

	private ItemManager itemManager;

	private uTweenScale buttonContainerUtScale;

	/// <summary>
	/// Results of the latest gacha. The share texts read this list until the close button clears
	/// it.
	/// </summary>
	private List<ItemMaster> saveResultItemList = new List<ItemMaster>();
	private List<GameObject> saveDestroyObjList = new List<GameObject>();
	private string shareText = string.Empty;

	void Awake(){
		itemManager = FindObjectOfType<ItemManager> ();
		buttonContainerUtScale = gachaResultButtonContainer.GetComponent<uTweenScale> ();
		gachaResultCanvas.SetActive(false);
		gachaResultButtonContainer.SetActive(false);
	}

	/// <summary>
	/// True when ItemManager's remaining holding capacity is at least gachaTimes; a single pull
	/// needs room for one item.
	/// </summary>
	public bool IsCanExecGacah(int gachaTimes){
		return itemManager.GetGachaRemainItemHaveNum() >= gachaTimes;
	}

	public void ExecGacha(int gachaTimes){
		gachaResultCanvas.SetActive (true);

		List<ItemMaster> gachaResultItemList = new List<ItemMaster> ();
		for (int i = 0; i < gachaTimes; i++) {
			int getItemId = 0;
			//3連時は一つ目を★３確定にする
			if (gachaTimes == 3 && i == 0) {
				getItemId = itemManager.GetGachaPopItemId (3);
				// If the rarity-3 request returns id 0, the draw falls back to the request with 0
				// that every other draw uses.
				if (getItemId == 0) {
					getItemId = itemManager.GetGachaPopItemId (0);
				}
			} else {
				getItemId = itemManager.GetGachaPopItemId (0);				
			}
			Debug.Log ("getItemId:" + getItemId);
			// Each item is added to the player's holdings before the animation starts, so
			// GetItemHaveNum already counts these results when the reveal checks for new items.
			itemManager.AddGachaPopItem (getItemId);
			gachaResultItemList.Add (itemManager.GetItemMasterData (getItemId));
		}
		if(GoogleAnalytics.instance){
			foreach(var resultItem in gachaResultItemList){
				GoogleAnalytics.instance.SendScreenTitle("/Gacha/GetItem/" + resultItem.id);
			}
		}
		//送信用コピー代入（演出中に送信したものが、再度ガチャ回した時に上書きされるのを防ぐ）
		saveResultItemList = new List<ItemMaster> ();
		foreach(var resultItem in gachaResultItemList){
			saveResultItemList.Add (resultItem);
		}

		StartCoroutine(PlayGachaAnimation(saveResultItemList));
	}


	IEnumerator PlayGachaAnimation(List<ItemMaster> resultItemMasterList){

		// Music and the banner ad are stopped here and are restored only by the close button.
		AudioManager.Instance.StopBgm ();

		FindObjectOfType<AdManager> ().HideBanner ();

		saveDestroyObjList = new List<GameObject>();
		GameObject blackFilter = Instantiate( (GameObject)Resources.Load("Prefab/gacha/blackFilter")) as GameObject;
		saveDestroyObjList.Add (blackFilter);
		AudioManager.Instance.LoadBgm ("gacha");
		GameObject gachaStartEffectObj = Instantiate( (GameObject)Resources.Load("Prefab/gacha/Gacha")) as GameObject;
		Animation gachaStartEffectAnimation = gachaStartEffectObj.GetComponent <Animation>();
		//黒塗り演出
		yield return new WaitForSeconds(1.5f);

		AudioManager.Instance.PlayBgm ("gacha");

		//エフェクト演出
		while (!gachaStartEffectAnimation.IsCanPlayNextAnimaiton()) {
			yield return null;
		}
		List<Vector2> posList = new List<Vector2>();
		// A single result goes to the centre. Otherwise the three fixed slots are used in draw
		// order: top, then lower left, then lower right.
		if(resultItemMasterList.Count == 1){
			posList.Add(new Vector2(0, 0));
		}else{
			posList.Add(new Vector2(0, 2));
			posList.Add(new Vector2(-1.8f, -1.5f));
			posList.Add(new Vector2(1.8f, -1.5f));
		}
		for(int i = 0; i < resultItemMasterList.Count; i++){
			var itemMaster = resultItemMasterList[i];
			GameObject gachaResultEffectObj = Instantiate( (GameObject)Resources.Load("Prefab/gacha/GachaResult")) as GameObject;
			gachaResultEffectObj.transform.position = posList[i];
			gachaResultEffectObj.transform.FindChild("garakuta").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("Sprite/item/" + itemMaster.image);
			if (itemMaster.rarity != 3) {
				gachaResultEffectObj.transform.FindChild ("gachaEffectFeverLight").gameObject.SetActive (false);
			}
			saveDestroyObjList.Add (gachaResultEffectObj);
		}
		yield return new WaitForSeconds(1);

		List<Animation> waitAnimationList = new List<Animation>();
		for(int i = 0; i < resultItemMasterList.Count; i++){
			// The reveals are spaced one second apart.
			yield return new WaitForSeconds(1);
			var itemMaster = resultItemMasterList[i];
			Debug.Log (itemMaster.name);
			//レアリティ演出
			if(itemMaster.rarity == 2){
				AudioManager.Instance.PlaySe("decision4");
			}else{
				AudioManager.Instance.PlaySe("decision24");
				AudioManager.Instance.PlaySe("decision25");
			}
			GameObject gachaRarityEffectObj = Instantiate( (GameObject)Resources.Load("Prefab/gacha/GachaRarity" + itemMaster.rarity)) as GameObject;
			// The slot moves down by 0.5, and both the rarity effect and the number label below it
			// use the moved position.
			posList[i] = posList[i] + new Vector2 (0, -0.5f);
			gachaRarityEffectObj.transform.position = posList[i];
			waitAnimationList.Add(gachaRarityEffectObj.GetComponent<Animation>());
			saveDestroyObjList.Add ( gachaRarityEffectObj);
			//数字演出
			GameObject attackNumTextObj = Instantiate( (GameObject)Resources.Load("Prefab/gacha/GachaAttackNumTextObj")) as GameObject;
			attackNumTextObj.transform.SetParent(gachaResultCanvas.transform, false);
			// Converts the world position to a screen point and then into the canvas's local
			// space, so the UI label lines up with the sprite effect.
			Vector3 screenPos = Camera.main.WorldToScreenPoint(posList[i] + new Vector2(0, -0.35f));
			Vector2 localPos = Vector2.zero;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(gachaResultCanvas.GetComponent<RectTransform>(), screenPos, Camera.main, out localPos);
			attackNumTextObj.GetComponent<RectTransform>().localPosition = localPos;
			NumTextUpdater numTextUpdater = attackNumTextObj.GetComponentInChildren<NumTextUpdater> ();
			numTextUpdater.UpdateNum (itemMaster.attack_num, 0.7f);
			attackNumTextObj.transform.FindChild ("NameText").GetComponent<Text> ().text = itemMaster.name;

			//新規取得か判定
			int count = 0;
			// Counts how many times this item appears in the results. All results were already
			// added, so owning exactly that many means none were owned before. For example, an
			// item drawn twice and now owned twice is marked new on both labels.
			foreach(var master in resultItemMasterList){
				if(itemMaster.id == master.id){
					count++;
				}
			}

			if(itemManager.GetItemHaveNum(resultItemMasterList[i].id) == count){//新規？
				attackNumTextObj.transform.FindChild ("NewImage").gameObject.SetActive (true);
			}else{
				attackNumTextObj.transform.FindChild ("NewImage").gameObject.SetActive (false);
			}
			saveDestroyObjList.Add (attackNumTextObj);
		}
		// Only the last rarity animation is awaited, because it is the one started last.
		int lastIndex = waitAnimationList.Count - 1;
		while (!waitAnimationList[lastIndex].IsAnimationEnd()) {
			yield return null;
		}

		UpdateShareText (resultItemMasterList);
		gachaResultButtonContainer.SetActive (true);
		// The tween is reset, then set to grow from zero width to full size over 0.3 seconds with
		// an overshooting ease.
		buttonContainerUtScale.Reset();
		buttonContainerUtScale.from = new Vector3(0, 1, 1);
		buttonContainerUtScale.to = Vector3.one;
		buttonContainerUtScale.duration = 0.3f;
		buttonContainerUtScale.easeType = EaseType.easeOutBack;
		buttonContainerUtScale.Play(PlayDirection.Forward);

	}

	void UpdateShareText(List<ItemMaster> resultItemMasterList){
	}

	public void OnButtonClick (string buttonName){
		string replaceText = string.Empty;
		switch (buttonName) {
		case "line":
			replaceText = GetShareReplaceText (Define.SHARE_GACHA_LINE_TEXT);
			Share.Line (replaceText);
			if(GoogleAnalytics.instance){
				GoogleAnalytics.instance.SendScreenTitle("/Share/Gacha" + saveResultItemList.Count + "/line");
			}
			break;
		case "twitter":
			replaceText = GetShareReplaceText (Define.SHARE_GACHA_TWITTER_TEXT);
			Rect cameraRect = FindObjectOfType<AspectCamera>().GetCameraRect ();
			float wh = Screen.width * cameraRect.width;
			float hh = Screen.height * cameraRect.height;

			// Scales a region laid out for a 640 by 1136 reference to the camera's pixel rect. For
			// a full-screen 1280 by 2272 camera this gives a 1280 by 1830 rect whose bottom edge
			// sits at 2272 - 1830 - 200 = 242 pixels.
			float w = 640f * (wh/640f);
			float h = 915f * (hh/1136f);
			float x = 0f * (wh/640f);
			float y = -100f * (hh/1136f);

			Rect bottomSaveRect = new Rect(Screen.width * cameraRect.x + x, Screen.height * cameraRect.y + hh - h + y, w, h);
			// The buttons are hidden so they stay out of the screenshot. They are shown again in
			// the capture callback, before the tweet is opened.
			gachaResultButtonContainer.SetActive (false);

			ScreenShot.Instance.TakeRect (bottomSaveRect, (string imagePath) => {
				gachaResultButtonContainer.SetActive (true);
				Share.TwitterWithImage (replaceText, imagePath);
			});
			if(GoogleAnalytics.instance){
				GoogleAnalytics.instance.SendScreenTitle("/Share/Gacha" + saveResultItemList.Count + "/twitter");
			}
			break;
		case "close":
			AudioManager.Instance.PlaySe("cursor7");
			foreach(var obj in saveDestroyObjList){
				Destroy(obj);
			}
			saveDestroyObjList.Clear ();
			saveResultItemList.Clear ();
			// Crossfades back to the fever track if fever mode is still running, otherwise to the
			// stage's main track.
			string currentBgmName = FindObjectOfType<FeverManager>().isFeverMode() ? "fever" : FindObjectOfType<StageManager>().GetMainBgmName();
			AudioManager.Instance.PlayBgmCrossFade (currentBgmName);
			FindObjectOfType<AdManager> ().ShowBanner ();
			gachaResultButtonContainer.SetActive(false);
			gachaResultCanvas.SetActive(false);
			break;
		}
	}

	string GetShareReplaceText(string text){
		string nameText = string.Empty;
		decimal addAttackNum = 0;
		// [p1] becomes each result's name with its star rarity, each in brackets, and [p2] becomes
		// the summed attack_num as formatted by NumStringConverter.
		for(int i = 0;i < saveResultItemList.Count;i++){
			nameText += "『" + saveResultItemList [i].name + "(★" + saveResultItemList [i].rarity + ")』";
			addAttackNum += saveResultItemList [i].attack_num;
		}

		text = text.Replace("[p1]", nameText);
		text = text.Replace("[p2]", NumStringConverter.NumConvertToDispString(addAttackNum));
		return text;
	}

}
