/*
 * Runs the fever mode with a gauge that fills with real elapsed time and a timed fever phase.
 * Outside fever, Update turns the seconds since a saved timestamp into points kept in PlayerPrefs,
 * and the button unlocks once the points reach MAX_FEVER_POINT. StartFever plays a timed intro
 * coroutine that zeroes the points, stamps the start time and switches the bar to show the fever
 * seconds left. Update ends fever when those seconds run out. ForceFeverEnd instead ends it and
 * refills the gauge. All of Update's work is skipped unless the stage state is NORMAL, so the
 * intro and other stage states freeze both timers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class FeverManager : MonoBehaviour
{
	public Slider feverBar;
	public Button feverButton;
	public Text feverStatusText;
	public int MAX_FEVER_POINT = 180;
	public int ADD_FEVER_POINT_PER_SEC = 1;

	private string feverPointSaveKey = "feverPoint";
	private string feverGaugeUpdateDateSaveKey = "feverGaugeUpdateDate";
	private string feverStartDateSaveKey = "feverStartDate";

	public Sprite feverButtonGoingSprite;
	public Sprite feverButtonChargingSprite;

	private StageManager stageManager;
	private StatusManager statusManager;
	private DamageManager damageManager;
	private SpecialDialogManager specialDialogManager;
	private ShopManager shopManager;

	/// <summary>
	/// True from the end of the intro's first second until EndFever or ForceFeverEnd; it picks
	/// which branch Update runs and which range the bar uses.
	/// </summary>
	private bool isFever = false;
	/// <summary>
	/// Mirrors whether the button is clickable; set only by SetFeverEnable and SetFeverDisable.
	/// </summary>
	private bool isFeverEnable = false;

	public GameObject feverEffectPrefab;
	public GameObject feverButtonEffectPrefab;
	private GameObject feverEffectObj;

	public GameObject feverOkButton;
	public GameObject feverOkTextEffectObj;
	public GameObject feverGoingTextEffectObj;

	public GameObject feverStartEffectPrefab;

	void Awake ()
	{
		stageManager = FindObjectOfType<StageManager>();
		statusManager = FindObjectOfType<StatusManager>();
		damageManager = FindObjectOfType<DamageManager>();
		shopManager = FindObjectOfType<ShopManager>();
		specialDialogManager = FindObjectOfType<SpecialDialogManager>();

		feverOkButton.SetActive(false);
		feverOkTextEffectObj.SetActive(false);
		feverGoingTextEffectObj.SetActive(false);
	}

	void Start ()
	{
		SetBarMinMaxValue();
	}

	void Update ()
	{
		if (stageManager.state != StageManager.STATE.NORMAL) {
			return;
		}
	
		if (isFever) {
			//フィーバー中

			double passedFeverSec = TimeManager.getPassedSecFromLastSaveDate(feverStartDateSaveKey);
			// Seconds left, clamped at 0; e.g. feverTime 30 and 12.5 seconds passed gives 17.5.
			float restFeverGaugeSec = Mathf.Max (0, (float)(GetMaxFeverTimeSec() - passedFeverSec));
			feverBar.value = restFeverGaugeSec;

			if (restFeverGaugeSec <= 0) {
				EndFever ();
			}

		} else {
			//フィーバー中以外

			double feverGaugeUpdateRestSec = TimeManager.getPassedSecFromLastSaveDate(feverGaugeUpdateDateSaveKey);
			// Points are added only in whole seconds, and the stamp is reset straight after. With
			// 2.7 seconds passed and a rate of 1, 2 points are added and the 0.7 is not carried
			// over.
			if (feverGaugeUpdateRestSec >= 1) {
				int addPoint = (int)(feverGaugeUpdateRestSec * (ADD_FEVER_POINT_PER_SEC));
				AddFeverPoint (addPoint);
				TimeManager.updateLastSaveDate (feverGaugeUpdateDateSaveKey);

				// The isFeverEnable check keeps the button effect from being spawned again each
				// second once the gauge is full.
				if (!isFeverEnable && GetFeverPoint () >= MAX_FEVER_POINT) {
					SetFeverEnable ();
				}

				if (!isFeverEnable) {
					feverStatusText.text = "あと" + GetFeverGaugeMaxRemainString () + "で回復";
				}

			}
		}


	}

	void SetFeverEnable ()
	{
		isFeverEnable = true;
		feverButton.interactable = isFeverEnable;
		feverStatusText.text = string.Empty;
		Instantiate (feverButtonEffectPrefab);
		feverOkButton.SetActive(true);
		feverOkTextEffectObj.SetActive(true);
	}

	void SetFeverDisable ()
	{
		isFeverEnable = false;
		feverButton.interactable = isFeverEnable;
		feverOkButton.SetActive(false);
		feverOkTextEffectObj.SetActive(false);
	}


	/// <summary>
	/// The one slider shows two scales: 0..MAX_FEVER_POINT for the gauge and 0..feverTime seconds
	/// during fever. It must be called whenever isFever changes.
	/// </summary>
	private void SetBarMinMaxValue()
	{
		if (isFever) {
			feverBar.minValue = 0;
			feverBar.maxValue = GetMaxFeverTimeSec();

		} else {
			feverBar.minValue = 0;
			feverBar.maxValue = MAX_FEVER_POINT;
		}
	}

	/// <summary>
	/// Ignores the call unless the stored points are full, so a stale button press cannot start
	/// fever early.
	/// </summary>
	public void StartFever()
	{
		if (GetFeverPoint () < MAX_FEVER_POINT) {
			return;
		}

		StartCoroutine(PlayFeverStartEffect());
	}

	private IEnumerator PlayFeverStartEffect()
	{
		FindObjectOfType<AdManager>().HideBanner();
		// Moving the stage out of NORMAL pauses Update for the whole intro, so neither the gauge
		// nor a fever timer runs before the start is stamped.
		stageManager.state = StageManager.STATE.FEVER_START_WAITING;

		AudioManager.Instance.PlaySe("robot-footstep2");

		AudioManager.Instance.StopBgmImmediately();

		GameObject feverStartEffectObj = (GameObject)Instantiate (feverStartEffectPrefab);

		AudioManager.Instance.LoadSe("ban1");
		AudioManager.Instance.LoadBgm("fever");

		yield return new WaitForSeconds(1.0f);

		// The button is disabled during fever, so swapping its disabled sprite changes what it
		// shows while fever runs.
		var st = feverButton.GetComponent<Button>().spriteState;
		st.disabledSprite = feverButtonGoingSprite;
		feverButton.GetComponent<Button>().spriteState = st;

		// Stamping the start before isFever is set makes the first fever Update measure from this
		// moment.
		TimeManager.updateLastSaveDate (feverStartDateSaveKey);
		SetFeverPoint (0);

		isFever = true;
		SetFeverDisable ();
		SetBarMinMaxValue ();
		feverStatusText.text = string.Empty;
		FindObjectOfType<GlassEffect> ().Exec ();

		Destroy(feverStartEffectObj);

		yield return new WaitForSeconds(0.1f);

		// Handing back NORMAL here restarts Update, which now counts down the fever time.
		stageManager.state = StageManager.STATE.NORMAL;

		feverGoingTextEffectObj.SetActive(true);

		feverEffectObj = (GameObject)Instantiate (feverEffectPrefab);

		yield return new WaitForSeconds(0.1f);

		AudioManager.Instance.PlaySe("ban1");

		AudioManager.Instance.PlayBgm("fever");

		// フィーバー開始アニメーション時に風で怪我をした場合は、フィーバー終了処理が呼ばれるが
		// クラッシュした演出を入れてるので、止める
		if (stageManager.state != StageManager.STATE.NORMAL) {
			AudioManager.Instance.StopBgm ();
		}
		yield return new WaitForSeconds(0.5f);

		FindObjectOfType<AdManager>().ShowBanner();
	}

	/// <summary>
	/// Called from Update when time runs out. The shared teardown always runs, but the sound and
	/// damage changes happen only if the stage is still NORMAL. When the stage's main track is
	/// playing and the shop is open, the shop track is chosen instead.
	/// </summary>
	private void EndFever()
	{
		ExecFeverEndCommon ();

		if (stageManager.state == StageManager.STATE.NORMAL) {
			AudioManager.Instance.PlaySe("gong-played2");

			string bgmName = stageManager.GetMainBgmName();
			if (bgmName == "main" && shopManager.isShopShowing) {
				bgmName = "shop";
			}
			AudioManager.Instance.PlayBgmCrossFade(bgmName);
			damageManager.SetFeverEnd ();
		}
	}

	/// <summary>
	/// Ends fever without the end sound and fills the gauge to full. The button then unlocks on the
	/// next Update that sees at least one second passed.
	/// </summary>
	public void ForceFeverEnd()
	{
		if (!isFever) {
			// nop
			return;
		}

		ExecFeverEndCommon ();
		AddFeverPoint (MAX_FEVER_POINT);
	}

	/// <summary>
	/// The gauge timestamp is reset here so that time spent in fever does not count as charging
	/// once Update goes back to the gauge branch.
	/// </summary>
	private void ExecFeverEndCommon()
	{
		// 必ず実行

		feverGoingTextEffectObj.SetActive(false);

		var st = feverButton.GetComponent<Button>().spriteState;
		st.disabledSprite = feverButtonChargingSprite;
		feverButton.GetComponent<Button>().spriteState = st;

		TimeManager.updateLastSaveDate (feverGaugeUpdateDateSaveKey);
		isFever = false;

		if (feverEffectObj != null) {
			Destroy (feverEffectObj);
		}
		SetBarMinMaxValue();
	}

	private void AddFeverPoint(int addNum)
	{
		// Caps at the maximum; e.g. 170 + 20 with max 180 stores 180.
		int newFeverPoint = Mathf.Min (addNum + GetFeverPoint(), MAX_FEVER_POINT);
		SetFeverPoint (newFeverPoint);
	}

	private void SetFeverPoint(int newNum)
	{
		// Writes the points and shows them on the bar, which reads correctly only while the bar
		// uses the gauge range.
		PlayerPrefs.SetInt(feverPointSaveKey, newNum);
		feverBar.value = newNum;
	}

	private int GetFeverPoint()
	{
		return PlayerPrefs.GetInt(feverPointSaveKey, 0);
	}

	public bool isFeverMode()
	{
		return isFever;
	}

	public bool isFeverGaugeMax()
	{
		return isFeverEnable;
	}

	private int GetMaxFeverTimeSec()
	{
		// The level parameter is truncated to whole seconds.
		return (int)statusManager.GetLvParam ("feverTime");
	}

	public void SetFeverGaugeMax()
	{
		AddFeverPoint (MAX_FEVER_POINT);
		Dialog.ShowTitleDialog("フィーバーゲージが\nMAXになりました！");
	}

	private string GetFeverGaugeMaxRemainString()
	{
		int remainSec = GetFeverGaugeMaxRemainSec ();
		int remainMin = remainSec / 60;
		// Formats as mm:ss; e.g. 135 seconds gives "02:15".
		return remainMin.ToString("D2") + ":" + (remainSec % 60).ToString("D2");
	}

	private int GetFeverGaugeMaxRemainSec()
	{
		// Integer division, so ADD_FEVER_POINT_PER_SEC must not be 0; e.g. (180 - 45) / 1 = 135
		// seconds.
		return (MAX_FEVER_POINT - GetFeverPoint ()) / ADD_FEVER_POINT_PER_SEC;
	}

	//local notification
	public double GetFeverNoticeSec()
	{
		return GetFeverGaugeMaxRemainSec ();
	}
		
}
