/*
 * Keeps per-status upgrade levels in PlayerPrefs and answers cost and parameter queries from
 * master lists set in the inspector. Awake first turns each master's newline-separated text into
 * decimal lists. It then sets any status with no saved level (read as 0) to level 1. The getters
 * rely on both steps, since they index the lists with level minus one. GetStatusData and
 * GetStatusDataList build StatusData snapshots from the individual getters, and each getter looks
 * up the master by id and rereads the saved level.
 */
using System.Collections.Generic;

using System.Xml.Serialization;

using UnityEngine;

/// <summary>
/// ステータスのマスターデータ。シリアライズ可能であること。
/// </summary>
[System.Serializable]
public class StatusMaster
{
	public string	id;	//string型のIDは、必ず他のステータスのIDと違う文字列を使うこと。
	[Multiline]
	public string	requireLvUpMoneyListText;
	[System.NonSerialized]
	public List<decimal>	requireLvUpMoneyList;
	[Multiline]
	public	string	lvParamListText;
	[System.NonSerialized]
	public	List<decimal>	lvParamList;
	public string lvParamUnitName;
}

/// <summary>
/// ステータスの現在のデータ
/// </summary>
public class StatusData
{
	public	string	id;
	public int currentLv;			//現在レベル
	public decimal	requireMoneyForNextLv;	//次のレベルにあげるために必要なお金
	public decimal	lvParam;			//今のレベルでのステータスのパラメータ値
	public decimal	lvParamForNextLv;	//次のレベルになった時のステータスパラメータ値
	public string lvParamUnitName;
	public bool isNextLvAbailable;			//強化レベルの上限に達してないか。
}


public class StatusManager : MonoBehaviour {

	public List<StatusMaster>	statusMasterList = new	List<StatusMaster>();
	private string	statusLvSaveKey = "statusLvSaveKey";

	void Awake()
	{
		//改行区切りで文字列になってるデータをList<decimal>型に変換
		foreach( var status in statusMasterList)
		{
			status.requireLvUpMoneyList = GetSplitNumListFromString(status.requireLvUpMoneyListText);
			status.lvParamList = GetSplitNumListFromString(status.lvParamListText);
		}

		//初回であれば、レベルを１で初期化する。
		foreach( var status in statusMasterList)
		{
			// PlayerPrefs returns 0 for a key that was never saved, so a level below 1 marks a
			// status that has not been set up yet.
			if( GetStatusLv(status.id) < 1)
			{
				//初回扱い
				SetStatusLv(status.id,1);
			}
		}
	}

	/// <summary>
	/// ステータスのデータを取得
	/// </summary>
	/// <returns>The status data.</returns>
	public List<StatusData> GetStatusDataList()
	{
		//初期化しておく
		List<StatusData> returnData = new List<StatusData>();

		foreach( StatusMaster masterData in statusMasterList)
		{
			StatusData statusData = GetStatusData(masterData.id);
			returnData.Add(statusData);
		}

		return returnData;
	}

	/// <summary>
	/// ステータスのデータを取得
	/// </summary>
	/// <returns>The status data.</returns>
	public StatusData GetStatusData(string id)
	{
		//マスターデータ取得
		StatusMaster masterData = GetStatusMasterData(id);

		StatusData statusData = new StatusData();
		statusData.id = id;
		statusData.currentLv = GetStatusLv(statusData.id);
		statusData.requireMoneyForNextLv = GetRequireMoneyForNextLv(statusData.id);
		statusData.lvParam = GetLvParam(statusData.id);
		statusData.lvParamForNextLv = GetLvParamForNextLv(statusData.id);
		statusData.lvParamUnitName = masterData.lvParamUnitName;

		// 次のレベルがあるならならtrueを格納
		statusData.isNextLvAbailable = GetStatusMaxLv(id) > statusData.currentLv;

		return statusData;
	}

