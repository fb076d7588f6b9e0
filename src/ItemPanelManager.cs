/*
 * Runs the item collection panel. Tabs 0–3 each list the items of one rarity (tab index + 1) as a
 * grid of ItemContainer prefabs, and tab 4 refreshes the shop purchase containers instead. Awake
 * caches the other managers, and Start sets up the tab tweens, hides the panel, creates one empty
 * container list per tab window and, on later loops, creates the TrueBossButton. Show and Hide
 * slide the panel in and out, guarded by isShowing. DispTab switches tabs, builds a tab's
 * containers only once, then refreshes the owned counts and new markers. Clicking a container
 * opens the detail window for owned items, or the hint window when there is a hint.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ItemPanelManager : MonoBehaviour {

    /// <summary>
    /// Tab values are used directly as indexes into tabButtonList, tabImageList,
    /// tabScrollWindowList and the container lists, so their orders must match. NONE means no tab
    /// has been shown yet.
    /// </summary>
    public enum TAB{
        NONE = -1,
        TAB0 = 0,
        TAB1 = 1,
        TAB2 = 2,
        TAB3 = 3,
        TAB4 = 4
    }

    public GameObject itemButton;
    public GameObject itemPanel;
    public GameObject iconNewImage;
    public Text compPerText;
    public Text attackSumText;
    public GameObject itemContainerPrefab;
    public ItemPanelDetailWindow itemPanelDetailWindow;
    public ItemPanelHintWindow itemPanelHintWindow;
    public GameObject gachaForceRarityImageObj;

    public GameObject trueBossButtonParent;

    //タブボタンのList
    public List<GameObject> tabButtonList;
    //タブ選択画像のList
    public List<GameObject> tabImageList;
    //タブウィンドウのList
    public List<GameObject> tabScrollWindowList;

    /// <summary>
    /// Set true at the end of Show and false in Hide and forceHide. Both Show and Hide return early
    /// based on it.
    /// </summary>
    public bool isShowing;

    //タブ順に格納されたGameObjectリスト
    List<List<GameObject>> tabItemContainerList = new List<List<GameObject>>();

    /// <summary>
    /// Keeps the last shown tab after Hide, so a later Show with no argument reopens it.
    /// </summary>
    TAB currentTab = TAB.NONE;
    ItemManager itemManager;
    FeverManager feverManager;
    LevelManager levelManager;

    TrueBossButton trueBossButton;

    void Awake(){
        //今のManager構成だと、Start時に他のManagerに依存してると呼び出せない場合があるのでここで
        itemManager = Object.FindObjectOfType<ItemManager>();
        feverManager = Object.FindObjectOfType<FeverManager>();
        levelManager = Object.FindObjectOfType<LevelManager>();
    }

    void Start () {
        UpdateNewImageStatus();
        UpdateCompPerText();

        SetTabButtonTween();

        //WindowをOFFる
        itemPanel.gameObject.SetActive(false);
        // Adds one empty list per tab window, so tabItemContainerList lines up with
        // tabScrollWindowList by index.
        foreach(var tabWindow in tabScrollWindowList){
            tabWindow.SetActive(false);
            tabItemContainerList.Add(new List<GameObject>());//タブ順 中身は入ってない
        }

        //チュートリアル中はボタンを消しとく
        if(levelManager.getLoopCount() == 0 && levelManager.getCurrentLevelStage() < 12){
            // On the first loop the item button stays hidden while the stage index is below 12.
            itemButton.SetActive(false);
        }

        //真・大ボス撃破状況ボタンの生成
        if(levelManager.getLoopCount() > 0 && levelManager.getCurrentLevelStage() != 9999){
            // The button is created only after the first loop and outside stage 9999. Otherwise
            // trueBossButton stays null, which UpdateCompPerText checks before using it.
            GameObject prefab = (GameObject)Instantiate(Resources.Load<GameObject>("Prefab/ui/TrueBossButton"));
            prefab.transform.position = new Vector3(-42, 0, 0);
            prefab.transform.SetParent(trueBossButtonParent.transform, false);
            trueBossButton = prefab.GetComponent<TrueBossButton>();
            trueBossButton.UpdateCompPer(itemManager.GetItemCompPercent());
        }
    }

    public void Show(TAB showTab = TAB.NONE){
        //すでに表示中なら戻る
        if(isShowing){
            return;
        }

        //引数で指定指定が無い場合、前回表示したタブ
        //初回表示なら０
        if(showTab == TAB.NONE){
            // With no argument, the panel shows the previously shown tab, or TAB0 the first time.
            if(currentTab == TAB.NONE){
                showTab = TAB.TAB0;
            }else{
                //前回表示タブを初期表示
                showTab = currentTab;
            }
        }
        itemPanel.gameObject.SetActive(true);
        AudioManager.Instance.PlaySe("menu2", 1);
        itemPanel.GetComponent<uTools.uTweenPosition>().Toggle();
        //前回表示タブから変わってたら
        if(currentTab != showTab){
            // A different tab goes through DispTab, which builds and refreshes it. Reopening the
            // same tab only refreshes its counts and markers.
            DispTab(showTab);
        }else{
            UpdateTabItemContainer(showTab);
        }
        isShowing = true;
    }

    public void Hide(){
        //表示中でなければ戻る
        if(!isShowing){
            return;
        }

        AudioManager.Instance.PlaySe("menu1", 1);
        itemPanel.GetComponent<uTools.uTweenPosition>().Toggle();
        isShowing = false;

        //一応遅延させる
        if(!feverManager.isFeverMode()){
            // The interstitial is requested only outside fever mode, 0.4 s after the slide starts.
            StartCoroutine( ShowAd() );
        }
        // After 0.5 s the panel is deactivated, but only if Show has not run again meanwhile. A
        // quick reopen therefore keeps it active.
        StartCoroutine( Delay(0.5f, () => {
            if(!this.isShowing){
                this.itemPanel.gameObject.SetActive(false);
            }
        }));
    }

    //バグ対策による走行中に緊急で消すメソッド
    public void forceHide(){
        // Reverses the slide and clears the flag, with no sound, no ad and no delayed
        // deactivation.
        if(!isShowing){
            return;
        }
        itemPanel.GetComponent<uTools.uTweenPosition>().Toggle();
        isShowing = false;
    }

    public void OnTabButtonClick(int tabIndex){
        AudioManager.Instance.PlaySe("cursor10", 1);
        // The UI passes an int, which must be 0–4 to index the tab lists.
        TAB tab = (TAB)tabIndex;
        DispTab(tab);
    }

    IEnumerator ShowAd(){
        //遅延させる
        yield return new WaitForSeconds(0.4f);
        Object.FindObjectOfType<AdManager>().ShowInterstitial();
    }

    IEnumerator DelayChangeBgm(string fileName){
        AudioManager.Instance.StopBgm();
        yield return new WaitForSeconds(0.3f);
        AudioManager.Instance.PlayBgm(fileName);
    }

    public void UpdateNewImageStatus(){
        bool isExist = itemManager.IsExistNewItem();
        iconNewImage.SetActive(isExist);
    }

    public void UpdateCompPerText(){
        float compPer = itemManager.GetItemCompPercent();
        // "F1" keeps one decimal place: 42.857 is shown as "42.9%".
        compPerText.text = compPer.ToString("F1") + "%";
        //真・大ボス撃破状況ボタン更新
        if(levelManager.getLoopCount() > 0 && levelManager.getCurrentLevelStage() != 9999 && trueBossButton != null){
            trueBossButton.UpdateCompPer(compPer);
        }
    }

    public void UpdateAttackSumText(){
        decimal attackNum = itemManager.GetItemAttackNum();
        attackSumText.text = NumStringConverter.NumConvertToDispString(attackNum);
    }

    public void UpdateGachaForceRarityImageState(){
        gachaForceRarityImageObj.SetActive(itemManager.IsRemainGachaItemForceRarity(3));
    }

    //指定時間遅延させる
    IEnumerator Delay(float time, System.Action callback){
        yield return new WaitForSeconds(time);
        callback();
    }

    //itemPanelではなくitemPanelImageを呼ぶ
    public void OnShareButtonClick(string buttonName){
        // Sharing is ignored unless the stage state is NORMAL and no special dialog is showing.
        if(Object.FindObjectOfType<StageManager>().state != StageManager.STATE.NORMAL
            || Object.FindObjectOfType<SpecialDialogManager>().isDialogShowing){
            return;
        }
        // "line" shares text only. Any other name shares the text to Twitter with a full
        // screenshot.
        if(buttonName == "line"){
            string text = Define.SHARE_ITEM_COMP_LINE_TEXT;
            // [p1] becomes the total item attack and [p2] the completion percentage to one
            // decimal.
            text = text.Replace ("[p1]", NumStringConverter.NumConvertToDispString(itemManager.GetItemAttackNum()));
            text = text.Replace ("[p2]", itemManager.GetItemCompPercent().ToString("F1"));
            Share.Line(text);
            if(GoogleAnalytics.instance){
                GoogleAnalytics.instance.SendScreenTitle("/Share/ItemPanel/line");
            }
        }else{
            string text = Define.SHARE_ITEM_COMP_TWITTER_TEXT;
            text = text.Replace ("[p1]", NumStringConverter.NumConvertToDispString(itemManager.GetItemAttackNum()));
            text = text.Replace ("[p2]", itemManager.GetItemCompPercent().ToString("F1"));
            ScreenShot.Instance.Take((string imagePath) => {
                Share.TwitterWithImage(text, imagePath);
            });
            if(GoogleAnalytics.instance){
                GoogleAnalytics.instance.SendScreenTitle("/Share/ItemPanel/twitter");
            }
        }
    }

    /// <summary>
    /// When a previous tab exists, its button tween, colour tween and window are turned off before
    /// the new tab's are turned on. The first call skips that step.
    /// </summary>
    void DispTab(TAB tab){
        int currentIndex = 0;
        //タブ切り替えは初回は動作しない
        if(currentTab != TAB.NONE){
            //前回タブOFF
            currentIndex = (int)currentTab;
            tabButtonList[currentIndex].GetComponent<uTools.uTweenPosition>().Toggle();
            tabImageList[currentIndex].GetComponent<uTools.uTweenColor>().Toggle();
            tabScrollWindowList[currentIndex].SetActive(false);
        }

        currentTab = tab;

        //今回タブON
        currentIndex = (int)currentTab;
        tabButtonList[currentIndex].GetComponent<uTools.uTweenPosition>().Toggle();
        tabImageList[currentIndex].GetComponent<uTools.uTweenColor>().Toggle();
        tabScrollWindowList[currentIndex].SetActive(true);

        //ItemContainerの生成
        InitTabItemContainer(currentTab);

        //ItemContainerの情報更新
        UpdateTabItemContainer(currentTab);
    }

    /// <summary>
    /// Buttons sit 115 apart starting at x=-230, so tab 0 is at -230 and tab 4 at 230. A selected
    /// button moves from y 374 up to 404.
    /// </summary>
    void SetTabButtonTween(){
        for(int i = 0; i < tabButtonList.Count; i++){
            GameObject tabButton = tabButtonList[i];

            uTools.uTweenPosition tween = tabButton.GetComponent<uTools.uTweenPosition>();
            tween.easeType = uTools.EaseType.easeInOutBack;
            tween.duration = 0.15f;
            float fromX = -230f + (115f * i);
            float fromY = 374;
            float toX = fromX;
            float toY = fromY + 30;
            tween.from = new Vector3(fromX, fromY, 0);
            tween.to = new Vector3(toX, toY, 0);
            tabButton.GetComponent<RectTransform>().localPosition = tween.from;
        }

        for(int i = 0; i < tabImageList.Count; i++){
            GameObject tabImage = tabImageList[i];
            uTools.uTweenColor tween = tabImage.GetComponent<uTools.uTweenColor>();
            //delayは無（同時にやる）
            tween.easeType = uTools.EaseType.easeInOutBack;
            tween.duration = 0.15f;
            // Unselected tab images start a translucent grey and tween to opaque white when
            // selected.
            tween.from = new Color(0.6f, 0.6f, 0.6f, 0.6f);
            tween.to = new Color(1, 1, 1, 1);
            tabImage.GetComponent<Image>().color = tween.from;
        }
    }

    void InitTabItemContainer(TAB tab){
        //att系はリストを更新するだけ
        if(tab == TAB.TAB4){
            // TAB4 builds no grid and only refreshes the shop containers.
            UpdateTabItemContainer(tab);
            return;
        }
        int tabIndex = (int)tab;
        //すでに枠が作成されてたら動作しない
        if(tabItemContainerList[tabIndex].Count != 0){
           // A tab's grid is built once; later visits reuse the stored containers.
           return;
        }
        // Containers are parented under the tab window's "scrollArea" child.
        var tabWindow = tabScrollWindowList[tabIndex].transform.FindChild("scrollArea").gameObject;

        //1: N商品... なので1プラス
        int rarity = tabIndex + 1;

        //Containerを生成して情報を更新
        List<ItemMaster> imList = itemManager.GetItemMasterListFromRarity(rarity);
        // Rows = (imCount-1)/3 + 1, and height = rows·175 + 5. For example, 7 items make 3 rows
        // and a height of 530. With 0 items, integer division gives 1 row and a height of 180.
        int imCount = imList.Count;
        //scrollAreaのSizeを横3個前提で、個数から決定する
        tabWindow.GetComponent<RectTransform>().sizeDelta = new Vector2(610, ((imCount-1) / 3 + 1) * 175 + 5);

        //3つずつ段を更新していく
        float posY = 0;
        for(int i = 0; i < imCount; i++){
            GameObject itemContainer = (GameObject)Instantiate(itemContainerPrefab);
            //3個ごとに改行する
            float posX = -195 + ((i % 3) * 189);
            posY = -18 - ((i / 3) * 172);
            itemContainer.transform.position = new Vector3(posX, posY, 0);
            itemContainer.transform.SetParent(tabWindow.transform, false);
            itemContainer.GetComponent<ItemContainer>().SetItemMasetrData(imList[i]);
            // Containers are stored in master-list order, and UpdateTabItemContainer relies on
            // that order to walk them by index.
            tabItemContainerList[tabIndex].Add(itemContainer);
        }
    }

    void UpdateTabItemContainer(TAB tab){
        //att系はリストを更新するだけ
        if(tab == TAB.TAB4){
            // The shop tab's state is refreshed by InAppPurchaseManager.
            Object.FindObjectOfType<InAppPurchaseManager>().UpdateShopPurchaseItemContainerStatus();
            return;
        }

        int tabIndex = (int)tab;

        //1: N商品... なので1プラス
        int rarity = tabIndex + 1;

        // The list count drives the loop, but each container supplies its own item id. The grid
        // for this tab must already have been built by InitTabItemContainer.
        List<ItemMaster> imList = itemManager.GetItemMasterListFromRarity(rarity);

        int imCount = imList.Count;
        for(int i = 0; i < imCount; i++){
            GameObject go = tabItemContainerList[tabIndex][i];
            var item = go.GetComponent<ItemContainer>();

            int haveNum = itemManager.GetItemHaveNum(item.GetItemId());
            item.UpdateItemHaveNum(haveNum);
            item.UpdateNewImageStatus(itemManager.GetItemNewState(item.GetItemId()));
        }
    }

    public void OnItemContainerClick(ItemMaster itemMasterData, int haveNum){

        // Owned items open the detail window and clear their new flag.
        if(haveNum > 0){
            AudioManager.Instance.PlaySe("cursor7", 1);
            itemPanelDetailWindow.SetItemData(itemMasterData, haveNum);
            itemPanelDetailWindow.Show();
            itemManager.SetItemNewState(itemMasterData.id, false);
        }else if(itemMasterData.hint_image != string.Empty){
            //ヒントがある商品ならヒントを表示
            AudioManager.Instance.PlaySe("cursor7", 1);
            // Unowned items open the hint window only when hint_image is non-empty; otherwise the
            // click does nothing.
            itemPanelHintWindow.SetItemData(itemMasterData, haveNum);
            itemPanelHintWindow.Show();
        }
    }
}
