/*
 * Shows a popup with an item's hint image. SetItemData loads the image named by the ItemMaster's
 * hint_image field, and Show and Hide fade and scale the backdrop and window in and out.
 * OnButtonClick handles close and two share buttons. Both share texts are fixed, and the stored
 * item is read only for its id in analytics titles.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ItemPanelHintWindow : MonoBehaviour {

    public GameObject baseObj;
    public GameObject window;
    public Image hintImage;
    public uTools.uTweenAlpha baseTweenAlpha;
    public uTools.uTweenAlpha winTweenAlpha;
    public uTools.uTweenScale winTweenScale;

    private ItemMaster itemMasterData;
    private int haveNum;

    /// <summary>
    /// The popup starts hidden until Show is called.
    /// </summary>
    void Start () {
        baseObj.SetActive(false);
        window.SetActive(false);
    }

    public void OnButtonClick(string buttonName){
        string text = string.Empty;
        switch(buttonName){
        case "close":
            AudioManager.Instance.PlaySe("cursor7", 1);
            Hide();
            break;
        case "line":
            // The hint share text is used as is, with no placeholder replacement.
            text = Define.SHARE_HINT_LINE_TEXT;
            ScreenShot.Instance.Take((string imagePath) => {
                Share.LineImage(text, imagePath);
            });
            if(GoogleAnalytics.instance){
                GoogleAnalytics.instance.SendScreenTitle("/Share/ItemHint/" + itemMasterData.id.ToString() + "/line");
            }
            break;
        case "twitter":
            text = Define.SHARE_HINT_TWITTER_TEXT;
            // Twitter gets a cropped capture from GetHintCaptureRect, while LINE gets the whole
            // screen.
            ScreenShot.Instance.TakeRect(GetHintCaptureRect(), (string imagePath) => {
                Share.TwitterWithImage(text, imagePath);
            });
            if(GoogleAnalytics.instance){
                GoogleAnalytics.instance.SendScreenTitle("/Share/ItemHint/" + itemMasterData.id.ToString() + "/twitter");
            }
            break;
        }
    }

    /// <summary>
    /// Reverses the three tweens, then deactivates both objects after 0.1 s.
    /// </summary>
    public void Hide(){
        baseTweenAlpha.Toggle();
        winTweenAlpha.Toggle();
        winTweenScale.Toggle();
        StartCoroutine( Delay(0.1f, () => {
            this.baseObj.SetActive(false);
            this.window.SetActive(false);
        }));
    }

    public void Show(){
        baseObj.SetActive(true);
        window.SetActive(true);
        baseTweenAlpha.Toggle();
        winTweenAlpha.Toggle();
        winTweenScale.Toggle();
    }

    public void SetItemData(ItemMaster _masterData, int _haveNum){
        this.itemMasterData = _masterData;
        this.haveNum = _haveNum;
        // The hint sprite comes from Sprite/itemHint/ plus hint_image, and haveNum is stored
        // alongside it.
        this.hintImage.sprite = Resources.Load<Sprite>("Sprite/itemHint/" + itemMasterData.hint_image);
    }

    IEnumerator Delay(float time, System.Action callback){
        yield return new WaitForSeconds(time);
        callback();
    }

    //itemHintのキャプチャ座標を返す
    Rect GetHintCaptureRect(){
        //Cameraに設定されているRectを取得
        Rect r = Object.FindObjectOfType<AspectCamera>().GetCameraRect();
        // With a full-screen camera rect at the 640×1136 reference size, every offset equals its
        // base value and the rect is (25, 1136-600-250 = 286, 600, 600).
        float w = Screen.width * r.width;
        float h = Screen.height * r.height;
        float offsetW = 600f * (w / 640f);
        float offsetH = 600f * (h / 1136f);
        float offsetX = 25f * (w / 640f);
        float offsetY = -250f * (h / 1136f);
        Rect rect = new Rect((Screen.width * r.x) + offsetX, (Screen.height * r.y) + h - offsetH + offsetY, offsetW, offsetH);
        return rect;
    }
}
