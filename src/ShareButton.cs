/*
 * Shares the stage through LINE or Twitter from a button. It does nothing unless the stage is
 * NORMAL and no special dialog is showing, and it logs the share to Google Analytics when an
 * instance exists.
 */
using UnityEngine;

public class ShareButton : MonoBehaviour
{
    public void OnButtonClick(string buttonName)
    {
        if (FindObjectOfType<StageManager>().state != StageManager.STATE.NORMAL ||
            FindObjectOfType<SpecialDialogManager>().isDialogShowing)
        {
            return;
        }

        // Any button name other than "line" takes the Twitter path.
        if (buttonName == "line")
        {
            string text = Define.SHARE_STAGE_LINE_TEXT;
            text = FindObjectOfType<LevelDesignManager>().ReplaceStageShareText(text);

            Share.Line(text);

            if (GoogleAnalytics.instance) {
                GoogleAnalytics.instance.SendScreenTitle("/Share/Stage/line");
            }

        }
        else
        {
            string text = Define.SHARE_STAGE_TWITTER_TEXT;
            text = FindObjectOfType<LevelDesignManager>().ReplaceStageShareText(text);

			// The Twitter post is sent inside the screenshot callback, so it waits for the image
			// path; the analytics hit below is sent at once.
			ScreenShot.Instance.Take((string imagePath) => {
				Share.TwitterWithImage(text, imagePath, null);
				return;
			});

            if (GoogleAnalytics.instance) {
                GoogleAnalytics.instance.SendScreenTitle("/Share/Stage/twitter");
            }
        }
    }
}
