/*
 * Tracks how many of each item the player owns, saved in PlayerPrefs under per-item keys, and
 * picks which item pops on the stage or comes out of the gacha. Awake loads the master table,
 * finds the other managers in the scene and builds the normal and special stage candidate lists
 * for the current stage and loop. Update raycasts taps onto the "item" layer and hands each hit to
 * a flying ItemMoveObj, which calls AddStagePopItem when it arrives. Every owned-count increase
 * goes through AddItemHaveNum, which recomputes the cached attack total and refreshes the item
 * panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class ItemManager : MonoBehaviour {
	//pubilc object
	public GameObject moveObjPrefab;
	public GameObject goalPosObj;
	public GameObject attackAddTextContainer;
	public Text attackAddText;

	//private
	private ItemMasterTable itemMasterTable;
	/// <summary>
	/// Largest id found in the master table, computed once in Awake.
	/// </summary>
	private int maxItemId;
	/// <summary>
	/// Sum of owned count times attack_num over every row, recomputed in full by
	/// UpdateItemAttackNum; owning 3 of an item with attack_num 2.5 adds 7.5.
	/// </summary>
	private decimal itemAttackNum;
	private uTools.uTweenScale attackAddTextUtScale;
	/// <summary>
	/// Raised each time a popup animation starts; each coroutine keeps its own copy so that only
	/// the newest one shrinks and hides the text.
	/// </summary>
	private int attackAddTextAnimationCounter;
	private StageManager stageManager;
	private ShopManager shopManager;
	private SpecialDialogManager specialDialogManager;
	private LevelManager levelManager;
	private PopManager popManager;

	private ItemPanelManager itemPanelManager;
	private FeverManager feverManager;
	private StatusManager statusManager;
	private HpManager hpManager;

	private string itemHaveNumSaveKey = "itemHaveNum";
	private string itemNewStateSaveKey = "itemNewState";

	/// <summary>
	/// Cap on owned copies plus copies already popped on the field and not yet collected; see
	/// GetRemainExistNum.
	/// </summary>
	private int MAX_HAVE_NUM = 999;

	private List<ItemMaster> currentStageNormalPopItemMasterList = new List<ItemMaster>();
	private List<ItemMaster> currentStageSpecialPopItemMasterList = new List<ItemMaster>();


	// Use this for initialization
	void Awake () {
		itemMasterTable = new ItemMasterTable ();
		itemMasterTable.Load ();

		stageManager = GameObject.FindObjectOfType<StageManager>();
		shopManager = GameObject.FindObjectOfType<ShopManager>();
		specialDialogManager = GameObject.FindObjectOfType<SpecialDialogManager>();
		levelManager = GameObject.FindObjectOfType<LevelManager>();
		popManager = GameObject.FindObjectOfType<PopManager>();
		itemPanelManager = GameObject.FindObjectOfType<ItemPanelManager>();
		feverManager = GameObject.FindObjectOfType<FeverManager>();
		statusManager = GameObject.FindObjectOfType<StatusManager>();
		hpManager = GameObject.FindObjectOfType<HpManager>();

		maxItemId = itemMasterTable.GetMaxItemId();

		//今のstageとloop数に対応したポップItemListを作っておく。
		var stageInt = levelManager.getCurrentLevelStage() + 1;
		var loopInt = levelManager.getLoopCount();
		currentStageNormalPopItemMasterList = itemMasterTable.GetStageNormalAvailableDataList(stageInt, loopInt);
		currentStageSpecialPopItemMasterList = itemMasterTable.GetStageSpecialAvailableDataList(stageInt, loopInt);

		// Must come after itemPanelManager is found, because UpdateItemAttackNum calls its
		// UpdateAttackSumText.
		UpdateItemAttackNum();

		attackAddTextUtScale = attackAddTextContainer.GetComponent<uTools.uTweenScale>();
		// The popup starts hidden; AddStagePopItem shows it again.
		attackAddTextContainer.gameObject.SetActive(false);
	}
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		// Taps are ignored while the stage reports it cannot be tapped.
		if(!stageManager.IsCanTapStageObj() ){
			return;
		}

		// GetMouseButton is true on every frame the button is held, so dragging over several items
		// collects each of them.
		if (Input.GetMouseButton(0)){
			_touch();
		}
	}
	private	void _touch()
	{
	 	// Mask with only the "item" layer bit set, so other colliders are ignored.
	 	int layerMask = (1 << (LayerMask.NameToLayer ("item")));
		// A zero direction and zero distance turn the ray into a point query at the tap's world
		// position.
		RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 0, layerMask);

		//　当たったオブジェクトがあれば発車
		if (hit.collider != null)
		{
			//当たっていたら消す
			var hitObj = hit.collider.gameObject;
			if(isAvailableObject(hitObj)){
				AudioManager.Instance.PlaySe("decision21",1.0f);

				var itemId = hitObj.GetComponent<Item>().itemId;
				var sprite = hitObj.GetComponent<SpriteRenderer>().sprite;
				// The tapped object is swapped for a flying copy with the same sprite; the owned
				// count rises only when that copy reaches goalPosObj.
				var moveObj = Instantiate(moveObjPrefab,hitObj.transform .position,hitObj.transform .rotation) as GameObject;
				moveObj .GetComponent<ItemMoveObj>().StartMove(itemId,sprite,goalPosObj);
				Destroy(hitObj);
			}
		}
	}
	private bool isAvailableObject(GameObject obj){
		// Any tag that begins with "item" passes.
		return obj.tag.StartsWith("item");
	}
				
	public float GetItemCompPercent(){
		var haveNum = 0;	//獲得済みのitemの種類
		foreach(ItemMaster data in itemMasterTable.All){
			if(GetItemHaveNum(data.id) > 0){
				haveNum++;
			}
		}
		// Percentage of master rows owned at least once; 30 owned out of 120 rows gives 25. The
		// float cast avoids integer division.
		return haveNum / (float)itemMasterTable.All.Count *100f;
	}

	public bool IsItemComp(){
		// Equals exactly 100 when every row is owned, since haveNum / count is then exactly 1.
		return GetItemCompPercent() == 100f;
	}

	public int GetItemHaveNum(int itemId){
		// An item that was never saved reads as 0.
		var num = PlayerPrefs.GetInt(GetItemHaveNumSaveKey(itemId),0);
		return num;
	}

	private void AddItemHaveNum(int itemId){
		var newHaveNum = GetItemHaveNum(itemId) + 1;
		PlayerPrefs.SetInt(GetItemHaveNumSaveKey(itemId), newHaveNum);
		PlayerPrefs.Save();

		// Only the first copy sets the new flag and refreshes the completion rate and state.
		if(newHaveNum == 1){
			SetItemNewState(itemId,true);	//ニューフラグ
			itemPanelManager.UpdateCompPerText();	//コンプリート率更新
			popManager.UpdateIsItemCompState();		//コンプリート状態更新
		}
		UpdateItemAttackNum();	//回避回数を更新
		itemPanelManager.UpdateGachaForceRarityImageState();	//アイテム獲得したからガチャ関連のレアリティステータスを更新
	}

	public bool IsMaxHaveNum(int itemId){
		return GetItemHaveNum(itemId) >= MAX_HAVE_NUM;
	}

	private string GetItemHaveNumSaveKey(int itemId){
		return itemHaveNumSaveKey + "_" + itemId;
	}

	public int GetMaxItemId(){
		return maxItemId;
	}


	public void AddStagePopItem(int itemId){
		// The item leaves the field, so its popped-but-uncollected count drops before the owned
		// count rises, keeping GetRemainExistNum consistent.
		popManager.minusAlreadyPopItemNumFromItemId(itemId);
		AddItemHaveNum(itemId);

		//テキスト表示とアニメーション
		attackAddText.text = "+" + NumStringConverter.NumConvertToDispString(GetItemMasterData(itemId).attack_num);
		attackAddTextContainer.gameObject.SetActive(true);
		StartCoroutine(PlayAttackAddTextAnimation());
	}

	private IEnumerator PlayAttackAddTextAnimation () {
		attackAddTextAnimationCounter++;

		//スケーリング開始
		var tempCounter = attackAddTextAnimationCounter;
		attackAddTextUtScale.Reset();
		attackAddTextUtScale.from = Vector3.zero;
		attackAddTextUtScale.to = Vector3.one;
		attackAddTextUtScale.easeType = uTools.EaseType.easeOutBack;
		attackAddTextUtScale.duration = 0.2f;
		attackAddTextUtScale.Play(uTools.PlayDirection.Forward);
		// If another popup starts during this wait, the counter moves on and this coroutine skips
		// the shrink, leaving the newer animation in charge.
		yield return new WaitForSeconds(1.5f);

		if(tempCounter == attackAddTextAnimationCounter){
			attackAddTextUtScale.Reset();
			attackAddTextUtScale.from = Vector3.one;
			attackAddTextUtScale.to = Vector3.zero;
			attackAddTextUtScale.easeType = uTools.EaseType.linear;
			attackAddTextUtScale.duration = 0.2f;
			attackAddTextUtScale.Play(uTools.PlayDirection.Forward);
			yield return new WaitForSeconds(0.2f);

			// Checked again because a new popup may start during the 0.2 s shrink.
			if(tempCounter == attackAddTextAnimationCounter){
				attackAddText.text = string.Empty;
				attackAddTextContainer.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Updates the count, new flag and attack total like a stage pop, but without the popup text or
	/// the popped-count change.
	/// </summary>
	public void AddGachaPopItem(int itemId){
		AddItemHaveNum(itemId);
	}

	public void AddDebugItem(int itemId){
		AddItemHaveNum(itemId);		
	}


	/// <summary>
	/// Weighted random draw over the normal list plus the special items whose conditions hold right
	/// now; 0 means nothing pops.
	/// </summary>
	public int GetPopItemId(){
		var availableSpecialPopItemList = GetNowAvailableSpecialPopItemList();
		var popTargetList = new List<ItemMaster>();
		popTargetList.AddRange(currentStageNormalPopItemMasterList);
		popTargetList.AddRange(availableSpecialPopItemList);

		//重み総計算
		var totalWeight = 0;
		foreach(var itemMaster in popTargetList){
			totalWeight += itemMaster.pop_stage_weight;
		}

		if(totalWeight == 0){
			//ポップ対象アイテムがない
			return 0;
		}
		// Integer Random.Range excludes its upper bound, so rdNum runs from 0 to totalWeight - 1.
		var rdNum = Random.Range(0, totalWeight);

		totalWeight = 0;
		// Weights 5, 3, 2 give a total of 10; with rdNum 6 the running sums are 5, then 8, so the
		// second row wins.
		foreach(var itemMaster in popTargetList){
			totalWeight += itemMaster.pop_stage_weight;
			if(totalWeight > rdNum){
				// A drawn item at its cap returns 0 instead of redrawing, so capped items still
				// take up their share of the weight.
				if(GetRemainExistNum(itemMaster.id) > 0){
					return itemMaster.id;
				}else{
					return 0;	//存在上限到達　ポップしない
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Rebuilt on each call because the conditions read live state: pop counts, fever, status
	/// levels, clock, HP and money.
	/// </summary>
	private List<ItemMaster> GetNowAvailableSpecialPopItemList(){
		var result = new List<ItemMaster>();
		foreach(var itemMaster in currentStageSpecialPopItemMasterList){
			switch(itemMaster.pop_condition_type){
				case "stage_coin" : 
					if(popManager.GetAlreadyPopCoinNum() >= itemMaster.pop_condition_num){
						result.Add(itemMaster);
					}
					break;
				case "stage_ball" : 
					if(popManager.GetAlreadyPopBallNum() >= itemMaster.pop_condition_num){
						result.Add(itemMaster);
					}
					break;
				case "item_comp_per" : 
					// The cast truncates, so 99.9 percent counts as 99.
					if( (int)GetItemCompPercent() >= itemMaster.pop_condition_num){
						result.Add(itemMaster);
					}
					break;
				case "fever_max" :
					if(feverManager.isFeverGaugeMax() ){
						result.Add(itemMaster);
					}
					break;
				case "attack_lv" :
					if(statusManager.GetStatusLv("attack") >= itemMaster.pop_condition_num){
						result.Add(itemMaster);
					}
					break;
				case "money_lv" :
					if(statusManager.GetStatusLv("moneyRate") >= itemMaster.pop_condition_num){
						result.Add(itemMaster);
					}
					break;
				case "fever_lv":
					if(statusManager.GetStatusLv("feverTime") >= itemMaster.pop_condition_num){
						result.Add(itemMaster);
					}
					break;
				case "max_damage":
					if(HighScore.Get() >= itemMaster.pop_condition_num){
						result.Add(itemMaster);
					}
					break;
				case "hour":
					var date = System.DateTime.Now;
					// Local clock hour, 0 to 23.
					if(date.Hour == itemMaster.pop_condition_num){
						result.Add(itemMaster);
					}
					break;
				case "day_of_week":
					var dateTime = System.DateTime.Now;
					// DayOfWeek numbers Sunday as 0 through Saturday as 6.
					if((int)dateTime.DayOfWeek == itemMaster.pop_condition_num){
						result.Add(itemMaster);
					}
					break;
				case "hp_zorome":
					Debug.Log("IsZorome:" + NumStringConverter.NumConvertToDispString(hpManager.GetCurrentHp()));
					if(NumStringConverter.IsZorome(hpManager.GetCurrentHp())){
						Debug.Log("zorome!!");
						result.Add(itemMaster);
					}
					break;

				case "money_num_sum":
					if(NumStringConverter.IsNumSumEqual(GameMoney.Get(), (int)itemMaster.pop_condition_num)){
						result.Add(itemMaster);
					}
					break;
				case "saturday_night_fever":
					var saturdayNightDate = System.DateTime.Now;
					if(saturdayNightDate.DayOfWeek == System.DayOfWeek.Saturday){
						var saturdayNightHour = System.DateTime.Now.Hour;
						// Matches only the 21 o'clock hour, 21:00 to 21:59 local time, and only
						// while fever mode is on.
						if(saturdayNightHour >= 21 && saturdayNightHour <= 21 && feverManager.isFeverMode()){
							result.Add(itemMaster);
						}
					}
					break;
				case "lunch_time":
					var nowDate = System.DateTime.Now;
					int nowDayOfWeek = (int)nowDate.DayOfWeek;
					// Monday to Friday, from 12:45 to 12:59.
					if(nowDayOfWeek >= 1 && nowDayOfWeek <= 5){
						var nowHour = System.DateTime.Now.Hour;
						if(nowHour == 12){
							int nowMin = System.DateTime.Now.Minute;
							if(nowMin >= 45 && nowMin <= 59){
								result.Add(itemMaster);
							}
						}
					}
					break;
				default:
					// Unknown condition types are logged and never pop.
					Debug.Log(itemMaster.pop_condition_type + " is non-defined condition type");
					break;
			}
		}
		return result;
	}


	/// <summary>
	/// forceRarity 0 means any rarity. Unlike GetPopItemId, capped items are filtered out before
	/// the draw, so the draw never lands on one.
	/// </summary>
	public int GetGachaPopItemId(int forceRarity = 0){
		var popTargetList = new List<ItemMaster>();

		foreach(var itemMaster in itemMasterTable.All){
			if(itemMaster.pop_gacha_weight > 0 && GetRemainExistNum(itemMaster.id) > 0){
				if(forceRarity == 0 || itemMaster.rarity == forceRarity){
					popTargetList.Add(itemMaster);
				}
			}
		}
		Debug.Log("ポップアイテム候補：" + popTargetList.Count);

		//重み総計算
		int totalWeight = 0;
		foreach(var itemMaster in popTargetList){
			totalWeight += itemMaster.pop_gacha_weight;
		}

		if(totalWeight == 0){
			//ポップ対象アイテムがない
			return 0;
		}
		var rdNum = Random.Range(0, totalWeight);

		totalWeight = 0;
		foreach(var itemMaster in popTargetList){
			totalWeight += itemMaster.pop_gacha_weight;
			if(totalWeight > rdNum){
				return itemMaster.id;
			}
		}
		return 0;
	}

	//　ゲームに存在しているアイテムから残存存在可能数を取得する。
	private int GetRemainExistNum(int itemId){
		// Owning 990 with 5 on the field leaves 999 - 990 - 5 = 4; the result never drops below 0.
		var result = Mathf.Max(0, MAX_HAVE_NUM - GetItemHaveNum(itemId) - popManager.GetAlreadyPopItemNumFromItemId(itemId)); 
		return result;
	}
	/// <summary>
	/// Total copies still obtainable across every gacha-eligible row.
	/// </summary>
	public int GetGachaRemainItemHaveNum(){
		int result = 0;
		foreach(var itemMaster in itemMasterTable.All){
			if(itemMaster.pop_gacha_weight > 0){
				result += GetRemainExistNum(itemMaster.id);
			}
		}
		return result;
	}

	public bool IsRemainGachaItemForceRarity(int rarity){
		foreach(var itemMaster in itemMasterTable.All){
			if(itemMaster.rarity == rarity && itemMaster.pop_gacha_weight > 0 && GetRemainExistNum(itemMaster.id) > 0){
				return true;
			}
		}
		return false;
	}



	/// <summary>
	/// Reads PlayerPrefs for every row, so each call costs one lookup per item.
	/// </summary>
	private void UpdateItemAttackNum(){
		itemAttackNum = 0;
		foreach(var itemMaster in itemMasterTable.All){
			itemAttackNum += GetItemHaveNum(itemMaster.id) * itemMaster.attack_num;
		}
		itemPanelManager.UpdateAttackSumText();
	}

	public decimal GetItemAttackNum(){
		return itemAttackNum;
	}

	public List<ItemMaster> GetItemMasterListFromRarity(int rarity){
		var result = new List<ItemMaster>();

		foreach(var itemMaster in itemMasterTable.All){
			if(itemMaster.rarity == rarity){
				result.Add(itemMaster);
			}
		}
		return result;
	}


	public ItemMaster GetItemMasterData(int itemId){
		return itemMasterTable.Get(itemId);
	}
	public string GetItemImageName(int itemId){
		return itemMasterTable.Get(itemId).image;
	}
	public List<ItemMaster> GetAllItemMasterData(){
		return itemMasterTable.All;
	}


	public bool GetItemNewState(int itemId){
		// Stored as 1 or 0 because PlayerPrefs has no bool type.
		return PlayerPrefs.GetInt(GetItemNewStateSaveKey(itemId),0) == 1;
	}

	public void SetItemNewState(int itemId,bool flag){
		var setData = flag ? 1 : 0;
		PlayerPrefs.SetInt(GetItemNewStateSaveKey(itemId), setData);
		PlayerPrefs.Save();
		// The panel's new-item markers are refreshed on every change.
		itemPanelManager.UpdateNewImageStatus();
	}
	public bool IsExistNewItem(){
		foreach(var itemMaster in itemMasterTable.All){
			if(GetItemNewState(itemMaster.id)){
				return true;
			}
		}
		return false;
	}

	private string GetItemNewStateSaveKey(int itemId){
		return itemNewStateSaveKey + "_" + itemId;
	}
}
