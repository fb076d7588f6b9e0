namespace Nex8Tracking.Internal.Native {
  class TrackingInterfaceFactory {

    internal static ITracking CreateTrackingInterface () {
      #if nex8_debug
      return new Stub();
      #elif UNITY_ANDROID && !UNITY_EDITOR
      return new Android.AndroidTracking();
      #elif UNITY_IPHONE && !UNITY_EDITOR
      return new IOS.IOSTracking();
      #else
      return new Stub();
      #endif
    }

    class Stub : ITracking {

      public void InitializeTracker (string sdkKey) {
        UnityEngine.Debug.Log("InitializeTracker: " + sdkKey);
      }

      public void SetTrackingMode (int trackingMode) {
        UnityEngine.Debug.Log("SetTrackingMode: " + trackingMode);
      }

      public void OpenedApp () {
        UnityEngine.Debug.Log("OpenedApp");
      }

      public void OptOutTracking () {
        UnityEngine.Debug.Log("OptOutTracking");
      }

      public void GetOptOutUrl (System.Action<string> callback) {
        UnityEngine.Debug.Log("GetOptOutUrl");
      }

      public void StartSession () {
        UnityEngine.Debug.Log("StartSession");
      }

      public void EndSession () {
        UnityEngine.Debug.Log("EndSession");
      }

      public void DisplayedItems (string jsonString) {
        UnityEngine.Debug.Log("DisplayedItems: " + jsonString);
      }

      public void AddedToShippingCart (string jsonString) {
        UnityEngine.Debug.Log("AddedToShippingCart: " + jsonString);
      }

      public void BoughtItems (string jsonString) {
        UnityEngine.Debug.Log("BoughtItems: " + jsonString);
      }

      public void RegisteredMember (string jsonString) {
        UnityEngine.Debug.Log("RegisteredMember: " + jsonString);
      }

      public void LoggedIn (string jsonString) {
        UnityEngine.Debug.Log("LoggedIn: " + jsonString);
      }
    }
  }
}
