/*
 * Handles the buttons of one special dialog instance, identified by the id that
 * SpecialDialogManager sets through SetId. Each click plays a sound, reports a screen name, and
 * stores a yes/no result with the manager, then runs the action for that id. Most paths end in
 * Hide, which tells the manager the dialog is gone and destroys this object. Server notice dialogs
 * are recognized by their id prefix. Share dialogs stay open across several clicks until closed,
 * granting a coin reward once per share channel.
 */
using UnityEngine;
using System.Collections;

public class SpecialDialog : MonoBehaviour {
	private string id = string.Empty;
	private SpecialDialogManager specialDialogManager;
	private System.Collections.Generic.List<string> resultList = new System.Collections.Generic.List<string>();

    void Awake () {
		specialDialogManager = GameObject.FindObjectOfType<SpecialDialogManager> ();
		}

    void Start () {
	}
	
	public void OnButtonClick(string buttonName)
	{
        AudioManager.Instance.PlaySe("cursor7", 1);
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.SendScreenTitle("/SpecialDialog/" + this.id + "/" + buttonName);
        }

		// Only "yes" and "no" store a result here, before any id-specific handling. Other button
		// names such as "line" or "close" store nothing at this point.
		switch (buttonName) {
			case "yes":
				this.specialDialogManager.SetSpecialDialogResult(this.id, SpecialDialogResult.SELECT_YES);
				break;
			case "no":
				this.specialDialogManager.SetSpecialDialogResult(this.id, SpecialDialogResult.SELECT_NO);
				break;
		}

		// サーバからのお知らせダイアログ
		if(this.id.StartsWith ("serverNoticeDataId_")) {
			if(buttonName == "yes") {
				GetComponent<ServerNoticeSpecialDialog>().OnButtonClick();
			}
			this.Hide ();
			return;
		}
			
		switch (this.id) {
			case "videoAd":
				if (buttonName == "yes") {
					// The dialog is hidden at once. The fever gauge is filled later, and only if
					// the ad callback reports success.
					UnityAds.Show((isSuccessDone) => {
						if(isSuccessDone) {
							GameObject.FindObjectOfType<FeverManager>().SetFeverGaugeMax();
						}
					});
				}
				this.Hide ();
				break;

			case "review1":
			case "review2":
				if(buttonName == "yes") {
					Application.OpenURL(Define.REVIEW_URL);
                    // The reward is paid as soon as the page is opened, whatever the player does
                    // there.
                    this.ExecRewardMoneyAdd();
				}
				this.Hide ();
				break;
			case "tutorial_fever":
				GameObject.FindObjectOfType<FeverManager>().SetFeverGaugeMax();
				this.Hide ();
				break;
        
			case "share1":
			case "share2":
			case "share3":
				// The share3 text is the default for any share id that is not share1 or share2.
				string lineText = Define.SHARE_DIALOG_LINE_TEXT3;
				if(this.id.Equals ("share1")) {
					lineText = Define.SHARE_DIALOG_LINE_TEXT1;
				}
				else if(this.id.Equals ("share2")) {
					lineText = Define.SHARE_DIALOG_LINE_TEXT2;
				}
				if(buttonName == "line") {
					Share.Line(lineText);
					// resultList lives only as long as this dialog instance, so each channel pays
					// once per showing. Pressing the button again still shares, but pays nothing.
					if(!this.resultList.Contains (buttonName)) {
						this.resultList.Add (buttonName);
						this.ExecRewardMoneyAdd();
					}
				}

				string twitterText = Define.SHARE_DIALOG_TWITTER_TEXT3;
				if(this.id.Equals ("share1")) {
					twitterText = Define.SHARE_DIALOG_TWITTER_TEXT1;
				}
				else if(this.id.Equals ("share2")) {
					twitterText = Define.SHARE_DIALOG_TWITTER_TEXT2;
				}
				if(buttonName == "twitter") {
					// Unlike LINE, the Twitter reward waits until the callback reports the share
					// as done.
					Share.Twitter(twitterText, (isDone) => {
						if(isDone && !this.resultList.Contains (buttonName)) {
							this.resultList.Add (buttonName);
							this.ExecRewardMoneyAdd();
						}
					});
				}
				if(buttonName == "close") {
					// For share dialogs, close is the only button that stores a result, because
					// the first switch handles only yes and no.
					if(this.resultList.Count > 0) {
						this.specialDialogManager.SetSpecialDialogResult(this.id, SpecialDialogResult.SELECT_YES);
					}
					else {
						// 1つ以上の行動をしないとYESにならない
						this.specialDialogManager.SetSpecialDialogResult(this.id, SpecialDialogResult.SELECT_NO);
					}
					this.Hide ();
				}
				break;
            
            case "tutorial_gacha":
                if (buttonName == "yes")
                {
                    FindObjectOfType<ItemPanelManager>().Show(ItemPanelManager.TAB.TAB4);
                }
                this.Hide();
                break;

            case "tutorial_loop":
                if (buttonName == "yes")
                {
                    FindObjectOfType<ItemPanelManager>().Show(ItemPanelManager.TAB.NONE);
                }
                this.Hide();
                break;            

            default:
				this.Hide ();
				break;
		}
			
	}

	public void SetId(string setId) {
		this.id = setId;
	}

	void SetResult(SpecialDialogResult result) {
		GameObject.FindObjectOfType<SpecialDialogManager>().SetSpecialDialogResult(this.id, result);
	}

	/// <summary>
	/// EndSpecialDialog must run so the manager clears isDialogShowing and restores the layer name.
	/// Without it, no later special dialog could open.
	/// </summary>
	void Hide() {
		this.specialDialogManager.EndSpecialDialog (); 
		Destroy(this.gameObject);
	}

    /// <summary>
    /// The reward scales with the current moneyRate level parameter. A rate of 2 gives 2 × 500 =
    /// 1000 coins, announced through StageManager's delayed title dialog.
    /// </summary>
    void ExecRewardMoneyAdd() {
        decimal moneyRate = GameObject.FindObjectOfType<StatusManager>().GetLvParam("moneyRate");
        decimal rewardMoney = moneyRate * 500;
        GameMoney.Add(rewardMoney);
        GameObject.FindObjectOfType<StageManager>().DelayDispTitleDialog(
            "お礼として\n" + NumStringConverter.NumConvertToDispString(rewardMoney) +
            "コイン\nもらった！", 1, "money"
        );
    }

    IEnumerator DispRewardDialog(string message)
    {
        yield return new WaitForSeconds(1f);
        Dialog.ShowTitleDialog(message);
    }
}
