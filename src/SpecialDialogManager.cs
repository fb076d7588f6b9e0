/*
 * Decides when special dialogs appear and remembers what the player chose. Game code calls
 * CheckStageStartTiming, CheckFeverEndTiming or CheckPopMinTiming at the matching moment. Each one
 * walks specialDialogMasterList in order and shows the first entry, flagged for that moment, whose
 * conditions pass. Results and display counters persist in PlayerPrefs under per-id keys, and
 * isDialogShowing allows only one dialog at a time until SpecialDialog calls EndSpecialDialog.
 * CheckServerNotice fetches a JSON list of notices and shows the first one not yet accepted,
 * through the same display guard.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



/// <summary>
/// A stored result of another dialog that must be present before a SpecialDialogMaster may show.
/// </summary>
[System.Serializable]
public class SpecialDialogResultData
{
	public string id;

	[SerializeField]
	public SpecialDialogResult result;
}

/// <summary>
/// An inspector-configured rule for one dialog. It sets an inclusive stage level range, a minimum
/// loop count (0 means no check), an every-nth-call display count, platform flags, prerequisite
/// results, and which timing checks consider it.
/// </summary>
[System.Serializable]
public class SpecialDialogMaster {
	public string id;
	public GameObject dispDialogPrefab;

	public int stageLvMin;
	public int stageLvMax;
	public int loopCountMin = 0;
    public int dispPerCount = 0;
    
	public bool reuqireUnityAdsReady = false;

	public bool onlyOnce = true;
    public bool ios = true;
    public bool android = true;

    public List<SpecialDialogResultData> otherSpecialDialogResultList;

	public bool feverEndTiming = false;
	public bool stageStartTiming = false;
    public bool popMinTiming = false;
}

/// <summary>
/// Filled by LitJson from the notice list. Entries whose id is null are skipped by
/// CheckServerNotice.
/// </summary>
[System.Serializable]
public class serverNoticeData
{
	public string id;
	public string text;
	public string link_url;
	public string image_url;
}

public class SpecialDialogManager : MonoBehaviour
{
	public List<SpecialDialogMaster> specialDialogMasterList = new List<SpecialDialogMaster>();
	public GameObject serverNoticeSpecialDialogPrefab;

	private GameObject dialog;
	private string specialDialogResultSaveKey = "specialDialogResult";
    private string specialDialogCountSaveKey = "specialDialogCount";
    private string serverNoticeUrl = Define.SERVER_NOTICE_ROOT_URL + Define.SERVER_DEFAULT_PARAM;
    
    StageManager stageManager;
    LevelManager levelManager;
    LevelDesignManager levelDesignManager;

    void Awake () {
		this.stageManager = GameObject.FindObjectOfType<StageManager> ();
		this.levelManager = GameObject.FindObjectOfType<LevelManager> ();
		this.levelDesignManager = GameObject.FindObjectOfType<LevelDesignManager> ();
	}

    /// <summary>
    /// True from the moment a dialog is instantiated until EndSpecialDialog. While it is set, both
    /// display methods ignore new requests.
    /// </summary>
    public bool isDialogShowing {
		get;
		private set;
	}

    void Start()
    {
        this.isDialogShowing = false;
    }

    public void CheckStageStartTiming() {
        if (this.levelDesignManager.IsDisableSpDialog())
        {
            return;
        }
        // List order is priority. The loop stops at the first master that passes, even if
        // DispSpecialDialog then declines because a dialog is already open or the stage state is
        // not NORMAL.
        foreach (SpecialDialogMaster sddMaster in this.specialDialogMasterList) {
			if(sddMaster.stageStartTiming) {
				if(this.CheckSpecialDialogCondition(sddMaster)) {
					this.DispSpecialDialog(sddMaster);
					break;
				}
			}
		}
	}


	public void CheckFeverEndTiming() {
        if (this.levelDesignManager.IsDisableSpDialog())
        {
            return;
        }
        foreach (SpecialDialogMaster sddMaster in this.specialDialogMasterList) {
			if(sddMaster.feverEndTiming) {
				if(this.CheckSpecialDialogCondition(sddMaster)) {
					this.DispSpecialDialog(sddMaster);
					break;
				}
			}
		}
	}

    public void CheckPopMinTiming()
    {
        if (this.levelDesignManager.IsDisableSpDialog())
        {
            return;
        }
        foreach (SpecialDialogMaster sddMaster in this.specialDialogMasterList)
        {
            if (sddMaster.popMinTiming)
            {
                if (this.CheckSpecialDialogCondition(sddMaster))
                {
                    this.DispSpecialDialog(sddMaster);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns false at the first failing check. Only the final dispPerCount step writes anything,
    /// so it runs only after every other condition has passed.
    /// </summary>
    bool CheckSpecialDialogCondition(SpecialDialogMaster masterData)
    {
        // With onlyOnce, any stored result other than NONE blocks another showing, whether the
        // player chose yes or no.
        if (masterData.onlyOnce && this.GetSpecialDialogResult(masterData.id) != SpecialDialogResult.NONE)
        {
            return false;
        }
        if (!masterData.ios && Define.OS_NAME == "ios")
        {
            return false;
        }
        if (!masterData.android && Define.OS_NAME == "android")
        {
            return false;
        }
        int currentStageLv = this.levelManager.getCurrentLevelStage();
        if (currentStageLv < masterData.stageLvMin || currentStageLv > masterData.stageLvMax)
        {
            return false;
        }
        if (masterData.loopCountMin > 0 &&
            this.levelManager.getLoopCount() < masterData.loopCountMin
        )
        {
            return false;
        }
        // Every prerequisite must match its stored result exactly. An empty list imposes none.
        foreach (SpecialDialogResultData sddrData in masterData.otherSpecialDialogResultList)
        {
            if (this.GetSpecialDialogResult(sddrData.id) != sddrData.result)
            {
                return false;
            }
        }
        if (masterData.reuqireUnityAdsReady && !UnityAds.IsReady())
        {
            return false;
        }


        // With dispPerCount n, the dialog passes on every nth call that gets this far. With n = 3,
        // the first two calls store 1 and 2 and return false. The third stores 3, resets the count
        // to 0 and returns true. The reset happens here, before DispSpecialDialog decides whether
        // it can actually show.
        if (masterData.dispPerCount > 0)
        {
            this.IncrementSpecialDialogCount(masterData.id);
            if (this.GetSpecialDialogCount(masterData.id) < masterData.dispPerCount)
            {
                return false;
            }
            this.ResetSpecialDialogCount(masterData.id);
        }
        return true;
    }

	void DispSpecialDialog(SpecialDialogMaster masterData) {
		if (this.isDialogShowing || this.stageManager.state != StageManager.STATE.NORMAL) {
			return;
		}
		this.dialog = Instantiate (masterData.dispDialogPrefab);
		this.dialog.GetComponent<SpecialDialog> ().SetId (masterData.id);
		this.isDialogShowing = true;
		// Switches the cat objects' layer name while the dialog is open. EndSpecialDialog sets it
		// back to "stage".
		GameObject.FindObjectOfType<DamageManager>().SetCatObjLayerName("special_dialog");
	}

	void DispServerNoticeSpecialDialog(serverNoticeData data) {
		if (this.isDialogShowing || this.stageManager.state != StageManager.STATE.NORMAL) {
			return;
		}
		this.dialog = Instantiate (this.serverNoticeSpecialDialogPrefab);
		this.dialog.GetComponent<ServerNoticeSpecialDialog> ().SetData(data);
		// The prefixed id makes SpecialDialog route clicks to its notice branch, and keeps notice
		// result keys apart from master ids.
		this.dialog.GetComponent<SpecialDialog> ().SetId(this.GetServerNoticeDataId(data)); // 共通IDをセット
		this.isDialogShowing = true;
		GameObject.FindObjectOfType<DamageManager>().SetCatObjLayerName("special_dialog");
    }

    public void EndSpecialDialog()
    {
        this.isDialogShowing = false;
        GameObject.FindObjectOfType<DamageManager>().SetCatObjLayerName("stage");
    }

	/// <summary>
	/// Destroys the dialog object directly, so its Hide never runs. That is why the manager's state
	/// is cleared here instead.
	/// </summary>
	public void ForceEndSpecialDialog() {
		if (this.isDialogShowing) {
			Destroy (this.dialog);
			this.EndSpecialDialog ();
		}
	}

    SpecialDialogResult GetSpecialDialogResult(string id)
    {
        // An unset key reads as 0, which is then cast to the enum.
        int specialDialogResultInt = PlayerPrefs.GetInt(this.GetSpecialDialogResultSaveKey(id), 0);
        return (SpecialDialogResult)specialDialogResultInt; 
    }

    public void SetSpecialDialogResult(string id, SpecialDialogResult specialDialogResult)
    {
        PlayerPrefs.SetInt(this.GetSpecialDialogResultSaveKey(id), (int)specialDialogResult);
        PlayerPrefs.Save();
    }

    string GetSpecialDialogResultSaveKey(string id)
    {
        return this.specialDialogResultSaveKey + "_" + id;
    }

    int GetSpecialDialogCount(string id)
    {
        return PlayerPrefs.GetInt(this.GetSpecialDialogCountSaveKey(id), 0);
    }
    public void IncrementSpecialDialogCount(string id)
    {
        PlayerPrefs.SetInt(this.GetSpecialDialogCountSaveKey(id), this.GetSpecialDialogCount(id) + 1);
        PlayerPrefs.Save();
    }
    public void ResetSpecialDialogCount(string id)
    {
        PlayerPrefs.SetInt(this.GetSpecialDialogCountSaveKey(id), 0);
        PlayerPrefs.Save();
    }
    string GetSpecialDialogCountSaveKey(string id)
    {
        return this.specialDialogCountSaveKey + "_" + id;
    }

    public void CheckServerNotice()
    {
        if (this.levelDesignManager.IsDisableSpDialog())
        {
            return;
        }
        StartCoroutine(this.GetJson((serverNoticeData[] dataList) =>
        {
            // Answering no stores SELECT_NO, so the same notice is offered again on the next check
            // until it is accepted. The break limits display to one notice per check.
            foreach (serverNoticeData data in dataList)
            {
                if (data.id != null)
                {
                    if (this.GetSpecialDialogResult(this.GetServerNoticeDataId(data)) != SpecialDialogResult.SELECT_YES)
                    {
						// お知らせで初めて見つかったものを表示
                        this.DispServerNoticeSpecialDialog(data);
                        break;
                    }
                }
            }
        }));
    }

    IEnumerator GetJson(System.Action<serverNoticeData[]> callback)
    {
        WWW www = new WWW(this.serverNoticeUrl);
        yield return www;
        // Network errors and bodies that don't look like JSON produce an empty array. The callback
        // runs in every case and simply shows nothing when the array is empty.
        if (www.error == null && this.IsJson(www.text))
        {
            serverNoticeData[] dataList = 
                LitJson.JsonMapper.ToObject<serverNoticeData[]>(www.text);
            callback(dataList);
        }
        else
        {
            Debug.Log(www.error);
            serverNoticeData[] emptyDataList = new serverNoticeData[] {};
            callback(emptyDataList);
        }
    }

    string GetServerNoticeDataId(serverNoticeData data)
    {
        return "serverNoticeDataId_" + data.id;
    }

    bool IsJson(string input)
    {
        input = input.Trim();
        // && binds tighter than ||, so this accepts text wrapped in braces or in brackets. It
        // checks only the first and last characters, not full JSON syntax.
        return input.StartsWith("{") && input.EndsWith("}") || input.StartsWith("[") && input.EndsWith("]");
    }

}
