/*
 * Shows the stored money in a Text and counts toward it. Each frame, Update compares the target
 * with GameMoney.Get. On a change it restarts the count from the value currently shown, so a
 * change during a count carries on from where the display is. ExecTextChange interpolates over
 * duration seconds and stops once the shown value equals the target.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class GameMoneyText : MonoBehaviour {

	private Text selfText;

	private decimal from;
	private decimal to;

	/// 変動済みを求める専用文字数値。to値変更時に毎回from値を求めて変動をやるとちらつくのでそれを防止するため。
	private decimal currentNum;

	private float timer;

	private string textBefore = string.Empty;
	private string textAfter = string.Empty;

	private float duration = 0.5f;

	private bool isEnd = true;

	// Use this for initialization
	void Start () {
		selfText = this.GetComponent<Text> ();

		currentNum = GameMoney.Get ();
		to = currentNum;

		UpdateText ();
	}

	void Update(){
		if (to != GameMoney.Get ()) {
			to = GameMoney.Get();
			from = currentNum;
			timer = 0f;
			isEnd = false;
		}
		ExecTextChange ();
	}

	private void ExecTextChange(){
		if (isEnd) {
			return;
		}

		timer += Time.deltaTime;

		if(timer >= duration){
			currentNum = to;
		}else{
			decimal beforeNum = currentNum;
			// Going from 0 to 100 with duration 0.5, at timer 0.1 this gives floor(0 + 100 × 0.2)
			// = 20.
			currentNum = Math.Floor (from + (decimal)((float)(to - from) * (timer / duration)));

			//変動途中でto値を更新した場合は最低1変動はやる。
			if (to > currentNum && beforeNum >= currentNum) {
				currentNum = beforeNum + 1;
			}

			if (to < currentNum && beforeNum <= currentNum) {
				currentNum = beforeNum - 1;
			}
		}

		if (currentNum == to) {
			timer = duration;
			isEnd = true;
		}

		UpdateText ();
	}

	private void UpdateText(){
		selfText.text = textBefore +  NumStringConverter.NumConvertToDispString (currentNum) + textAfter;
	}

	public void SetDuration(float d){
		duration = d;
	}
}
