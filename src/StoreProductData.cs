/*
 * Pairs a store product id with its display price text.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class StoreProductData
{
	public string productId;
	public string priceText;
}
