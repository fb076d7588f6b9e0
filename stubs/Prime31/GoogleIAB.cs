// Stand-in for Prime31's Google Play billing plug-in (GoogleIAB): nothing is ever paid here. init reports billing
// supported; queryInventory reports the SKUs of a catalogue that is empty unless a test adds to it; purchaseProduct
// fails with response 1 unless a test marked that product paid. Events are raised at once, through GoogleIABManager.
using System.Collections.Generic;
using UnityEngine;

public class GoogleIAB {
	static Dictionary<string, string> catalogue = new Dictionary<string, string>();
	static HashSet<string> paid = new HashSet<string>();
	static HashSet<string> owned = new HashSet<string>();

	// Test hook: puts a product in the store catalogue with its price text.
	public static void AddSkuForTest (string productId, string price) {
		catalogue[productId] = price;
	}

	// Test hook: the next purchases of this product succeed (the player never calls this).
	public static void MarkPaidForTest (string productId) {
		paid.Add(productId);
	}

	public static void ResetForTest () {
		catalogue.Clear();
		paid.Clear();
		owned.Clear();
	}

	public static void init (string publicKey) {
		Debug.Log("[billing] init");
		GoogleIABManager.RaiseBillingSupported();
	}

	public static void queryInventory (string[] skus) {
		List<GoogleSkuInfo> found = new List<GoogleSkuInfo>();
		foreach (string productId in skus) {
			if (productId != null && catalogue.ContainsKey(productId)) {
				found.Add(new GoogleSkuInfo(productId, catalogue[productId]));
			}
		}
		Debug.Log("[billing] queryInventory " + string.Join(",", skus) + " -> " + found.Count + " sku(s)");
		GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(), found);
	}

	public static void purchaseProduct (string productId) {
		if (!paid.Contains(productId)) {
			Debug.Log("[billing] purchase " + productId + " -> not paid");
			GoogleIABManager.RaisePurchaseFailed("not paid: " + productId, 1);
			return;
		}
		owned.Add(productId);
		Debug.Log("[billing] purchase " + productId + " -> paid");
		GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase(productId));
	}

	public static void consumeProduct (string productId) {
		if (!owned.Remove(productId)) {
			Debug.Log("[billing] consume " + productId + " -> not owned");
			GoogleIABManager.RaiseConsumePurchaseFailed("not owned: " + productId);
			return;
		}
		Debug.Log("[billing] consume " + productId);
		GoogleIABManager.RaiseConsumePurchaseSucceeded(new GooglePurchase(productId));
	}

	public static void unbindService () {
		Debug.Log("[billing] unbindService");
	}
}
