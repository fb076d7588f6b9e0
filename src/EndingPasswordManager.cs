/*
 * Checks a typed password against passwordList. A match records the ending state and loads the
 * story scene, while a miss shakes the input field sideways. A typed line break is removed and
 * ends editing of the field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using uTools;
using UnityEngine.UI;

public class EndingPasswordManager : MonoBehaviour {

	public InputField inputField;

	public List<string> passwordList = new List<string>();

	private uTweenPosition ut;

	void Start(){
		ut = inputField.GetComponent<uTweenPosition>();
	}

	public void OnTextChange(){
		// Removing CR and LF keeps line breaks out of the text that CheckPassword compares.
		if(inputField.text.Contains("\r") || inputField.text.Contains("\n")){
			inputField.text = inputField.text.Replace("\r",string.Empty).Replace("\n",string.Empty);
			StartCoroutine(DeselectInputField());
		}
	}

	/// <summary>
	/// The field is turned off for one frame and then back on, which ends its active editing.
	/// </summary>
	IEnumerator DeselectInputField(){
		yield return null;
		inputField.gameObject.SetActive(false);
		yield return null;
		inputField.gameObject.SetActive(true);
	}

	public void CheckPassword(){
		// Uses an exact, case-sensitive match against any entry; with an empty list, every attempt
		// misses.
		if(passwordList.Contains(inputField.text)){
			if(GoogleAnalytics.instance){
				GoogleAnalytics.instance.SendScreenTitle("/CorrectPassWord/");
			}
			PlayerPrefs.SetInt(Define.ENDING_FLAG_1,0);
			// Both values are saved before the scene load, so the story scene can read them.
			PlayerPrefs.SetInt("isPlayRebirthSpecialStory",1);
			PlayerPrefs.Save();
			Application.LoadLevel("story");
		}else{
			StartCoroutine(PlayMissAnimaiton());
		}
	}

	IEnumerator PlayMissAnimaiton(){
		// Five moves of 0.05 s each at fixed y -27 go 0, -50, 50, -25, 25 and back to 0, about a
		// quarter second in all.
		float y = -27f;
		float z = 0f;
		float d = 0.05f;

		//移動0位置から-50へ移動
		ut.Reset();
		ut.duration = d;
		ut.from = new Vector3(0f,y,z);
		ut.to = new Vector3(-50f,y,z);
		ut.Play();

		yield return new WaitForSeconds(d);
		
		//-50から50へ移動
		ut.Reset();
		ut.duration = d;
		ut.from = new Vector3(-50f,y,z);
		ut.to = new Vector3(50f,y,z);
		ut.Play();

		yield return new WaitForSeconds(d);

		//移動50位置から位置-25へ移動
		ut.Reset();
		ut.duration = d;
		ut.from = new Vector3(50f,y,z);
		ut.to = new Vector3(-25f,y,z);
		ut.Play();

		yield return new WaitForSeconds(d);
		
		//-25から25へ移動
		ut.Reset();
		ut.duration = d;
		ut.from = new Vector3(-25f,y,z);
		ut.to = new Vector3(25f,y,z);
		ut.Play();

		yield return new WaitForSeconds(d);

		//25から0へ移動
		ut.Reset();
		ut.duration = d;
		ut.from = new Vector3(25f,y,z);
		ut.to = new Vector3(0f,y,z);
		ut.Play();
		yield return new WaitForSeconds(d);
	}
}
