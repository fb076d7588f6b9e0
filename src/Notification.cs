using UnityEngine;

public class Notification : MonoBehaviour {

	public static void ResetAllLocalNotifications(){
		#if UNITY_ANDROID
		SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications ();
		#elif UNITY_IOS
		UnityEngine.iOS.NotificationServices.CancelAllLocalNotifications();
		#endif
	}
	
	public static void RegisterLocalNotification(int id, double sec, string message){
		if (! Config.GetConfigValue (Config.CONFIG_TYPE.NOTIFICATION)) {
			return;
		}

		#if UNITY_ANDROID
		SetAndroidLocalNotification(id, sec, message);
		#elif UNITY_IOS
		SetIOSLocalNotification (sec, message);
		#endif
	}
	
	private static void SetIOSLocalNotification(double sec, string body){
	}
	
	private static void SetAndroidLocalNotification(int id, double sec, string body){
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification (
			Define.APP_TITLE,
			body,
			(int)sec
		);
	}
}
