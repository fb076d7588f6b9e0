// Stand-in for Prime31's GoogleSkuInfo: a store product (productId, title, price text).
public class GoogleSkuInfo {
	public string productId;
	public string title;
	public string price;

	public GoogleSkuInfo (string productId, string title, string price) {
		this.productId = productId;
		this.title = title;
		this.price = price;
	}

	public override string ToString () {
		return "<GoogleSkuInfo> productId: " + productId + ", title: " + title + ", price: " + price;
	}
}
