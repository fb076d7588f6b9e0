/*
 * Drives one shop entry. It holds the PurchaseItemData passed to SetPurchaseItemData, writes a
 * before→after line for each stat the item raises into the sub text slots, and enables the
 * purchase button only while buying would still have an effect. Every other method reads that
 * data, so SetPurchaseItemData must be called first; UpdateStatusData then refreshes both the
 * texts and the buy state. A click hands the data to InAppPurchaseManager, and PlayLvUpEffect
 * spawns a level-up effect repeatedly, with the count taken from the item's level-up amounts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class ShopPurchaseItemContainer : MonoBehaviour
{
    public List<Text> subTextList;
    public Button purchaseButton;
    public GameObject lvUpEffectPrefab;
    public GameObject lvUpEffectPosObj;
    public Text priceText;

    PurchaseItemData purchaseItemData;
    StatusManager statusManager;
    ItemGachaManager itemGachaManager;

    void Awake()
    {
        this.statusManager =
            GameObject.FindObjectOfType<StatusManager>();
        this.itemGachaManager =
            GameObject.FindObjectOfType<ItemGachaManager>();
    }

    public void SetPurchaseItemData(PurchaseItemData data)
    {
        this.purchaseItemData = data;
    }

    public void UpdateStatusData()
    {
        List<string> subTextStrList = new List<string>();
        // Stats are listed in the fixed order attack, moneyRate, feverTime, and stats with zero
        // level-ups are skipped. An item that raises only feverTime therefore puts its line in the
        // first slot.
        if (this.purchaseItemData.attackLvUpNum > 0)
        {
            subTextStrList.Add(this.GetSubText("attack", this.purchaseItemData.attackLvUpNum));
        }
        if (this.purchaseItemData.moneyRateLvUpNum > 0)
        {
            subTextStrList.Add(this.GetSubText("moneyRate", this.purchaseItemData.moneyRateLvUpNum));
        }
        if (this.purchaseItemData.feverTimeLvUpNum > 0)
        {
            subTextStrList.Add(this.GetSubText("feverTime", this.purchaseItemData.feverTimeLvUpNum));
        }

        // Strings beyond the number of slots are dropped. Slots past the last string keep whatever
        // text they already had.
        for (int i = 0; i < subTextStrList.Count; i++)
        {
            if (this.subTextList.Count > i)
            {
                this.subTextList[i].text = subTextStrList[i];
            }
        }
        this.UpdateIsCanBuyStatus();
    }


    public void OnButtonClick()
    {
        FindObjectOfType<InAppPurchaseManager>().PurchaseStart(this.purchaseItemData);
    }
    public void PlayLvUpEffect()
    {
        int playTimes = 0;
        // When all three amounts match, the effect plays that many times rather than their sum.
        // For example, 2,2,2 gives 2 plays, 2,0,1 gives 3, and 2,2,0 gives 4. All zeros plays
        // nothing.
        if (this.purchaseItemData.attackLvUpNum == this.purchaseItemData.moneyRateLvUpNum &&
            this.purchaseItemData.attackLvUpNum == this.purchaseItemData.feverTimeLvUpNum)
        {
            playTimes = this.purchaseItemData.attackLvUpNum;
        }
        else
        {
            playTimes += this.purchaseItemData.attackLvUpNum;
            playTimes += this.purchaseItemData.moneyRateLvUpNum;
            playTimes += this.purchaseItemData.feverTimeLvUpNum;
        }

        StartCoroutine(this.PlayLvUpEffectManyTimes(playTimes));
    }
    IEnumerator PlayLvUpEffectManyTimes(int playTimes)
    {
        while (playTimes > 0)
        {
            Instantiate(
                this.lvUpEffectPrefab,
                this.lvUpEffectPosObj.transform.position,
                this.lvUpEffectPosObj.transform.rotation
            );
            // Spawns are 0.5 s apart, so n plays span about n × 0.5 s.
            yield return new WaitForSeconds(0.5f);
            playTimes--;
        }
    }

    public void UpdateIsCanBuyStatus()
    {
        bool isCanBuy = this.GetIsCanBuy();
        this.purchaseButton.interactable = isCanBuy;
        // The "-" is not undone here. SetPriceText must be called again to show a price once the
        // item becomes buyable.
        if (!isCanBuy)
        {
            this.priceText.text = "-";
        }
    }
    /// <summary>
    /// Buyable if any stat the item raises is still below its max level, even when its other stats
    /// are maxed. A fever-max item with no stat level-ups is always buyable. A gacha item needs
    /// ItemGachaManager to allow that many draws. Anything else, such as an item whose every raised
    /// stat is at max, is not buyable.
    /// </summary>
    bool GetIsCanBuy() {
        if (this.purchaseItemData.attackLvUpNum > 0 &&
            !this.statusManager.IsStatusMaxLv("attack")
        ) {
            return true;
        }
        if (this.purchaseItemData.moneyRateLvUpNum > 0 &&
            !this.statusManager.IsStatusMaxLv("moneyRate")
        ) {
            return true;
        }
        if (this.purchaseItemData.feverTimeLvUpNum > 0 &&
            !this.statusManager.IsStatusMaxLv("feverTime")
        ) {
            return true;
        }
        if (this.purchaseItemData.isFeverMax && 
            this.purchaseItemData.attackLvUpNum == 0 &&
            this.purchaseItemData.moneyRateLvUpNum == 0 &&
            this.purchaseItemData.feverTimeLvUpNum == 0
        ) {
            return true;
        }
        // ガチャ回数購入
        if (this.purchaseItemData.itemGachaTimes > 0 &&
            this.itemGachaManager.IsCanExecGacah(this.purchaseItemData.itemGachaTimes)
        ) {
            return true;
        }

        return false;
    }

    public void SetPriceText(string text)
    {
        this.priceText.text = text;
    }

    string GetSubText(string statusId, int upLvNum)
    {
        StatusData statusData = this.statusManager.GetStatusData(statusId);
        string subText;
        // At the level cap the line shows only the current value with the limit marker, instead of
        // an arrow to the value after upLvNum more levels.
        if (statusData.isNextLvAbailable)
        {
            subText = 
                NumStringConverter.NumConvertToDispString(statusData.lvParam) + statusData.lvParamUnitName +
                "→" +
                NumStringConverter.NumConvertToDispString(this.statusManager.GetLvParamForSpecifiedUpLv(statusId, upLvNum)) + statusData.lvParamUnitName;
        }
        else
        {
            subText =
                NumStringConverter.NumConvertToDispString(statusData.lvParam) + statusData.lvParamUnitName +
                "(強化限界)";
        }
        return subText;
    }
}
