/*
 * Stores an on/off flag for each CONFIG_TYPE in PlayerPrefs under keys built as config_ plus the
 * enum name, such as config_BGM. SetConfigValue saves the flag and also updates an in-memory
 * dictionary, and GetConfigValueFromCache fills that dictionary on the first read of each type.
 */
using UnityEngine;
using System.Collections.Generic;

public class Config : MonoBehaviour {

	static string configSaveKey = "config";
	
	static Dictionary<CONFIG_TYPE, bool> configValueCache = new Dictionary<CONFIG_TYPE, bool>();

	/**
	 * 設定値を取得する
	 */
	public static bool GetConfigValue(CONFIG_TYPE type){ 
		// Storage is inverted: 0 means on and 1 means off, so a setting that was never saved reads
		// as true.
		return PlayerPrefs.GetInt(GetKeyName(type), 0) == 0;
	}

	/**
	 * 設定値をセットする
	 */
	public static void SetConfigValue(CONFIG_TYPE type, bool value){
		int valueNum = value ? 0 : 1;
		PlayerPrefs.SetInt(GetKeyName(type), valueNum);
		PlayerPrefs.Save();
		UpdateCache(type, value);
	}

	static string GetKeyName(CONFIG_TYPE type) {
		return configSaveKey + "_" + type.ToString();
	}

	static void UpdateCache(CONFIG_TYPE type, bool value){
		if (configValueCache.ContainsKey(type)) {
			configValueCache[type] = value;
		}else{
			configValueCache.Add(type, value);
		}
	}

	public static bool GetConfigValueFromCache(CONFIG_TYPE type) {
		if (configValueCache.ContainsKey(type)) {
			return configValueCache[type];
		} else {
			UpdateCache(type, GetConfigValue(type));
			// The recursive call hits the cached branch, because the line above has just added the
			// type.
			return GetConfigValueFromCache(type);
		}
	}

	/**
	 * 設定の種類
	 */
	public enum CONFIG_TYPE{
		BGM,
		SE,
		NOTIFICATION
	}
}
