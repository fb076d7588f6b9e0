/*
 * Runs the tap-combo damage loop. While the stage accepts taps, holding the pointer over an object
 * tagged ball starts that object's attack and counts it as alive, and Hit adds damage to a running
 * combo total. Once no attack has been alive for more than half a second, the combo ends. A
 * coroutine then applies the total to HP, shakes the camera, shows the character in its damage
 * pose and later its normal pose, and may show an interstitial. The character is rebuilt from a
 * prefab for each pose, and its sorting layer and effect anchor are refreshed each time.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class DamageManager : MonoBehaviour {

	//ダメージテキストPop
	public Text damageTextPop;
	//ダメージテキストLast
	public Text damageTextLast;

	//ダメージテキスト振動時間
	public float shakeTotalTime;
	//ダメージテキスト振動数
	public int shakeTotalWiggleCount;
	//ダメージテキスト振動幅
	public Vector3 shakeWiggleRange;

	//HPManager
	HpManager hpManager;
	//PopManager
	PopManager popManager;
	//StageManager
	StageManager stageManager;
	//ShopManager
	ShopManager shopManager;
	//StatusManager
	StatusManager statusManager;
	//FeverManager
	FeverManager feverManager;
	//LevelDesignManager
	LevelDesignManager levelDesignManager;
	//SpecialDialogManager
	SpecialDialogManager specialDialogManager;
	//LevelManager
	LevelManager levelManager;
	//HighScoreManager
	HighScoreManager highScoreManager;
	//ItemManager
	ItemManager itemManager;

	//キャラプレハブのヒットモーション
	GameObject catHitPrefab;
	//キャラプレハブのダメージモーション
	GameObject catDamagePrefab;

	//コンボしているかどうか
	bool isComboGoing = false;

	//現在触れられるキューブの数
	int aliveMoveObjCount = 0;

	//コンボ終了タイマー
	float comboEndTimer = 0.0f;

	//何kaコンボしているか
	int comboCount = 0;

	//コンボダメージ数
	decimal comboDamageNum = 0;
	//前回のコンボダメージ数
	decimal lastComboDamageNum = 0;

	//MAXダメージ数
	decimal MAX_DAMAGE = decimal.Parse("9999000000000000000000000000", System.Globalization.CultureInfo.InvariantCulture);


	/// <summary>
	/// Set by HideChara; once true, updateCatObj no longer replaces the character.
	/// </summary>
	bool isDead = false;

	bool isAdShowed = false;

	//テキストポップAnimator
	Animator damageTextPopAnimator;
	//テキストラストAnimator;
	Animator damageTextLastAnimator;

	/// <summary>
	/// Shakes the main camera transform: Initialize starts a shake, and LateUpdate advances it
	/// every frame.
	/// </summary>
	Fie.Utility.Wiggler wiggler;

	//現在表示中のネコ
	GameObject catObj;
	/// <summary>
	/// Holds the current pose, which is normal, hit or damage; the end coroutine checks it before
	/// going back to normal.
	/// </summary>
	string currentCatType = null;
	string catObjLayerName = "stage";

	Vector3 catObjEffectPos;

	/// <summary>
	/// Set by SetFeverEnd and cleared the first time a combo end finds normal state with fever off
	/// and the gauge not full.
	/// </summary>
	bool isFeverEnd = false;

	//ダメージ表示アニメーションカウンタ
	int damageAnimationCounter = 0;

	void Awake(){
		hpManager = FindObjectOfType<HpManager>();
		popManager = FindObjectOfType<PopManager>();
		stageManager = FindObjectOfType<StageManager>();
		shopManager = FindObjectOfType<ShopManager>();
		statusManager = FindObjectOfType<StatusManager>();
		feverManager = FindObjectOfType<FeverManager>();
		levelDesignManager = FindObjectOfType<LevelDesignManager>();
		specialDialogManager = FindObjectOfType<SpecialDialogManager>();
		levelManager = FindObjectOfType<LevelManager>();
		highScoreManager = FindObjectOfType<HighScoreManager>();
		itemManager = FindObjectOfType<ItemManager>();
	}

	// Use this for initialization
	void Start () {
		damageTextPopAnimator = damageTextPop.GetComponent<Animator>();
		damageTextLastAnimator = damageTextLast.GetComponent<Animator>();
		updateCatObj("normal");

		wiggler = new Fie.Utility.Wiggler(Camera.main.transform);

		catHitPrefab       = levelDesignManager.GetCharaHitPrefab();
		catDamagePrefab    = levelDesignManager.GetCharaDamagePrefab();
	}
	
	// Update is called once per frame
	void Update () {

		//コンボ終了
		if(isComboGoing && aliveMoveObjCount==0 ){
			// Counts only while a combo is open and no attack is alive. Each attack's finish
			// callback resets it, so the half second runs from the last finish.
			comboEndTimer += Time.deltaTime;//コンボ終了タイマーの更新
			//コンボ終了タイミング
			if(comboEndTimer>0.5f){
				// execComboEndDamage clears isComboGoing before its first yield, so this fires
				// once per combo rather than on every later frame.
				EndCombo();//コンボ終了
			}
		}

		// The combo-end check above still runs when taps are blocked; only new touches are
		// skipped.
		if(!stageManager.IsCanTapStageObj()){
			return;
		}

		// This is true on every frame the button is held, not just the frame it is pressed, so
		// _touch runs each of those frames.
		if(Input.GetMouseButton(0)){
			_touch();
        }
    }

	void LateUpdate(){
		wiggler.UpdateWiggler(Time.deltaTime);
	}

	void _touch () {
		
		// NameToLayer gives the layer index, and shifting 1 by that index builds a mask that holds
		// only that layer.
		int layerMask = 1 << LayerMask.NameToLayer("ball");
		// With a zero direction and zero distance this works as a point test: it returns a
		// collider on that layer that overlaps the pointer's world position.
		RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.zero, 0.0f, layerMask);
		
		//衝突したオブジェクトあり
		if (hit.collider != null) {
			//ヒットしたGameObject取得
			GameObject obj = hit.collider.gameObject;
			
			//ボールヒットならコンボ開始
			if(isAvailableObject(obj)){
				StartCombo();

				aliveMoveObjCount =  aliveMoveObjCount + 1;

				//攻撃開始
				obj.GetComponent<Ball>().StartAttack(()=>{
					//消滅コールバックでカウントDown
					aliveMoveObjCount = aliveMoveObjCount - 1;
					comboEndTimer = 0.0f;
				});

			}
		}
		
	}
	
	void StartCombo(){
		if(!isComboGoing){
			isComboGoing = true;
			// Counters reset only on the first touch of a combo; later touches while isComboGoing
			// is true keep the running count and damage.
			aliveMoveObjCount = 0;
			comboCount = 0;

			comboDamageNum = 0;
			lastComboDamageNum = 0;
		}
	}
	
	public void Hit(int damageRate){
		
		updateCatObj("hit");

		comboCount = comboCount + 1;//何連続目か記録
		
		//前回加算時のコンボ数の記録
		lastComboDamageNum = comboDamageNum;
		// Example: attack level 10 plus item attack 5 at rate 3 adds (10+5)*3 = 45 to the total.
		comboDamageNum = comboDamageNum + _getDamageNnum(damageRate);//総額のコンボ数記録
		// The total is capped at MAX_DAMAGE before it is reported as the current score.
		if(comboDamageNum >= MAX_DAMAGE){
			comboDamageNum = MAX_DAMAGE;
		}
		highScoreManager.SetCurrentScore(comboDamageNum);

		UpdateText();
	}


	//コンボ終了メソッド
	void EndCombo() {
		StartCoroutine(execComboEndDamage());
	}


	IEnumerator execComboEndDamage(){
		isComboGoing = false;
		
		// Each combo end bumps the shared counter and keeps its own copy. If combos end at 0 s and
		// 1 s, the first run holds 1 while the counter is already 2 at its final check, so it
		// leaves the text and the pose alone.
		damageAnimationCounter = damageAnimationCounter + 1;
		int tempCounter = damageAnimationCounter;

		// Polls every half second until the stage is back in normal state, holding the damage back
		// meanwhile.
		while (stageManager.state != StageManager.STATE.NORMAL) {
			yield return new WaitForSeconds(0.5f);
		}

		damageTextPop.text = string.Empty;

		wiggler.Initialize(shakeTotalTime,
               				shakeTotalWiggleCount,
               				shakeWiggleRange);
		damageTextLast.text = NumStringConverter.NumConvertToDispString(comboDamageNum);
		damageTextLastAnimator.Play("damegeTextLast", 0, 0);

		//ネコAnimation
		updateCatObj("damage");
		//Damege音
		AudioManager.Instance.PlaySe("ko1",1);

		//HPマイナス処理
		hpManager.minusCurrentHp(comboDamageNum);
		// Zeroed once HP has taken it, so the final text shown above keeps the old total.
		comboDamageNum = 0;


		yield return new WaitForSeconds(0.5f);

		//フィーバー終了直後はここでセリフ出す
		if(isFeverEnd && stageManager.state == StageManager.STATE.NORMAL && !feverManager.isFeverMode() && !feverManager.isFeverGaugeMax()){
			isFeverEnd = false;
			specialDialogManager.CheckFeverEndTiming();
		}

		yield return new WaitForSeconds(0.75f);//Animation分待つ

		//カウンターが一致した場合のみ消去
		if(currentCatType == "damage" && damageAnimationCounter == tempCounter){
			damageTextLast.text = string.Empty;


			updateCatObj("normal");
			
			//広告制御
			if(popManager.GetPopItemNum()<=6 
			   && !feverManager.isFeverGaugeMax() 
			   &&!feverManager.isFeverMode()
			   && levelManager.getCurrentLevelStage()>1 
			   && !specialDialogManager.isDialogShowing
			   && stageManager.state == StageManager.STATE.NORMAL
			   ){

				// Reached only on the latest combo end, with 6 or fewer pop items, fever neither
				// full nor active, level stage above 1, no special dialog open and normal state.
				FindObjectOfType<AdManager>().ShowInterstitialOnce();
			}
		}
	}

	void UpdateText(){
		damageTextPop.text = NumStringConverter.NumConvertToDispString(comboDamageNum);
		damageTextPopAnimator.Play("damegeTextPop", 0, 0);
		// Clearing the last total keeps it from showing beside the new running total.
		if(damageTextLast.text != string.Empty){
			damageTextLast.text = string.Empty;
		}
	}

	//指定したオブジェクトがタップイベントの対象かどうか
	bool isAvailableObject(GameObject obj){
		// This is a prefix match, so the tag ball and any tag beginning with ball qualify.
		return obj.tag.StartsWith("ball");
	}

	/// <summary>
	/// Public wrapper over the damage formula; damageRate defaults to 1.
	/// </summary>
	public decimal GetGamageNum( int damageRate = 1){
		return _getDamageNnum(damageRate);
	}

	decimal _getDamageNnum(int damageRate){
		return (statusManager.GetLvParam("attack") + itemManager.GetItemAttackNum()) * damageRate;
	}

	void updateCatObj(string type){
		if(isDead){
			return;
		}
		// Recorded so the end coroutine can tell whether a later Hit replaced the damage pose.
		currentCatType = type;

		//既存のネコを削除
		if(catObj!=null){
			Destroy(catObj.gameObject);
		}

		GameObject prefab;

		switch(type){
		case "hit":
			prefab = catHitPrefab;
			break;
		case "damage":
			prefab = catDamagePrefab;
			break;
		default:
			prefab = levelDesignManager.GetCharaPrefab();
			break;
		}

		catObj = (GameObject)Instantiate(prefab);
		catObj.transform.position = levelDesignManager.GetCharaPos();
		// Only the normal pose is parented to the animation root. With worldPositionStays false,
		// the position set above becomes its local offset from that root.
		if(type == "normal"){
			GameObject root = levelDesignManager.GetCharaAnimationRootObj();
			catObj.transform.SetParent(root.transform,false);
		}

		//エフェクト用透明ゲームオブジェクトの取得
		UpdateCatObjEffectPos();
		
		//レイヤー指定
		UpdateCatObjLayer();
	}

	void UpdateCatObjEffectPos(){
		// The result includes the character's own transform. The first object named effectPos
		// wins, and if none is found the previous position stays.
		Transform[] transforms = catObj.GetComponentsInChildren<Transform>();
		foreach (Transform trans in transforms) {
			if(trans.gameObject.name == "effectPos"){
				catObjEffectPos = trans.transform.position;
				return;
			}
		}
	}

	public Vector3 GetCatObjEffectPos(){
		return catObjEffectPos;

	}

	public void HideChara(){
		isDead = true;
		catObj.SetActive(false);
	}

	public void HideCatObj(){
		catObj.SetActive(false);
	}

	public void ShowCatObj(){
		catObj.SetActive(true);
	}

	/// <summary>
	/// Stored so that characters created later by updateCatObj get the same sorting layer.
	/// </summary>
	public void SetCatObjLayerName(string layerName){
		catObjLayerName = layerName;
		UpdateCatObjLayer();
	}

	void UpdateCatObjLayer(){
		// Before the first character exists the name is only kept; updateCatObj applies it.
		if(catObj==null){
			return;
		}
		// Passing true also covers inactive children.
		foreach (SpriteRenderer sr in catObj.GetComponentsInChildren<SpriteRenderer>(true)) {
			sr.sortingLayerName = catObjLayerName;
		}
	}


	public void SetResumed() {
		isAdShowed = false;
	}

	public void SetFeverEnd() {
		isFeverEnd = true;
	}

}
