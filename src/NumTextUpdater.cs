/*
 * Counts a Text's number toward a target. UpdateNum starts from the value currently shown, so a
 * new target given mid-count carries on from there. Update floors the interpolated value until
 * duration ends, then snaps to the target and idles. SetNum shows a value at once.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class NumTextUpdater : MonoBehaviour {

	private decimal from;
	private decimal to;

	private decimal value;
	
	private float timer;
	
	private Text text;
	
	private float duration = 1.0f;
	private bool isEnd = true;

	private string headText = string.Empty;
	
	void Start () {
		text = this.GetComponent<Text>();
	}

	void Update () {
		if (isEnd) {
			return;
		}
		
		timer += Time.deltaTime;
		if (timer >= duration) {
			// Snapping to the target here keeps the last frame from ending on a floored value
			// below it.
			timer = duration;
			this.value = to;
			isEnd = true;
		} else {
			this.value = Math.Floor (from + (decimal)((float)(to - from) * (timer / duration)));
		}

		text.text = headText + NumStringConverter.NumConvertToDispString (this.value);
	}

	public void SetHeadText(string text){
		headText = text;
	}
	
	public void UpdateNum(decimal t, float d){
		from = value;
		to = t;
		duration = d;
		timer = 0.0f;
		isEnd = false;
	}

	public void SetNum(decimal t){
		value = t;
		text.text = headText + NumStringConverter.NumConvertToDispString (this.value);
	}
}
