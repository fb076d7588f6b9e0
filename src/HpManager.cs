/*
 * Keeps the player's current HP as a decimal string in PlayerPrefs and draws it on two 0..1
 * sliders. The main bar tweens quickly, and the red bar follows after a half-second delay, so the
 * lost part stays visible briefly. lastHp holds the value last drawn, so each update animates from
 * there. On the last stage, HP cannot drop below 1 and each hit is healed back one second later.
 * Hitting 0 elsewhere sets the stage state to HP_ZERO. Hidden-HP stages show placeholder text
 * instead of numbers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using uTools;
using System;

public class HpManager : MonoBehaviour {
	public Text currentHpText;
	public Text maxHpText;
	public Slider hpBar;
	public Slider hpBarRed;
	private string currentHpSaveKey = "currentHpString";
	
	private decimal maxHp;
	
	private StageManager stageManager;
	private LevelDesignManager levelDesignManager;
	
	private uTweenSlider hpBarTweenSlider;
	private uTweenSlider hpBarRedTweenSlider;

	private NumTextUpdater currentHpTextUpdater;
	private NumTextUpdater maxHpTextUpdater;
	
	private decimal lastHp;

	private bool isLastStage;
	private bool isHpHiddenStage;
	
	void Awake ()
	{
		stageManager = FindObjectOfType<StageManager>();
		levelDesignManager = FindObjectOfType<LevelDesignManager>();
		hpBarTweenSlider = hpBar.GetComponent<uTweenSlider>();
		hpBarRedTweenSlider = hpBarRed.GetComponent<uTweenSlider>();
		currentHpTextUpdater = currentHpText.GetComponent<NumTextUpdater>();
		maxHpTextUpdater = maxHpText.GetComponent<NumTextUpdater>();
	}
	
	void Start ()
	{
		isHpHiddenStage = levelDesignManager.IsHpHiddenStage();
		isLastStage = levelDesignManager.IsLastStage();
	}
	
	/// <summary>
	/// A stored value of 0, which is also the default when nothing is saved, is raised to 1 so a
	/// stage does not start dead. A stored value above a lower new max is cut down to the max.
	/// </summary>
	public void InitHpData(bool isSetHpMax)
	{
		maxHp = _getMaxHp();
		if (isSetHpMax) {
			_setCurrentHp(maxHp);
		} else if (_getCurrentHp() == 0) {
			_setCurrentHp(1);
		}
		
		decimal currentHp = _getCurrentHp();
		if (currentHp > maxHp) {
			currentHp = maxHp;
			_setCurrentHp(currentHp);
		}
		
		lastHp = currentHp;
		
		hpBar.maxValue = 1;
		// The bar is normalized; e.g. 250 of 1000 gives 0.25. A max HP of 0 would throw on the
		// decimal division.
		hpBar.value = (float)(currentHp / maxHp);
		hpBarRed.value = hpBar.value;
		
		if (isHpHiddenStage) {
			maxHpText.text = "????";
			currentHpText.text = "????";
		} else {
			maxHpTextUpdater.SetNum(maxHp);
			currentHpTextUpdater.SetNum(currentHp);
		}
	}
	
	public void DebugKill()
	{
		minusCurrentHp(_getCurrentHp());
	}
	
	/// <summary>
	/// A negative argument heals. The result is clamped to 0..maxHp; e.g. 30 HP minus 50 gives 0
	/// and triggers HP_ZERO.
	/// </summary>
	public void minusCurrentHp(decimal minusNum)
	{
		decimal currentHp = _getCurrentHp();
		currentHp -= minusNum;
		currentHp = Math.Max(0, currentHp);
		currentHp = Math.Min(maxHp, currentHp);

		if (isLastStage) {
			currentHp = Math.Max(1, currentHp);
			
			// The heal is scheduled with the negated damage. That heal call passes a negative
			// amount, so it never schedules another heal. E.g. 100 HP hit for 150 drops to 1, then
			// goes back to min(maxHp, 151).
			if (minusNum > 0) {
				// 1回復活
				StartCoroutine(DelayHealHp(minusNum * -1));
			}
		}
		_setCurrentHp (currentHp);
		_updateHpBar();

		if (currentHp == 0) {
			stageManager.state = StageManager.STATE.HP_ZERO;
		}
	}

	private IEnumerator DelayHealHp(decimal healNum)
	{
		yield return new WaitForSeconds(1.0f);
		AudioManager.Instance.PlaySe("statusup");
		minusCurrentHp(healNum);
	}
	
	private void _updateHpBar()
	{
		decimal currentHp = _getCurrentHp();
		// Animates from the last drawn value, not the stored one, then records the new value as
		// drawn.
		float from = (float)(lastHp / maxHp);
		float to = (float)(currentHp / maxHp);
		hpBarTweenSlider.Reset();
		hpBarTweenSlider.duration = .2f;
		hpBarTweenSlider.from = from;
		hpBarTweenSlider.to = to;
		hpBarTweenSlider.Play(PlayDirection.Forward);
		
		StartCoroutine(_updateRedHpBar(from, to));
		
		if (!isHpHiddenStage) {
			currentHpTextUpdater.UpdateNum(currentHp, .2f);
		}
		
		lastHp = currentHp;
	}
	
	private IEnumerator _updateRedHpBar(float from, float to)
	{
		yield return new WaitForSeconds(0.5f);
		hpBarRedTweenSlider.Reset();
		hpBarRedTweenSlider.duration = .8f;
		hpBarRedTweenSlider.from = from;
		hpBarRedTweenSlider.to = to;
		hpBarRedTweenSlider.Play(PlayDirection.Forward);
	}
	
	

	/// <summary>
	/// PlayerPrefs has no decimal type, so HP is kept as text and saved at once.
	/// </summary>
	private void _setCurrentHp(decimal hp)
	{
		PlayerPrefs.SetString(currentHpSaveKey, hp.ToString());
		PlayerPrefs.Save ();
	}
	
	private decimal _getCurrentHp()
	{
		return decimal.Parse(PlayerPrefs.GetString(currentHpSaveKey, "0"));
	}

		
	private decimal _getMaxHp()
	{
		return levelDesignManager.GetMaxHp();
	}	
	
	
	//tutorial
	public void SetHpGaugeMin()
	{
		hpBar.value = 0;
		hpBarRed.value = 0;
		currentHpTextUpdater.SetNum(0);
		maxHpTextUpdater.SetNum(0);
	}
	
	/// <summary>
	/// Fills both bars from empty to full over one second for the tutorial. lastHp is left
	/// unchanged.
	/// </summary>
	public void PlayHpGaugeMinMaxAnimaiton()
	{
		if (!isHpHiddenStage) {
			currentHpTextUpdater.UpdateNum(_getMaxHp(), 1);
			maxHpTextUpdater.UpdateNum(_getMaxHp(), 1);
		}
		
		float from = 0;
		float to = 1;
		hpBarTweenSlider.Reset();
		hpBarTweenSlider.duration = 1.0f;
		hpBarTweenSlider.from = from;
		hpBarTweenSlider.to = to;
		hpBarTweenSlider.Play(PlayDirection.Forward);

		StartCoroutine(_updateRedHpBar(from, to));
	}
	
	//debug
	public void DebugSetHpMax()
	{
		// Writes only the stored HP; the bars and text are not redrawn here.
		maxHp = _getMaxHp();
		_setCurrentHp(maxHp);
	}	
	
	public decimal GetCurrentHp()
	{
		return _getCurrentHp();
	}
	
}
