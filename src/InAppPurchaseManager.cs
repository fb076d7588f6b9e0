/*
 * Connects the shop's configured purchase items to the Google Play bridge and applies each
 * completed purchase to the game. At startup every item's shop container receives its data, and
 * the bridge is initialized with the licence key. Store product data passed to SetStoreProductList
 * then fills in the price labels. PurchaseStart runs the purchase checks and asks the bridge to
 * buy, and the bridge reports back through PurchaseDone or PurchaseCancelled. Products are matched
 * by AndroidProductId, and a per-product purchase count and a running price sum are kept in
 * PlayerPrefs for analytics.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppPurchaseManager : MonoBehaviour {
	/// <summary>
	/// Configured items. Every id lookup in this class scans this list in order and takes the first
	/// entry whose AndroidProductId matches.
	/// </summary>
	public List<PurchaseItemData> purchaseItemDataList;
	public string GooglePlayLicenceKey;
	public GameObject loadingCanavas;


	/// <summary>
	/// Product data from the store. It stays null until SetStoreProductList is called; until then
	/// prices resolve to 0 and no price labels are set.
	/// </summary>
	private List<StoreProductData> _storeProducts;

	StatusManager statusManager;
	InAppPurchaseBridge inAppPurchaseBridge;
	ItemGachaManager itemGachaManager;

	void Awake(){
		statusManager = FindObjectOfType<StatusManager> ();
		inAppPurchaseBridge = FindObjectOfType<InAppPurchaseBridge> ();
		itemGachaManager = FindObjectOfType<ItemGachaManager> ();

		// This runs in Awake, so every container has its data before any Start method runs,
		// including the store initialization below.
		foreach(var purchaseItemData in purchaseItemDataList){
			purchaseItemData.shopPurchaseItemContainer.SetPurchaseItemData (purchaseItemData);
		}
	}

	void Start(){
		inAppPurchaseBridge.GooglePlayInit(GooglePlayLicenceKey);
	}

	public void SetStoreProductList(List<StoreProductData> storeProductDataList){
		_storeProducts = storeProductDataList;

		SetShopPurchaseItemContainerPriceText ();
	}

	public void PurchaseStart(PurchaseItemData purchaseItemData){
		// All three checks must pass, and they short-circuit in order. The fever and gacha checks
		// show a dialog when they refuse, but only if CanBuy already passed.
		if (inAppPurchaseBridge.CanBuy () && CanBuyFeverItemCheck(purchaseItemData) && CanBuyGachaItemCheck(purchaseItemData)) {
			// Item popping is paused during a gacha purchase. PurchaseDone or PurchaseCancelled
			// switches it back on.
			if(purchaseItemData.itemGachaTimes > 0){
				FindObjectOfType<PopManager> ().SetIsCanPopItemState (false);
			}
			string productId = GetProductIdFromPurchaseItemData (purchaseItemData);
			inAppPurchaseBridge.Purchase (productId);
		}
	}

	public void PurchaseDone(string productId){
		// An id that matches no configured item is ignored and grants nothing.
		PurchaseItemData purchaseItemData = GetPurchaseItemData (productId);
		if(purchaseItemData == null){
			return;
		}

		StatusManager statusManager = FindObjectOfType<StatusManager>();
		if(purchaseItemData.attackLvUpNum > 0){
			statusManager.AddStatusLv("attack", purchaseItemData.attackLvUpNum);
			Debug.Log ("基本ダメージが" + purchaseItemData.attackLvUpNum + "レベルアップ！");
		}
		if(purchaseItemData.moneyRateLvUpNum > 0){
			statusManager.AddStatusLv("moneyRate", purchaseItemData.moneyRateLvUpNum);
			Debug.Log ("獲得マネー単価が" + purchaseItemData.moneyRateLvUpNum + "レベルアップ！");
		}
		if(purchaseItemData.feverTimeLvUpNum > 0){
			statusManager.AddStatusLv("feverTime", purchaseItemData.feverTimeLvUpNum);
			Debug.Log ("フィーバー時間が" + purchaseItemData.feverTimeLvUpNum + "レベルアップ！");
		}
		if(purchaseItemData.isFeverMax){
			FindObjectOfType<FeverManager> ().SetFeverGaugeMax ();
		}
		// Completion percentage is read before the gacha adds new items, so the analytics path
		// reports the value from before this purchase.
		var compPer = FindObjectOfType<ItemManager> ().GetItemCompPercent ();
		if(purchaseItemData.itemGachaTimes > 0){
			itemGachaManager.ExecGacha (purchaseItemData.itemGachaTimes);
			FindObjectOfType<PopManager> ().SetIsCanPopItemState (true);
		}

		GetShopPurchaseItemContainer (productId).PlayLvUpEffect ();

		FindObjectOfType<ShopManager> ().UpdateItemsTextAndButton ();

		// The counters are incremented before the analytics path is built, so the count includes
		// this purchase: a product's first purchase reports count1.
		AddPurchaseCount (productId);
		AddPurchasePriceSum (productId);
		if (GoogleAnalytics.instance) {
			string uri = "/Purchased/" + productId;
			uri += "/count" + GetPurchaseCount (productId);
			uri += "/purchasePriceSum" + GetPurchasePriceSum ();
			uri += "/stage" + (FindObjectOfType<LevelManager> ().getCurrentLevelStage () + 1);
			uri += "/loop" + FindObjectOfType<LevelManager> ().getLoopCount();
			uri += "/compPer" + compPer;

			GoogleAnalytics.instance.SendScreenTitle (uri);
			Debug.Log(uri);
		}
	}

	//商品キャンセル
	public void PurchaseCancelled(){
		// Switches item popping back on after PurchaseStart paused it for a gacha item.
		FindObjectOfType<PopManager> ().SetIsCanPopItemState (true);
	}

	//商品購入不可条件
	bool CanBuyItem(string productId){
		PurchaseItemData data = GetPurchaseItemData (productId);
		if(data == null){
			return false;
		}

		StatusManager statusManager = FindObjectOfType<StatusManager>();
		if(data.attackLvUpNum > 0 && statusManager.IsStatusMaxLv("attack")){
			return false;
		}
		if(data.moneyRateLvUpNum > 0 && statusManager.IsStatusMaxLv("moneyRate")){
			return false;
		}
		if(data.feverTimeLvUpNum > 0 && statusManager.IsStatusMaxLv("feverTime")){
			return false;
		}
		if (data.itemGachaTimes > 0 && !itemGachaManager.IsCanExecGacah (data.itemGachaTimes)) {
			return false;
		}
		return true;
	}
	bool CanBuyFeverItemCheck(PurchaseItemData purchaseItemData){
		if(purchaseItemData == null){
			return false;
		}
		// Items that fill the fever gauge are refused while the gauge is already full or fever
		// mode is running.
		if(purchaseItemData.isFeverMax){
			if(FindObjectOfType<FeverManager>().isFeverGaugeMax()){
				Dialog.ShowTitleDialog ("フィーバーゲージが\nMAXになっているため、\n現在このアイテムは購入できません");
				return false;
			}else
			if(FindObjectOfType<FeverManager>().isFeverMode()){
				Dialog.ShowTitleDialog ("フィーバーモード中のため、\n現在このアイテムは購入できません");
				return false;			
			}
		}
		return true;
	}
	bool CanBuyGachaItemCheck(PurchaseItemData purchaseItemData){
		if(purchaseItemData == null){
			return false;
		}
		// The purchase is refused when the player cannot hold gachaTimes more items, as judged by
		// ItemGachaManager.IsCanExecGacah.
		if (purchaseItemData.itemGachaTimes > 0 && !itemGachaManager.IsCanExecGacah (purchaseItemData.itemGachaTimes)) {
			Dialog.ShowTitleDialog ("アーティファクトの所持可能数を超えてしまうため、\n現在このアイテムは購入できません");
			return false;
		}
		return true;
	}


	//ユーティリティ
	PurchaseItemData GetPurchaseItemData(string productId){
		foreach (var purchaseItemData in purchaseItemDataList) {
			string androidProductId = purchaseItemData.AndroidProductId;
			if(androidProductId == productId){
				return purchaseItemData;
			}
		}
		return null;
	}

	string GetProductIdFromPurchaseItemData(PurchaseItemData purchaseItemData){
		string productId = purchaseItemData.AndroidProductId;
		return productId;
	}

	public void ShowIndicator(){
		loadingCanavas.SetActive (true);
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator ();
	}

	public void HideIndicator(){
		Handheld.StopActivityIndicator ();
		loadingCanavas.SetActive (false);
	}

	public string[] GetProductIdList(){
		int size = purchaseItemDataList.Count;
		string[] productIdList = new string[size];
		for(int i = 0; i < size; i++){
			productIdList [i] = purchaseItemDataList [i].AndroidProductId;
		}
		return productIdList;
	}

	public void UpdateShopPurchaseItemContainerStatus() {
		foreach (var purchaseItemData in purchaseItemDataList) {
			purchaseItemData.shopPurchaseItemContainer.UpdateStatusData ();
		}
	}

	//ストアからの情報による設定
	void SetShopPurchaseItemContainerPriceText() {

		// Store products without a matching configured item are skipped. Configured items that the
		// store did not return keep their existing price text.
		if (_storeProducts != null && _storeProducts.Count > 0 ) {
			for (int i = 0; i < _storeProducts.Count; i++) {
				ShopPurchaseItemContainer container = GetShopPurchaseItemContainer (_storeProducts[i].productId);
				if(container != null){
					container.SetPriceText (_storeProducts[i].priceText);
				}
			}
		}
		
	}

	ShopPurchaseItemContainer GetShopPurchaseItemContainer(string productId) {
		foreach(var purchaseItemData in purchaseItemDataList){
			string androidProductId = purchaseItemData.AndroidProductId;
			if(androidProductId == productId){
				return purchaseItemData.shopPurchaseItemContainer;
			}
		}
		return null;
	}

	void AddPurchaseCount(string productId){
		// A missing key reads as 0, so the first purchase stores 1. PlayerPrefs.Save writes the
		// value out immediately.
		PlayerPrefs.SetInt (GetPurchaseCountSaveKey (productId), GetPurchaseCount (productId) + 1);	
		PlayerPrefs.Save ();
	}

	int GetPurchaseCount(string productId){
		return PlayerPrefs.GetInt (GetPurchaseCountSaveKey (productId), 0);
	}

	string GetPurchaseCountSaveKey(string productId){
		return "purchaseCount_" + productId;
	}

	void AddPurchasePriceSum(string productId){
		// One running total covers all products and is stored under a single key.
		PlayerPrefs.SetInt (GetPurchasePriceSumSaveKey (), GetPurchasePriceSum () + GetPriceFromPuroductId(productId));	
		PlayerPrefs.Save ();
	}

	int GetPriceFromPuroductId(string productId){
		if (_storeProducts != null && _storeProducts.Count > 0 ) {
			foreach (var storeProduct in _storeProducts) {
				if (storeProduct.productId == productId) {
					string priceNum = string.Empty;
					string price = storeProduct.priceText;
					// Keeps only the digit characters of the store's price text and parses them,
					// so a label such as ¥1,200 yields 1200.
					foreach(var c in price){
						if(0 <= c.CompareTo('0') && c.CompareTo('9') <= 0){
							priceNum += c;
						}
					}
					return int.Parse(priceNum);
				}
			}
		}
		// Unknown products and a missing store list add 0 to the price sum.
		return 0;
	}

	int GetPurchasePriceSum(){
		return PlayerPrefs.GetInt (GetPurchasePriceSumSaveKey (), 0);
	}

	string GetPurchasePriceSumSaveKey(){
		return "purchasePriceSum";
	}
}
