/*
 * Shows one upgrade row for the status named by statusId. It reloads that status from
 * StatusManager and writes the level, the current and next parameter values or a limit notice, and
 * the price. The buy button is enabled only when a next level exists and the money covers it.
 * Clicks are passed to ShopManager with this GameObject, and ShopManager calls back GetStatusData
 * and PlayLvUpEffect.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemContainer : MonoBehaviour
{
    public string statusId;
    public Text lvText;
    public Text subText;
    public Button purchaseButton;
    public Text purchaseButtonText;
    public GameObject lvUpEffectPrefab;
    public GameObject lvUpEffectPosObj;

    private StatusData statusData;
    private StatusManager statusManager;

    void Awake()
    {
        statusManager = FindObjectOfType<StatusManager>();
    }

    public void UpdateStatusData()
    {
        statusData = statusManager.GetStatusData(statusId);

        lvText.text = "Lv " + statusData.currentLv.ToString();

        string subTextStr;

        // The text is the current value and unit, an arrow, then the next level's value and unit,
        // each number formatted by NumConvertToDispString.
        if (statusData.isNextLvAbailable)
        {
            // まだ次のLvがあるならそれを表示
            subTextStr =
                NumStringConverter.NumConvertToDispString(statusData.lvParam) +
                statusData.lvParamUnitName +
                "→" +
                NumStringConverter.NumConvertToDispString(statusData.lvParamForNextLv) +
                statusData.lvParamUnitName;
        }
        else
        {
            // もう次のLvは無いので上げられないことを表示
            subTextStr =
                NumStringConverter.NumConvertToDispString(statusData.lvParam) +
                statusData.lvParamUnitName + "(強化限界)";
        }

        subText.text = subTextStr;

        if (statusData.isNextLvAbailable)
        {
            // The price shows only when a next level exists; a maxed status shows "-".
            purchaseButtonText.text = NumStringConverter.NumConvertToDispString(statusData.requireMoneyForNextLv) + string.Empty;
        }
        else
        {
            purchaseButtonText.text = "-";
        }

        UpdateIsCanBuyStatus();
    }

    public void OnButtonClick()
    {
        FindObjectOfType<ShopManager>().OnPurchaseButtonClick(gameObject);
    }

    public StatusData GetStatusData()
    {
        // Fetches again so the caller sees level changes made since the last UpdateStatusData.
        statusData = statusManager.GetStatusData(statusId);
        return statusData;
    }


    public void PlayLvUpEffect()
    {
        GameObject effect = Instantiate(lvUpEffectPrefab, lvUpEffectPosObj.transform.position, lvUpEffectPosObj.transform.rotation) as GameObject;
        // Parented with its world position kept, so the effect stays where it spawned but moves
        // with the row.
        effect.transform.SetParent(lvUpEffectPosObj.transform, true);
    }

    public void UpdateIsCanBuyStatus()
    {
        // Uses the statusData cached by the last UpdateStatusData or GetStatusData, so one of
        // those must run first; money equal to the price counts as enough.
        if (statusData.isNextLvAbailable && GameMoney.Get() >= statusData.requireMoneyForNextLv)
        {
            // 購入ボタンを押せるようにする
            purchaseButton.interactable = true;
        }
        else
        {
            // 押せないようにする
            purchaseButton.interactable = false;
        }
    }
}
