/*
 * Describes a tracked product. A Builder collects fields through chained setters, and Build passes
 * it to the private constructor, which copies the values into the JSON map under short keys.
 * String fields default to empty and are always written, so an unset text field appears as "".
 * Numeric fields use their type's MinValue to mean unset and are left out of the JSON while at
 * that value. The values are copied at construction, so later builder changes do not affect an
 * Item already built.
 */
using Nex8Tracking.Internal.Serialize;

namespace Nex8Tracking {
  public sealed class Item : JsonObject {

    /// <summary>
    /// Private, so an Item can only be made through Builder.Build.
    /// </summary>
    Item (Builder builder) {
      Put("ec1", builder.Category1);
      Put("ec2", builder.Category2);
      Put("ec3", builder.Category3);
      Put("en", builder.Name);
      Put("ew", builder.WebUrl);
      Put("eu", builder.UrlScheme);
      Put("ei", builder.Code);
      Put("es", builder.Sku);
      Put("ee", builder.Explanation);
      Put("ecy", builder.Currency);
      // Because MinValue is the unset marker, SetStock(int.MinValue) behaves exactly like never
      // setting the stock.
      if (builder.Stock != int.MinValue) { Put("est", builder.Stock); }
      if (builder.Quantity != int.MinValue) { Put("eq", builder.Quantity); }
      // e.g. SetUnitPrice(0) writes "eup": 0, while an unset unit price writes no eup key at all.
      if (builder.CostPrice != double.MinValue) { Put("ecp", builder.CostPrice); }
      if (builder.UnitPrice != double.MinValue) { Put("eup", builder.UnitPrice); }
      if (builder.AmountPrice != double.MinValue) { Put("ea", builder.AmountPrice); }
    }

    public class Builder {
      /// <summary>
      /// Strings start empty rather than null; a setter given null stores null, which the JSON
      /// writer prints as null.
      /// </summary>
      string category1 = string.Empty;
      string category2 = string.Empty;
      string category3 = string.Empty;
      string name = string.Empty;
      string webUrl = string.Empty;
      string urlScheme = string.Empty;
      string code = string.Empty;
      string sku = string.Empty;
      string explanation = string.Empty;
      string currency = string.Empty;
      /// <summary>
      /// MinValue marks these numbers as not set; the constructor checks for it.
      /// </summary>
      int stock = int.MinValue;
      int quantity = int.MinValue;
      double costPrice = double.MinValue;
      double unitPrice = double.MinValue;
      double amountPrice = double.MinValue;

      public Builder () { }

      /// <summary>
      /// Each setter returns this so calls chain, e.g. new
      /// Builder().SetName(n).SetQuantity(2).Build().
      /// </summary>
      public Builder SetCategory1 (string category1) {
        this.category1 = category1;
        return this;
      }

      public Builder SetCategory2 (string category2) {
        this.category2 = category2;
        return this;
      }

      public Builder SetCategory3 (string category3) {
        this.category3 = category3;
        return this;
      }

      public Builder SetName (string name) {
        this.name = name;
        return this;
      }

      public Builder SetWebSiteUrl (string webUrl) {
        this.webUrl = webUrl;
        return this;
      }

      public Builder SetAppUrlScheme (string urlScheme) {
        this.urlScheme = urlScheme;
        return this;
      }

      public Builder SetCode (string code) {
        this.code = code;
        return this;
      }

      public Builder SetSku (string sku) {
        this.sku = sku;
        return this;
      }

      public Builder SetExplanation (string explanation) {
        this.explanation = explanation;
        return this;
      }

      public Builder SetCurrency (string currency) {
        this.currency = currency;
        return this;
      }

      public Builder SetStock (int stock) {
        this.stock = stock;
        return this;
      }

      public Builder SetQuantity (int quantity) {
        this.quantity = quantity;
        return this;
      }

      public Builder SetAmountPrice (double amountPrice) {
        this.amountPrice = amountPrice;
        return this;
      }

      public Builder SetUnitPrice (double unitPrice) {
        this.unitPrice = unitPrice;
        return this;
      }

      public Builder SetCostPrice (double costPrice) {
        this.costPrice = costPrice;
        return this;
      }

      /// <summary>
      /// Each call creates a new Item from the current values, so one builder can produce several
      /// items.
      /// </summary>
      public Item Build () {
        return new Item(this);
      }

      /// <summary>
      /// Read-only access for the Item constructor, which copies these values into the JSON map.
      /// </summary>
      internal string Category1 { get { return category1; } }
      internal string Category2 { get { return category2; } }
      internal string Category3 { get { return category3; } }
      internal string Name { get { return name; } }
      internal string WebUrl { get { return webUrl; } }
      internal string UrlScheme { get { return urlScheme; } }
      internal string Code { get { return code; } }
      internal string Sku { get { return sku; } }
      internal string Explanation { get { return explanation; } }
      internal string Currency { get { return currency; } }
      internal int Stock { get { return stock; } }
      internal int Quantity { get { return quantity; } }
      internal double CostPrice { get { return costPrice; } }
      internal double UnitPrice { get { return unitPrice; } }
      internal double AmountPrice { get { return amountPrice; } }
    }
  }
}
