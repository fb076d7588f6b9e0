/*
 * Connects Google Play in-app billing events to InAppPurchaseManager. After GooglePlayInit, a
 * billing-supported event enables buying and queries the inventory. The returned SKUs are turned
 * into price entries in the order of the manager's product id list. Purchase remembers the id and
 * shows an indicator. Success reports to the manager and consumes the product so it can be bought
 * again. A failure with response 7 consumes that product and retries the purchase after two
 * seconds, up to three times. The handlers are subscribed while the component is enabled and
 * removed when it is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InAppPurchaseBridge : MonoBehaviour {

	private InAppPurchaseManager inAppPurchaseManager;

	/// <summary>
	/// Stays false until billingSupportedEvent, so CanBuy refuses every purchase before billing
	/// setup completes.
	/// </summary>
	private bool isSupportedGooglePlay;

	/// <summary>
	/// Needed by the retry path, since the failure event does not carry the product id.
	/// </summary>
	private string lastPurchasedProductId = string.Empty;

	/// <summary>
	/// Shared across purchases; it goes back to 0 only when a failure with response 7 finds three
	/// retries already used.
	/// </summary>
	private int retryCount = 0;

	void Awake()
	{
		inAppPurchaseManager = FindObjectOfType<InAppPurchaseManager>();
	}

	void OnEnable()
	{
		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	public bool CanBuy()
	{
		bool canBuy = false;

		canBuy = isSupportedGooglePlay;

		if (canBuy) {
			return true;
		} else {
			Dialog.ShowNormalDialog("アプリ内課金が利用できません", "設定をご確認の上、アプリを再起動してください");
			return false;
		}
	}

	public void GetPurchaseItemDataList()
	{
		GoogleIAB.queryInventory(inAppPurchaseManager.GetProductIdList());
	}

	public void Purchase(string productId)
	{
		lastPurchasedProductId = productId;
		ShowIndicator();
		GoogleIAB.purchaseProduct(productId);
	}

	private void ShowIndicator()
	{
		inAppPurchaseManager.ShowIndicator();
	}

	private void HideIndicator()
	{
		inAppPurchaseManager.HideIndicator();
	}

	public void GooglePlayInit(string key)
	{
		GoogleIAB.init(key);
	}

	// GoogleIAB.unbindService is called in Unity's OnApplicationQuit to prevent service connection leaks
	void OnApplicationQuit()
	{
		// called after OnDisable so if you need to listen to events be sure and unlisten in OnDestroy instead!
		Debug.Log("OnApplicationQuit");
		GoogleIAB.unbindService();
	}

	#region Google Play IAB Events

	void billingSupportedEvent()
	{
		isSupportedGooglePlay = true;

		GetPurchaseItemDataList ();
	}


	void billingNotSupportedEvent( string error )
	{
		Debug.Log("billingNotSupportedEvent: " + error);
		isSupportedGooglePlay = false;
	}


	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( "queryInventorySucceededEvent: " + skus.Count);
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		List<StoreProductData> productDataList = new List<StoreProductData> ();
		// Looping over the manager's id list first keeps its order. Ids missing from the store are
		// left out, and a SKU listed twice would be added twice.
		foreach(string productId in inAppPurchaseManager.GetProductIdList()) {
			foreach (GoogleSkuInfo skuInfo in skus) {

				if (skuInfo.productId != productId) {
					continue;
				}

				StoreProductData productData = new StoreProductData ();
				productData.productId = skuInfo.productId;
				productData.priceText = skuInfo.price;
				productDataList.Add (productData);
			}
		}
		inAppPurchaseManager.SetStoreProductList (productDataList);
	}


	void queryInventoryFailedEvent( string error )
	{
		Debug.Log("queryInventoryFailedEvent: " + error);
	}


	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		HideIndicator();

		// アイテムの消費
		inAppPurchaseManager.PurchaseDone(purchase.productId);
		GoogleIAB.consumeProduct(purchase.productId);

		Debug.Log("purchaseSucceededEvent: " + purchase);
	}


	void purchaseFailedEvent( string error, int response )
	{
		Debug.Log("purchaseFailedEvent: " + error);


		// response 7はスマホ内に存在しているとのこと
		if (response == 7) {
			// Each retry goes back through Purchase, which shows the indicator again before the
			// next attempt.
			if (retryCount < 3) {
				retryCount++;
				StartCoroutine(consumeAndCallback (lastPurchasedProductId, () => {
					Purchase(lastPurchasedProductId);
				}));
				return;
			} else {
				retryCount = 0;
			}
		}

		HideIndicator();
		Dialog.ShowTitleDialog("購入に失敗しました");
		inAppPurchaseManager.PurchaseCancelled();
	}

	private IEnumerator consumeAndCallback(string productId, System.Action callback)
	{
		// The two-second wait gives the consume call time to finish before the callback buys
		// again; its result is not checked.
		GoogleIAB.consumeProduct(productId);
		yield return new WaitForSeconds(2.0f);
		callback();
	}

	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);
	}


	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}

	#endregion

}

/// <summary>
/// Inspector-editable description of one purchasable item: its per-platform store ids and the
/// upgrade counts, fever flag and gacha count attached to it.
/// </summary>
[System.Serializable]
public class PurchaseItemData
{
	public string iOSProductId;
	public string AndroidProductId;
	public int attackLvUpNum = 0;
	public int moneyRateLvUpNum = 0;
	public int feverTimeLvUpNum = 0;
	public bool isFeverMax = false;
	public int itemGachaTimes = 0;
	public ShopPurchaseItemContainer shopPurchaseItemContainer;
}
