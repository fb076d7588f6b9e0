/*
 * Public entry point for tracking. It is a lazily created singleton that forwards each call to a
 * platform implementation, which TrackingInterfaceFactory picks once. Items and members are turned
 * into JSON text here, so the implementation only ever receives strings, numbers and a callback.
 */
using System.Collections.Generic;
using Nex8Tracking.Internal.Native;
using Nex8Tracking.Internal.Serialize;

namespace Nex8Tracking {
  public sealed class Tracker {
    public enum Mode {
      Release = 0,
      Debug = 1
    }

    static Tracker instance;
    ITracking IMPL;

    Tracker () {
      // The factory chooses the platform implementation once, when the first instance is created.
      IMPL = TrackingInterfaceFactory.CreateTrackingInterface();
    }

    public static Tracker Instance {
      get {
        // Created on the first access and then reused for every later call.
        if (instance == null) { instance = new Tracker(); }
        return instance;
      }
    }

    public void Initialize (string sdkKey) {
      IMPL.InitializeTracker(sdkKey);
    }

    public void SetTrackingMode (Mode mode) {
      IMPL.SetTrackingMode((int)mode);
    }

    public void OpenedApp () {
      IMPL.OpenedApp();
    }

    public void OptOutTracking () {
      IMPL.OptOutTracking();
    }

    public void GetOptOutUrl (System.Action<string> callback) {
      IMPL.GetOptOutUrl(callback);
    }

    public void StartSession () {
      IMPL.StartSession();
    }

    public void EndSession () {
      IMPL.EndSession();
    }

    public void DisplayedItems (List<Item> items) {
      // An empty list becomes an empty string, not [], before it reaches the implementation.
      IMPL.DisplayedItems(ToJsonObjectArray<Item>(items).ToJsonString());
    }

    public void AddedToShippingCart(List<Item> items) {
      IMPL.AddedToShippingCart(ToJsonObjectArray<Item>(items).ToJsonString());
    }

    /// <summary>
    /// Wraps the order totals and the item array in one JSON object; e.g. the result contains "eo":
    /// "A1" and "items": [{...}].
    /// </summary>
    public void BoughtItems (string order, double amountPrice, double discountPrice,
        double shippingPrice, double taxPrice, List<Item> items) {
      JsonObject jsonObj = new JsonObject();
      jsonObj.Put("eo", order);
      jsonObj.Put("ez", amountPrice);
      jsonObj.Put("ed", discountPrice);
      jsonObj.Put("ef", shippingPrice);
      jsonObj.Put("et", taxPrice);
      // Put as an array object rather than a string, so JsonObject inlines it unquoted through
      // IJsonSerializer.
      jsonObj.Put("items", ToJsonObjectArray<Item>(items));
      IMPL.BoughtItems(jsonObj.ToJsonString());
    }

    public void RegisteredMember (Member member) {
      IMPL.RegisteredMember(member.ToJsonString());
    }

    public void LoggedIn (Member member) {
      IMPL.LoggedIn(member.ToJsonString());
    }

    /// <summary>
    /// List&lt;Item&gt; is not a List&lt;JsonObject&gt;, so each element is upcast into a new list;
    /// the constraint T : JsonObject guarantees the cast succeeds.
    /// </summary>
    static JsonObjectArray ToJsonObjectArray<T>(List<T> list) where T : JsonObject {
      return new JsonObjectArray(list.ConvertAll<JsonObject>(
        delegate (T c) { return (JsonObject)c; }));
    }
  }
}
