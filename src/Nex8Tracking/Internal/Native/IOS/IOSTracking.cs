/*
 * Binds the tracking calls to native functions linked into the iOS app under "__Internal", passing
 * each argument straight through. Item and member data arrive already serialized as JSON strings.
 * GetOptOutUrl is the only call that hands data back. It stores the managed callback in a static
 * field and gives the native side a static method, which forwards the URL and then clears the
 * field.
 */
using System.Runtime.InteropServices;
using AOT;

namespace Nex8Tracking.Internal.Native.IOS {
  class IOSTracking : ITracking {
    internal delegate void NativeCallback (string url);
    /// <summary>
    /// Holds a single pending opt-out request; a second GetOptOutUrl before the reply replaces the
    /// first callback.
    /// </summary>
    static System.Action<string> callback;

    [DllImport ("__Internal")]
    private static extern void nex8_initializeTracker(string key);

    [DllImport ("__Internal")]
    private static extern void nex8_setTrackingMode(int trackingMode);

    [DllImport ("__Internal")]
    private static extern void nex8_optOutTracking();

    [DllImport ("__Internal")]
    private static extern void nex8_getOptOutUrl(NativeCallback callback);

    [DllImport ("__Internal")]
    private static extern void nex8_openedApp();

    [DllImport ("__Internal")]
    private static extern void nex8_startSession();

    [DllImport ("__Internal")]
    private static extern void nex8_endSession();

    [DllImport ("__Internal")]
    private static extern void nex8_displayedItems(string jsonString);

    [DllImport ("__Internal")]
    private static extern void nex8_addedToShippingCart(string jsonString);

    [DllImport ("__Internal")]
    private static extern void nex8_boughtItems(string jsonString);

    [DllImport ("__Internal")]
    private static extern void nex8_registeredMember(string jsonString);

    [DllImport ("__Internal")]
    private static extern void nex8_loggedIn(string jsonString);

    public void InitializeTracker (string sdkKey) {
      nex8_initializeTracker(sdkKey);
    }

    public void SetTrackingMode (int trackingMode) {
      nex8_setTrackingMode(trackingMode);
    }

    public void OpenedApp () {
      nex8_openedApp();
    }

    public void OptOutTracking () {
      nex8_optOutTracking();
    }

    /// <summary>
    /// The callback is stored before the native call, so the reply finds it even if it arrives
    /// during that call.
    /// </summary>
    public void GetOptOutUrl (System.Action<string> callback) {
      IOSTracking.callback = callback;
      nex8_getOptOutUrl(OptOutUrlCallback);
    }

    public void StartSession () {
      nex8_startSession();
    }

    public void EndSession () {
      nex8_endSession();
    }

    public void DisplayedItems (string jsonString) {
      nex8_displayedItems(jsonString);
    }

    public void AddedToShippingCart (string jsonString) {
      nex8_addedToShippingCart(jsonString);
    }

    public void BoughtItems (string jsonString) {
      nex8_boughtItems(jsonString);
    }

    public void RegisteredMember (string jsonString) {
      nex8_registeredMember(jsonString);
    }

    public void LoggedIn (string jsonString) {
      nex8_loggedIn(jsonString);
    }

    /// <summary>
    /// Under AOT compilation, native code can call back into managed code only through a static
    /// method marked with this attribute.
    /// </summary>
    [MonoPInvokeCallback(typeof(NativeCallback))]
    private static void OptOutUrlCallback (string url) {
      // A reply with no pending callback is ignored, and clearing the field after use means each
      // stored callback runs at most once.
      if (callback != null) {
        callback(url);
        callback = null;
      }
    }
  }
}
