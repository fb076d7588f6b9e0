/*
 * Static helpers that open dialogs through the shared DialogManager instance and log the title.
 * Each one first sets the manager's three button labels, because these stay on the shared manager
 * between dialogs. The submit dialogs use the default labels and ignore the result. The select
 * dialog puts the given yes and no texts on the first two buttons and passes the choice to the
 * callback.
 */
using UnityEngine;
using System;

public class Dialog : MonoBehaviour {

	public static void ShowTitleDialog(string title){

		DialogManager.Instance.SetLabel (
			Define.DIALOG_SELECT_TEXT_1,
			Define.DIALOG_SELECT_TEXT_2,
			Define.DIALOG_SELECT_TEXT_3
		);
		DialogManager.Instance.ShowSubmitDialog (title, (result) => {
		});

		Debug.Log("ダイアログ: " + title);
	}

	public static void ShowNormalDialog(string title, string message){
		
		DialogManager.Instance.SetLabel (
			Define.DIALOG_SELECT_TEXT_1,
			Define.DIALOG_SELECT_TEXT_2,
			Define.DIALOG_SELECT_TEXT_3
		);
		DialogManager.Instance.ShowSubmitDialog (title, message, (result) => {
		});
		
		Debug.Log("ダイアログ: " + title + " " + message);
	}

	public static void ShowSelectDialog(string title, string yesText, string noText, Action<bool> callback){
		
		DialogManager.Instance.SetLabel (
			yesText,
			noText,
			Define.DIALOG_SELECT_TEXT_3
		);
		DialogManager.Instance.ShowSelectDialog (title, (result) => {
			callback(result);
		});
		
		Debug.Log("ダイアログ: " + title);
	}
}
