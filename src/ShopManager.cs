/*
 * Runs the upgrade shop panel. It polls GameMoney every half second and shows a can-purchase badge
 * when any status is affordable, and it carries out purchases passed up from ShopItemContainer
 * rows. Showing and hiding slide the panel with a uTweenPosition toggle. When not in fever and the
 * main BGM is "main", they also switch the BGM to "shop" and back. Hiding also schedules an
 * interstitial ad outside fever, and the panel is deactivated after the hide tween only if it was
 * not reopened in the meantime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using uTools;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {
    public Image shopPanel;
    public GameObject canPurchaseImage;
    public List<GameObject> itemContainerList;
    public bool isShopShowing;

    private bool isAdShowed;
    private float timer;
    private decimal lastMoney;

    private StatusManager statusManager;
    private FeverManager feverManager;
    private LevelManager levelManager;
    private StageManager stageManager;

    void Awake()
    {
        statusManager = FindObjectOfType<StatusManager>();
        feverManager = FindObjectOfType<FeverManager>();
        levelManager = FindObjectOfType<LevelManager>();
        stageManager = FindObjectOfType<StageManager>();
    }

	// Use this for initialization
	void Start () {
        lastMoney = GameMoney.Get();
        UpdateCanPurchaseImageStatus();
        UpdateItemsTextAndButton();
        shopPanel.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {

        // Adds up frame time so the money check runs about twice a second rather than every frame;
        // the badge is refreshed only when the amount changes.
        timer += Time.deltaTime;

        if (timer > 0.5f)
        {
            timer = 0f;

            decimal nowMoney = GameMoney.Get();
            if (lastMoney != nowMoney)
            {
                lastMoney = nowMoney;
                UpdateCanPurchaseImageStatus();
            }
        }

	}

    public void OnPurchaseButtonClick(GameObject shopItemContainer)
    {
        // Fetches fresh data so the price check uses the current levels.
        StatusData statusData = shopItemContainer.GetComponent<ShopItemContainer>().GetStatusData();

        if (GameMoney.Get() >= statusData.requireMoneyForNextLv)
        {
            AudioManager.Instance.PlaySe("money", 0.8f);
            // The level is raised before the money is spent, and both use the price read before
            // the purchase; the rows are then refreshed to show the next level.
            statusManager.AddStatusLv(statusData.id, 1);
            GameMoney.Use(statusData.requireMoneyForNextLv);

            shopItemContainer.GetComponent<ShopItemContainer>().PlayLvUpEffect();

            UpdateItemsTextAndButton();

            if (GoogleAnalytics.instance) {
                // statusData was read before the level-up, so currentLv+1 is the new level.
                GoogleAnalytics.instance.SendScreenTitle("/Status/" + statusData.id + "/" + (statusData.currentLv+1));
            }
        }
        else
        {
            AudioManager.Instance.PlaySe("incorrect1", 1f);
            Dialog.ShowTitleDialog("所持金が足りません");
        }
    }


    public void showShop()
    {
        shopPanel.gameObject.SetActive(true);
        AudioManager.Instance.PlaySe("menu2", 1f);

        UpdateItemsTextAndButton();

        // The same Toggle call serves both show and hide, so the two must alternate for the panel
        // to end up in the expected place.
        shopPanel.GetComponent<uTweenPosition>().Toggle();

        // BGM変更
        string currentBgmName = stageManager.GetMainBgmName();
        if (!feverManager.isFeverMode() && currentBgmName == "main" )
        {
            StartCoroutine(DelayChangeBgm("shop"));
        }

        isShopShowing = true;
    }

    public void hideShop()
    {
        AudioManager.Instance.PlaySe("menu1", 1f);
        shopPanel.GetComponent<uTweenPosition>().Toggle();

        // BGM変更
        string currentBgmName = stageManager.GetMainBgmName();
        if (!feverManager.isFeverMode() && currentBgmName == "main")
        {
            // Passes currentBgmName, which the condition above has already required to be "main".
            StartCoroutine(DelayChangeBgm(currentBgmName));
        }

        isShopShowing = false;

        // 広告表示は直接ではなく0.4秒タイマーで
        if (!feverManager.isFeverMode())
        {
            StartCoroutine(ShowAd());
        }

        // After 0.5 s the panel is deactivated unless showShop ran again in the meantime.
        StartCoroutine(Delay(0.5f, () => {
            if (!isShopShowing)
            {
                shopPanel.gameObject.SetActive(false);
            }
        }));
    }

    public void forceHideShop()
    {
        // Returns when the shop is already hidden, so Toggle does not run an extra time. Unlike
        // hideShop, it plays no sound, changes no BGM and leaves the panel active.
        if (!isShopShowing)
        {
            return;
        }

        shopPanel.GetComponent<uTweenPosition>().Toggle();
        isShopShowing = false;
    }

    IEnumerator ShowAd()
    {
        yield return new WaitForSeconds(0.4f);

        // 広告を表示
        FindObjectOfType<AdManager>().ShowInterstitial();
    }

    /// <summary>
    /// Stops the current BGM and starts the new one 0.3 s later.
    /// </summary>
    IEnumerator  DelayChangeBgm(string fileName){
		AudioManager.Instance.StopBgm ();
		yield return new WaitForSeconds (0.3f);
		AudioManager.Instance.PlayBgm (fileName);
	}

    public void UpdateCanPurchaseImageStatus()
    {
        bool canPurchaseItemFlag = false;

        List<StatusData> statusDataList = statusManager.GetStatusDataList();

        for (int i = 0; i < statusDataList.Count; i++)
        {
            // Compares against lastMoney, the value cached by Start or by the polling in Update,
            // not a fresh read.
            if (statusDataList[i].isNextLvAbailable && lastMoney >= statusDataList[i].requireMoneyForNextLv)
            {
                canPurchaseItemFlag = true;
                break;
            }
        }

        canPurchaseImage.SetActive(canPurchaseItemFlag);
    }

    public void UpdateItemsTextAndButton()
    {
        foreach (GameObject itemContainer in itemContainerList)
        {
            itemContainer.GetComponent<ShopItemContainer>().UpdateStatusData();
            // After each row, the in-app purchase rows are refreshed as well.
            itemContainer.GetComponent<ShopItemContainer>().UpdateIsCanBuyStatus();
        }

        // アドオアイテムも状態更新
        FindObjectOfType<InAppPurchaseManager>().UpdateShopPurchaseItemContainerStatus();
    }

    private IEnumerator Delay(float time, Action callback)
    {
        yield return new WaitForSeconds(time);

        callback();
    }
}
