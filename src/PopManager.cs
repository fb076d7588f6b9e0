/*
 * Spawns balls, coins and items over time and keeps a stored count per tag of how many are on the
 * field. Once StageManager is NORMAL, Update runs PopInit once. PopInit rebuilds the counted
 * objects at restorePopPos, adds whatever is owed for elapsed time and, on first boot, adds the
 * initial balls and coins. After that, each frame turns the time since the last saved pop date
 * into a number of spawns, capped so the counted total does not pass MAX_POP_NUM. Each spawn picks
 * a prefab by weight from the normal or fever table. Counts go up in _createNewItem and down
 * through minusAlreadyPopItemNum when objects are collected.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NendUnityPlugin.AD;
using System;


/// <summary>
/// Relative weights: each kind's chance is its weight divided by the sum of the weights in play.
/// </summary>
[System.Serializable]
public class PopWeightData
{
    public int ballPopWeight;
    public int coinPopWeight;
    public int itemPopWeight;
}


public class PopManager : MonoBehaviour
{
    public GameObject defaultPopPoint;
    public GameObject restorePopPoint;

    private Vector3 defaultPopPos;
    private Vector3 restorePopPos;

    private StageManager stageManager;
    private FeverManager feverManager;
    private SpecialDialogManager specialDialogManager;
    private LevelManager levelManager;
    private ItemManager itemManager;

    private bool isInitDone;
    private bool isFeverMode;
    private bool isResumed;
    private bool isAdShowed;

    public PopWeightData normalPopWeightData = new PopWeightData();
    public PopWeightData feverPopWeightData = new PopWeightData();

    public float NORMAL_POP_INTERVAL_SEC = 5f;
    public float FEVER_POP_INTERVAL_SEC = 0.5f;
    /// <summary>
    /// Upper bound on the sum of stored counts across all tags; time-based spawning adds nothing
    /// once it is reached.
    /// </summary>
    public int MAX_POP_NUM = 80;
    public int INIT_BALL_POP_NUM = 60;
    public int INIT_COIN_POP_NUM = 10;

    private string alereadyPopNumSaveKey = "alreadyPopNum";
    private string popDateSaveKey = "popDateSaveKey";
	//起動時に入手する初回特典用のオブジェクトを出すかどうかのフラグ名
	private string firstBootFlagName = "firstBootFlag";

    //アイテムが出てくるかどうか
    private bool isCanPopItem = true;

    //アイテム情報が取得できているかどうか
    private bool isItemComp = true;

    /// <summary>
    /// References are found in Awake so they are set before Start calls itemManager and before
    /// other components' Start methods call into this one.
    /// </summary>
    void Awake()
    {
        stageManager = FindObjectOfType<StageManager>();
        feverManager = FindObjectOfType<FeverManager>();
        specialDialogManager = FindObjectOfType<SpecialDialogManager>();
        levelManager = FindObjectOfType<LevelManager>();
        itemManager = FindObjectOfType<ItemManager>();
    }

    void Start()
    {
        defaultPopPos = defaultPopPoint.transform.position;
        restorePopPos = restorePopPoint.transform.position;

        UpdateIsItemCompState();
    }

    void Update()
    {
        // Nothing spawns, and initialisation waits, until the stage is NORMAL.
        if (stageManager.state != StageManager.STATE.NORMAL)
        {
            return;
        }

        if (!isInitDone)
        {
            PopInit();
        }

        isFeverMode = feverManager.isFeverMode();

        // After SetResumed, the first batch spawns at the scattered restore position; the flag
        // then clears, so later batches use defaultPopPos.
        _createTimeDiffItem(isResumed ? restorePopPos : defaultPopPos);

        if (isResumed)
        {
            isResumed = false;
        }
    }

    //====================================================
    // ポップ初期化処理
    //====================================================
    private void PopInit()
    {
        // The restore recreates objects already counted without raising their counts, because
        // _createItem never increments them; the time-based batch after it adds counted objects.
        _restoreAlreadyPopItem();

        _createTimeDiffItem(restorePopPos);

		//初回起動時に初期ボールとコインを出現させる
		if(PlayerPrefs.GetInt(firstBootFlagName) == 0){
            _createNewItem(GetBallPrefab(), INIT_BALL_POP_NUM, restorePopPos);
            _createNewItem(GetCoinPrefab(), INIT_COIN_POP_NUM, restorePopPos);
			PlayerPrefs.SetInt(firstBootFlagName,1);
		}

        isInitDone = true;
    }

    //====================================================
    // 時間経過分のアイテムポップ処理
    //====================================================
    private void _createTimeDiffItem(Vector3 pos)
    {
        // Reads the seconds since the last saved pop; the interval is 0.5 s in fever and 5 s
        // otherwise, by default.
        double diffSec = TimeManager.getPassedSecFromLastSaveDate(popDateSaveKey);
        float popIntervalSec = !isFeverMode ? NORMAL_POP_INTERVAL_SEC : FEVER_POP_INTERVAL_SEC;

        // 今の時間 - 最後のポップ時間
        if (diffSec >= popIntervalSec)
        {
            int num = (int) (diffSec / popIntervalSec);
            int alreadyPopNum = _getAlreadyPopItemNumSum();
            
            // Example: 23 s elapsed at a 5 s interval gives num 4; with 78 already counted and a
            // cap of 80 it drops to 2. If the cap is already met, num is zero or below and nothing
            // spawns, but the pop date is still updated, so that time is used up.
            num = Mathf.Min(num, MAX_POP_NUM - alreadyPopNum);

            _createRandomNewItem(num, pos);
            TimeManager.updateLastSaveDate(popDateSaveKey);
        }
    }

    //指定した数のポップアイテムを作成する
    private void _createRandomNewItem(int num, Vector3 pos)
    {
        if (num < 1)
        {
            return;
        }

        for(int i=0; i<num; i++)
        {
            GameObject itemPrefab = _getRandomPopItem();
            int itemId = 0;
            // An "item" roll needs an id from ItemManager. An id of 0 means none is available, so
            // the roll is redone without the item weight, which gives a ball or a coin.
            if (itemPrefab.tag == "item")
            {
                itemId = itemManager.GetPopItemId();
                if (itemId == 0)
                {
                    itemPrefab = _getRandomPopItem(true);
                }
            }

            _createNewItem(itemPrefab, 1, pos, itemId);
        }
    }

    //新規追加するため、設置した数もインクリメントする
    private void _createNewItem(GameObject itemPrefab, int num, Vector3 pos, int itemId = 0)
    {
        for (int i=0; i<num; i++)
        {
            _createItem(itemPrefab, 1, pos, itemId);

            // Items are counted under "item_<id>" so each id can be rebuilt with its data later;
            // balls and coins are counted under their prefab tag.
            if (itemId != 0 && itemPrefab.tag == "item")
            {
                _addAlreadyPopItemNum(GetItemTagFromItemId(itemId));
            }
            else
            {
                _addAlreadyPopItemNum(itemPrefab.tag);
            }
        }
    }

    private void _createItem(GameObject itemPrefab, int num, Vector3 pos, int itemId = 0)
    {
        if (num < 1)
        {
            return;
        }

        // The restore position is recognised by comparing positions. Only spawns there get a
        // random offset of up to ±2.5 on x and ±2 on y, so a batch does not pile onto one point.
        bool isRestore = pos == restorePopPos;

        for (int i = 0; i < num; i++)
        {
            Vector3 setPos = pos;
            if (isRestore)
            {
                setPos.x += UnityEngine.Random.Range(-2.5f, 2.5f);
                setPos.y += UnityEngine.Random.Range(-2f, 2f);
            }
            GameObject popClone = Instantiate(itemPrefab, setPos, transform.rotation) as GameObject;
            // Item clones are given their id and image name; other prefabs keep their defaults.
            if (itemId != 0 && itemPrefab.tag == "item")
            {
                popClone.GetComponent<Item>().SetItemData(itemId, itemManager.GetItemImageName(itemId));
            }
        }
    }

    private GameObject _getRandomPopItem(bool ignoreItemFlag = false)
    {
        PopWeightData data = !isFeverMode ? normalPopWeightData : feverPopWeightData;
        int totalWeight = 0;

        totalWeight += data.ballPopWeight;
        totalWeight += data.coinPopWeight;

        // The item weight joins the total only when items are allowed and not ignored, so
        // otherwise rand stays inside the ball and coin range.
        if (isCanPopItem && !ignoreItemFlag)
        {
            totalWeight += data.itemPopWeight;
        }

        // Example: weights ball 6, coin 3, item 1 give a total of 10; rand 0–5 picks a ball, 6–8 a
        // coin and 9 an item.
        int rand = UnityEngine.Random.Range(0, totalWeight);

        if (data.ballPopWeight > rand)
        {
            return GetBallPrefab();
        }
        else if (data.coinPopWeight + data.ballPopWeight > rand)
        {
            return GetCoinPrefab();
        }
        else
        {
            return GetItemPrefab();
        }
    }

    //====================================================
    // ゲーム開始時に出現済みのポップ個数を復元する
    //====================================================
    private void _restoreAlreadyPopItem()
    {
        int num = 0;
        // Rebuilds the field at startup from the saved counts without changing them; item tags are
        // parsed back to ids so each clone gets its item data.
        foreach (string tag in GetAllPopItemTag())
        {
            int restoreNum = _getAlreadyPopItemNumFromTag(tag);
            if (restoreNum > 0)
            {
                num += restoreNum;

                // アイテムは特殊処理が必要
                if (tag.StartsWith("item_"))
                {
                    int itemId = GetItemIdFromTag(tag);
                    _createItem(GetItemPrefab(), restoreNum, restorePopPos, itemId);
                }
                else
                {
                    _createItem(GetItemPrefabFromTag(tag), restoreNum, restorePopPos);
                }
            }
        }
    }

    //=====================================================
    // 出現済み数関連
    //=====================================================
    private int _getAlreadyPopItemNumSum()
    {
        int ret = 0;

        foreach (string tag in GetAllPopItemTag())
        {
            ret += _getAlreadyPopItemNumFromTag(tag);
        }

        return ret;
    }

    public int GetPopItemNum()
    {
        return _getAlreadyPopItemNumSum();
    }


    private int _getAlreadyPopItemNumFromTag(string tag)
    {
        int num = PlayerPrefs.GetInt(alereadyPopNumSaveKey + "_" + tag, 0);
        // A negative stored value reads as 0.
        return Mathf.Max(num, 0);
    }

    private void _addAlreadyPopItemNum(string tag)
    {
        PlayerPrefs.SetInt(alereadyPopNumSaveKey + "_" + tag, _getAlreadyPopItemNumFromTag(tag) + 1);
    }

    public void minusAlreadyPopItemNum(string tag)
    {
        // Clamped at 0 so extra decrements never push a count below zero.
        int num = Mathf.Max(_getAlreadyPopItemNumFromTag(tag) - 1, 0);
        PlayerPrefs.SetInt(alereadyPopNumSaveKey + "_" + tag, num);

        // ポップ数最低値チェック

        if (_getAlreadyPopItemNumSum() <= 5)
        {
            specialDialogManager.CheckPopMinTiming();
        }
    }

    public void minusAlreadyPopItemNumFromItemId(int itemId)
    {
        minusAlreadyPopItemNum(GetItemTagFromItemId(itemId));
    }


    IEnumerator DelayShowAd()
    {
        yield return new WaitForSeconds(3.5f);

        // 広告を表示
        if (stageManager.state == StageManager.STATE.NORMAL)
        {
            NendAdInterstitial.Instance.Show();
        }
    }

    //=====================================================
    // 復帰時の処理
    //=====================================================

    public void SetResumed()
    {
        isResumed = true;
        isAdShowed = false;
    }


    //=====================================================
    // ポップアイテムのプレハブのゲッター
    //=====================================================

    private GameObject GetBallPrefab()
    {
        // Chooses by the cached isItemComp flag, which UpdateIsItemCompState refreshes: true loads
        // ball_special and false loads ball_normal.
        if (!isItemComp)
        {
            return (GameObject)Resources.Load("Prefab/pop_obj/ball_normal");
        }
        else
        {
            return (GameObject)Resources.Load("Prefab/pop_obj/ball_special");
        }
    }

    private GameObject GetCoinPrefab()
    {
        return (GameObject)Resources.Load("Prefab/pop_obj/coin");
    }

    private GameObject GetItemPrefab()
    {
        return (GameObject)Resources.Load("Prefab/pop_obj/item");
    }


    private List<string> GetAllPopItemTag()
    {
        List<string> list = new List<string>();
        list.Add("ball_normal");
        list.Add("coin");

        // Item tags cover ids 1 through GetMaxItemId, after the fixed "ball_normal" and "coin"
        // entries.
        for (int i=1; i<=itemManager.GetMaxItemId(); i++)
        {
            list.Add("item_" + i);
        }

        return list;
    }

    private GameObject GetItemPrefabFromTag(string tag)
    {
        if (tag == "ball_normal")
        {
            return GetBallPrefab();
        }
        else if (tag == "coin")
        {
            return GetCoinPrefab();
        }
        else if (tag.StartsWith("item"))
        {
            GetItemPrefab();
        }

        return GetBallPrefab();
    }

    public int GetAlreadyPopItemNumFromItemId(int itemId)
    {
        return _getAlreadyPopItemNumFromTag(GetItemTagFromItemId(itemId));
    }

    private string GetItemTagFromItemId(int itemId)
    {
        return "item_" + itemId;
    }

    private int GetItemIdFromTag(string tag)
    {
        if (!tag.StartsWith("item_"))
        {
            return 0;
        }

        // Example: "item_12" becomes 12; a tag without the prefix gives 0.
        return int.Parse(tag.Replace("item_", string.Empty));
    }

    public void SetIsCanPopItemState(bool flag)
    {
        isCanPopItem = flag;
    }

    public int GetAlreadyPopCoinNum()
    {
        return _getAlreadyPopItemNumFromTag("coin");
    }

    public int GetAlreadyPopBallNum()
    {
        return _getAlreadyPopItemNumFromTag("ball_normal");
    }

    //次アイテム情報の状態を読み込む
    public void UpdateIsItemCompState()
    {
        isItemComp = itemManager.IsItemComp();
    }
}
