/*
 * Shows a detail popup for one item. SetItemData fills the image, rarity badge, name, owned count,
 * description and attack bonus from an ItemMaster and keeps that record for later. Show then
 * activates the backdrop and the window and toggles their alpha and scale tweens. OnButtonClick
 * routes the window's buttons by name: close, share the item text to LINE with a full screenshot,
 * share it to Twitter with a cropped screenshot, or open the platform's store page. The share and
 * url cases read the stored ItemMaster, so SetItemData has to run before them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ItemPanelDetailWindow : MonoBehaviour {

    public GameObject baseObj;
    public GameObject window;
    public Text noText;
    public Image itemImage;
    public Image rarityImage;
    public Text haveNumText;
    public Text titleText;
    public Text descriptionText;
    public Text paramText;
    public Text paramSumText;
    public Button urlButton;
    /// <summary>
    /// Show and Hide each toggle these three tweens once, so calls to the two need to alternate to
    /// keep them in step.
    /// </summary>
    public uTools.uTweenAlpha baseTweenAlpha;
    public uTools.uTweenAlpha winTweenAlpha;
    public uTools.uTweenScale winTweenScale;

    /// <summary>
    /// Stays null until SetItemData runs, and every button case except "close" dereferences it.
    /// </summary>
    private ItemMaster itemMasterData;
    private int haveNum;

    /// <summary>
    /// Both objects start inactive, so the popup stays invisible until Show is called.
    /// </summary>
    void Start () {
        baseObj.SetActive(false);
        window.SetActive(false);
    }

    /// <summary>
    /// Only "close", "line", "twitter" and "url" do anything, and any other name falls through the
    /// switch.
    /// </summary>
    public void OnButtonClick(string buttonName){
        string text = string.Empty;
        switch(buttonName){
        case "close":
            AudioManager.Instance.PlaySe("cursor7", 1);
            Hide();
            break;
        case "line":
            text = Define.SHARE_ITEM_LINE_TEXT;
            // [p1] becomes the item name and [p2] its description, with stored "\n" markers turned
            // into real line breaks.
            text = text.Replace("[p1]", itemMasterData.name);
            text = text.Replace("[p2]", GetReplacedDescription(itemMasterData.description));
            // The lambda captures the finished text, and ScreenShot passes the saved image path to
            // it for the LINE share.
            ScreenShot.Instance.Take((string imagePath) => {
                Share.LineImage(text, imagePath);
            });
            // Analytics are sent only when the GoogleAnalytics instance exists, and the screen
            // title includes the item id.
            if(GoogleAnalytics.instance){
                GoogleAnalytics.instance.SendScreenTitle("/Share/Item/" + itemMasterData.id.ToString() + "/line");
            }
            break;
        case "twitter":
            text = Define.SHARE_ITEM_TWITTER_TEXT;
            text = text.Replace("[p1]", itemMasterData.name);
            text = text.Replace("[p2]", GetReplacedDescription(itemMasterData.description));
            //Cameraに設定されているRectを取得
            Rect r = Object.FindObjectOfType<AspectCamera>().GetCameraRect();
            // w and h are the camera viewport's size in pixels, for example 1280×2272 when the
            // rect covers the whole screen at that resolution.
            float w = Screen.width * r.width;
            float h = Screen.height * r.height;
            // The crop is laid out on a 640×1136 reference: a 600×600 square shifted 25 right and
            // 250 down, each scaled per axis. At 1280×2272 this gives offsetW=1200, offsetH=1200,
            // offsetX=50, offsetY=-500.
            float offsetW = 600f * (w / 640f);
            float offsetH = 600f * (h / 1136f);
            float offsetX = 25f * (w / 640f);
            float offsetY = -250f * (h / 1136f);
            // With the numbers above and r at (0,0), y = 0 + 2272 - 1200 - 500 = 572, giving the
            // rect (50, 572, 1200, 1200).
            Rect rect = new Rect((Screen.width * r.x) + offsetX, (Screen.height * r.y) + h - offsetH + offsetY, offsetW, offsetH);
            ScreenShot.Instance.TakeRect(rect, (string imagePath) => {
                Share.TwitterWithImage(text, imagePath);
            });
            if(GoogleAnalytics.instance){
                GoogleAnalytics.instance.SendScreenTitle("/Share/Item/" + itemMasterData.id.ToString() + "/twitter");
            }
            break;
        case "url":
            //プラットフォーム判定
            string url = "";
            // Any OS_NAME other than "ios" takes the an_url field.
            if(Define.OS_NAME == "ios"){
                url = itemMasterData.ios_url;
            }else{
                url = itemMasterData.an_url;
            }
            // An empty url returns before any analytics or OpenURL call. SetItemData hides the
            // button in the same case.
            if(url == string.Empty){
                return;
            }
            if(GoogleAnalytics.instance){
                GoogleAnalytics.instance.SendScreenTitle("/ItemOpenUrl/" + itemMasterData.id.ToString());
            }
            Application.OpenURL(url);
            break;
        }
    }

    /// <summary>
    /// The tweens are reversed first, and both objects are switched off only after 0.1 s so the
    /// tweens can start playing.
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
        this.itemImage.sprite = Resources.Load<Sprite>("Sprite/item/" + itemMasterData.image);
        // The rarity number is appended to the sprite name: rarity 3 loads
        // "Sprite/ui/garakutaRarity3".
        string rarityName = "garakutaRarity" + itemMasterData.rarity.ToString();
        this.rarityImage.sprite = Resources.Load<Sprite>("Sprite/ui/" + rarityName);
        this.titleText.text = itemMasterData.name;
        this.haveNumText.text = haveNum.ToString();
        this.descriptionText.text = GetReplacedDescription(itemMasterData.description);
        this.noText.text = "No." + itemMasterData.id.ToString();
        // paramText shows the per-item attack, and paramSumText multiplies it by the owned count.
        // For example, attack_num 50 with haveNum 3 gives a total of 150.
        this.paramText.text = "+" + NumStringConverter.NumConvertToDispString(itemMasterData.attack_num);
        this.paramSumText.text = "（合計+" + NumStringConverter.NumConvertToDispString(itemMasterData.attack_num * haveNum) + ")";
        string url = "";
        if(Define.OS_NAME == "ios"){
            url = itemMasterData.ios_url;
        }else{
            url = itemMasterData.an_url;
        }
        // Uses the same platform choice as the "url" case, so the button is visible only when that
        // case would open a page.
        urlButton.gameObject.SetActive(url != string.Empty);
    }

    IEnumerator Delay(float time, System.Action callback){
        yield return new WaitForSeconds(time);
        callback();
    }

    /// <summary>
    /// Master descriptions store line breaks as a backslash followed by n. This replaces each pair
    /// with a newline character.
    /// </summary>
    string GetReplacedDescription(string text){
        //\nは改行記号
        return text.Replace ("\\n", "\n");
    }
}
