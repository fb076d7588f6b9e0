// Stand-in for Prime31's GoogleSkuInfo: a store product (productId, price text).
public class GoogleSkuInfo {
	public string productId;
	public string price;

	public GoogleSkuInfo (string productId, string price) {
		this.productId = productId;
		this.price = price;
	}

	public override string ToString () {
		return "<GoogleSkuInfo> productId: " + productId + ", price: " + price;
	}
}
