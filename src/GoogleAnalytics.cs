/*
 * A persistent analytics singleton. The first instance survives scene loads and becomes instance,
 * and any later one destroys itself in Awake. Connect creates the tracker once and records a
 * "/boot/" screen. Each send opens a session, tracks one hit and closes the session.
 */
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{

	public string profileId;
	
	public string appname;
	
	public string appversion = "0.0.1";
	
	public bool autoConnect = true;
	
	GoogleAnalyticsForApps m_ga;
	
	public static GoogleAnalytics instance;

	void Awake(){
		if(instance){
			DestroyImmediate(gameObject);
			return;
		}
		
		DontDestroyOnLoad(gameObject);
		instance = this;
		Connect();
	}
	
	//アクセス解析のために画面表示の切り替わりを記録するメソッド
	//パラメータには画面のタイトルを指定する。
	public void SendScreenTitle(string screenTitle){
		// m_ga is only created in Awake, so calls must come after that.
		m_ga.TrackSession(true);
		m_ga.TrackAppview(screenTitle);
		m_ga.TrackSession(false);
	}
	
	//アクセス解析のためにイベントの発生を記録するメソッド
	//イベント発生に関するカテゴリ、ラベル、アクション、値と
	//4つのパラメータを指定する。
	public void SendEvent(string categoryName, string labelName, string actionName, int value){
		m_ga.TrackSession(true);
		m_ga.TrackEvent(categoryName, labelName, actionName, value);
		m_ga.TrackSession(false);
	}

	
	void Connect(){
		if(m_ga == null){
			m_ga = new GoogleAnalyticsForApps(profileId, appname, appversion, this);
			SendScreenTitle ("/boot/");
		}
	}
	

}// class GoogleAnalytics
