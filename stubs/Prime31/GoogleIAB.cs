// Stand-in for Prime31's Google Play billing plug-in (GoogleIAB): nothing is ever paid here. init reports billing
// supported; queryInventory reports the SKUs asked for that the store catalogue (catalogue.tsv beside this file, to
// which a test may add) holds; purchaseProduct fails with response 1 unless a test marked that product paid. Events
// are raised at once, through GoogleIABManager.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GoogleIAB {
	static Dictionary<string, GoogleSkuInfo> catalogue = LoadCatalogue();
	static HashSet<string> paid = new HashSet<string>();
	static HashSet<string> owned = new HashSet<string>();

	// Test hook: puts a product in the store catalogue with its price text.
	public static void AddSkuForTest (string productId, string price) {
		catalogue[productId] = new GoogleSkuInfo(productId, productId, price);
	}

	// Test hook: the next purchases of this product succeed (the player never calls this).
	public static void MarkPaidForTest (string productId) {
		paid.Add(productId);
	}

	public static void ResetForTest () {
		catalogue = LoadCatalogue();
		paid.Clear();
		owned.Clear();
	}

	static Dictionary<string, GoogleSkuInfo> LoadCatalogue () {
		Dictionary<string, GoogleSkuInfo> skus = new Dictionary<string, GoogleSkuInfo>();
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Prime31", "catalogue.tsv"))) {
			string[] cells = line.Split('\t');
			if (cells.Length == 3 && !line.StartsWith("#")) {
				skus[cells[0]] = new GoogleSkuInfo(cells[0], cells[1], cells[2]);
			}
		}
		return skus;
	}

	public static void init (string publicKey) {
		Debug.Log("[billing] init");
		GoogleIABManager.RaiseBillingSupported();
	}

	public static void queryInventory (string[] skus) {
		List<GoogleSkuInfo> found = new List<GoogleSkuInfo>();
		foreach (string productId in skus) {
			if (productId != null && catalogue.ContainsKey(productId)) {
				found.Add(catalogue[productId]);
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