	public void SetStatusLv(string id, int num)
	{
		PlayerPrefs.SetInt(GetStatusLvSaveKey(id), num);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// ステータスのレベルを上げる
	/// </summary>
	public void AddStatusLv(string id, int addNum)
	{
		// The sum is capped at the max level; e.g. level 2 plus 5 with max 3 saves 3.
		int nowLv = GetStatusLv(id) + addNum;
		nowLv = Mathf.Min(nowLv, GetStatusMaxLv(id));	// 最大レベル
		PlayerPrefs.SetInt(GetStatusLvSaveKey(id), nowLv);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// ステータスのレベルを取得
	/// </summary>
	public int GetStatusLv(string id)
	{
		int statusLv = PlayerPrefs.GetInt( GetStatusLvSaveKey(id), 0);
		return statusLv;
	}

	/// <summary>
	/// その強化の最大レベルを返す
	/// </summary>
	public int GetStatusMaxLv(string id)
	{
		StatusMaster masterData = GetStatusMasterData(id);
		//500 1000　２つリストがあれば2レベルあげれる
		int result = masterData.requireLvUpMoneyList.Count + 1;
		return result;
	}

	/// <summary>
	/// そのステータスが最大レベルかどうか
	/// </summary>
	public bool IsStatusMaxLv(string id)
	{
		return GetStatusLv(id) >= GetStatusMaxLv(id);
	}

	/// <summary>
	/// ステータス強化に必要なお金を取得。
	/// </summary>
	/// <returns>The status lv up money.</returns>
	public decimal GetRequireMoneyForNextLv(string id)
	{
		StatusMaster masterData = GetStatusMasterData(id);

		int nowLv = GetStatusLv(id);

		// At max level the cost list has no entry for another step, so 0 is returned instead of
		// indexing; with costs 500 and 1000, level 3 would need index 2.
		if( nowLv >= GetStatusMaxLv(id) )
		{
			//レベル最大の場合は、強化に必要なお金は０。
			return 0;
		}

		// Level 1 reads index 0: with costs 500 and 1000, level 1 costs 500 and level 2 costs
		// 1000.
		int newLv = nowLv - 1;//倍率が知りたい強化レベル

		decimal requireLvUpMoney = masterData.requireLvUpMoneyList[newLv];

		return requireLvUpMoney;

	}

	//強化レベルでの、パラメータの値
	public decimal GetLvParam(string id)
	{
		StatusMaster masterData = GetStatusMasterData(id);
		int nowLv = GetStatusLv(id);
		// Level n reads index n-1, so level 1 gives lvParamList[0].
		int getLvParamLv = nowLv - 1;
		decimal lvParam = masterData.lvParamList[getLvParamLv];
		return lvParam;
	}

	//次の強化レベルでの、パラメータの値
	public decimal GetLvParamForNextLv(string id)
	{
		StatusMaster masterData = GetStatusMasterData(id);
		int nowLv = GetStatusLv(id);
		// The next level's value sits at index nowLv; when the list is too short for it, 0 is
		// returned.
		int getLvParamLv = nowLv;
		if (masterData.lvParamList.Count <= getLvParamLv)
		{
			//強化レベルがもう無い
			return 0;
		}
		decimal lvParam = masterData.lvParamList[getLvParamLv];
		return lvParam;
	}

	public decimal GetLvParamForSpecifiedUpLv(string id, int uplvNum)
	{
		StatusMaster masterData = GetStatusMasterData(id);
		// The target level is clamped to the max; e.g. level 2 with uplvNum 5 and max 3 reads
		// index 2.
		int nowLv = Mathf.Min(GetStatusLv(id) + uplvNum, GetStatusMaxLv(id));		 // 最大レベル
		int getLvParamLv = nowLv - 1;
		decimal lvParam = masterData.lvParamList[getLvParamLv];
		return lvParam;
	}

	/// <summary>
	/// Linear search by id; an id with no match yields a new StatusMaster with default fields.
	/// </summary>
	private StatusMaster GetStatusMasterData(string id)
	{
		foreach(var data in statusMasterList)
		{
			if( data.id == id)
			{
				return data;
			}
		}

		//初期化
		return new StatusMaster();
	}

	private string GetStatusLvSaveKey(string id)
	{
		// E.g. id "atk" gives the key "statusLvSaveKey_atk", so two masters with the same id would
		// share one saved level.
		return statusLvSaveKey + "_" + id;
	}

	//改行区切りで文字列になってるデータをList<decimal>型に変換
	private List<decimal>	GetSplitNumListFromString(string text)
	{
		// 改行で分割して配列に格納
		List<decimal>	returnList = new List<decimal>();

		// Splits on the newline character only; each piece goes through decimal.Parse, so every
		// line must hold a number.
		string[] splitData = text.Split("\n"[0]);
		for(int i = 0; i < splitData.Length; i++){
			returnList.Add(decimal.Parse(splitData[i]));
		}

		return returnList;
	}
}
