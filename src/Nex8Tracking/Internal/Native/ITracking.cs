namespace Nex8Tracking.Internal.Native {
  /// <summary>
  /// The platform side of the tracker; event arguments arrive already serialized to JSON.
  /// </summary>
  interface ITracking {
    void InitializeTracker (string sdkKey);

    void SetTrackingMode (int trackingMode);

    void OpenedApp ();

    void OptOutTracking ();

    void GetOptOutUrl (System.Action<string> callback);

    void StartSession ();

    void EndSession ();

    void DisplayedItems (string jsonString);

    void AddedToShippingCart (string jsonString);

    void BoughtItems (string jsonString);

    void RegisteredMember (string jsonString);

    void LoggedIn (string jsonString);
  }
}
