/*
 * Binds a UI Toggle to one Config setting: Start shows the stored value, and each change saves it
 * and plays a sound; for BGM it also starts or stops music.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfigToggle : MonoBehaviour {

	public Toggle toggle;
	public Config.CONFIG_TYPE configType;

	// Use this for initialization
	void Start () {
		toggle.isOn = Config.GetConfigValue(configType);
	}
	
	public void OnValueChanged() {
		Config.SetConfigValue(configType,toggle.isOn);

		if (configType == Config.CONFIG_TYPE.BGM) {
			if(toggle.isOn){
				// While fever mode is on, the fever track is played instead of the stage's main
				// music.
				string bgmName = FindObjectOfType<FeverManager>().isFeverMode()?"fever":FindObjectOfType<StageManager>().GetMainBgmName();
				AudioManager.Instance.PlayBgm(bgmName);
			}else{
				AudioManager.Instance.StopBgmImmediately();
			}
		}

		AudioManager.Instance.PlaySe("decision22",1.0f);
	}
}
