/*
 * Routes UI button presses by name to the matching manager. Every press is ignored unless the
 * stage is in NORMAL state and no special dialog is showing. Shop, item and config presses are
 * also ignored when their panel is already in the requested state. Unknown names do nothing.
 */
using UnityEngine;

public class ButtonEvent : MonoBehaviour
{
    public void OnButtonPress(string buttonName)
    {
        // Both lookups happen on every press, so StageManager and SpecialDialogManager must exist
        // in the scene.
        if (FindObjectOfType<StageManager>().state != StageManager.STATE.NORMAL) return;
        if (FindObjectOfType<SpecialDialogManager>().isDialogShowing) return;

        switch (buttonName)
        {
            case "fever":
                FindObjectOfType<FeverManager>().StartFever();
                break;
            case "shop":
                if (FindObjectOfType<ShopManager>().isShopShowing) return;
                FindObjectOfType<ShopManager>().showShop();
                break;
            case "shop_close":
                if (!FindObjectOfType<ShopManager>().isShopShowing) return;
                FindObjectOfType<ShopManager>().hideShop();
                break;
            case "item":
                if (FindObjectOfType<ItemPanelManager>().isShowing) return;
                FindObjectOfType<ItemPanelManager>().Show(ItemPanelManager.TAB.NONE);
                break;
            case "config":
                if (FindObjectOfType<ConfigPanelManager>().isShowing) return;
                FindObjectOfType<ConfigPanelManager>().Show();
                break;
            default:
                break;
        }
    }
}
