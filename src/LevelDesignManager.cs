/*
 * Holds the current stage's master row and derives the boss HP, clear reward, art and name display
 * from it. Awake parses the loop base strings, finds the managers and loads the StageMasterTable
 * row for the 0-based stage plus one, so every getter relies on Awake having run. On the first
 * loop, HP and reward come straight from the table. Later loops grow them as base × coef^(loop·72
 * + stage−1), capped at a fixed maximum after set loop and stage points. Start instantiates the
 * background and chooses an image or a text panel for the character name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class IrregularStageData
{
    public int stage;
    public string name;

}

public class LevelDesignManager : MonoBehaviour
{

    public GameObject charaPosObj;
    public Image charaNameImage;
    public GameObject charaNameTextPanel;
    public GameObject charaAnimationRootObj;

    /// <summary>
    /// decimal.Parse in Awake reads this string, and a non-numeric value throws a FormatException
    /// there.
    /// </summary>
    public string loopHpBaseString = "1000000000000000000"; //10^18
    public float loopHpCoef = 1.05f;
    public string loopRewardBaseString = "200000000000000000000"; //2 * 10^20
    public float loopRewardCoef = 1.05f;

    private decimal loopHpBase;
    private decimal loopRewardBase;

    private GameObject charaPrefab;
    private GameObject charaHitPrefab;
    private GameObject charaDamagePrefab;

    private LevelManager levelManager;
    private StatusManager statusManager;
    private ItemManager itemManager;

    private StageMasterTable stageMasterTable;
    private StageMaster stageMasterData;

    //HP,獲得金額の上限
    private decimal MAX_HP_NUM = 9999000000000000000000000000M;//9999 * 10^24
    private decimal MAX_REWARD_NUM = 9999000000000000000000000000M;//9999 * 10^24

    /// <summary>
    /// Set in Start for stage indexes 12 and above. It decides which name UI HideCharaNameImage and
    /// ShowCharaNameImage switch.
    /// </summary>
    bool isUseCharaNameTextPanel = false;
    int loopCount = 0;

    void Awake()
    {
        this.loopHpBase = decimal.Parse(loopHpBaseString);
        this.loopRewardBase = decimal.Parse(loopRewardBaseString);
        this.levelManager = FindObjectOfType<LevelManager>();
        this.itemManager = FindObjectOfType<ItemManager>();
        this.statusManager = FindObjectOfType<StatusManager>();

        stageMasterTable = new StageMasterTable();
        stageMasterTable.Load();
        //ステージは0開始で保存されているので、1加算して取得する
        stageMasterData = stageMasterTable.Get(levelManager.getCurrentLevelStage() + 1);
        this.loopCount = levelManager.getLoopCount();
    }

    void Start()
    {
        Instantiate(GetBgPrefab());
        int currentStage = levelManager.getCurrentLevelStage();
        // Stages below index 12 use the name sprite, and all others use the text panel filled from
        // the master row.
        if (currentStage < 12/*off_boss用ステージ*/){
            this.charaNameImage.sprite = this.GetCharaNameSprite();
        }
        else
        {
            this.isUseCharaNameTextPanel = true;
            this.charaNameImage.gameObject.SetActive(false);
            //イベントステージから下はテキストを使用する
            CharaNameTextPanel panel = this.charaNameTextPanel.GetComponent<CharaNameTextPanel>();
            panel.SetData(stageMasterData.disp_stage, stageMasterData.name, stageMasterData.disp_name_head_text);
            this.charaNameTextPanel.SetActive(true);
        }
    }

    public decimal GetMaxHp()
    {
        //今のところ不定魔王はhp = 0で表示している
        if (stageMasterData.attack_relative_hp != 0)
        {
            // A nonzero attack_relative_hp makes HP a multiple of the player's current attack and
            // takes precedence over the loop rules.
            return stageMasterData.attack_relative_hp * this.GetAttackNum();
        }

        //1周目はHP固定
        if (this.loopCount == 0)
        {
            return stageMasterData.hp;
        }

        //ステージは0開始で保存されているので、1加算して取得する
        int levelStage = levelManager.getCurrentLevelStage() + 1;
        // Past loop 6 stage 41, or from loop 7 onward, HP is fixed at MAX_HP_NUM.
        if ((loopCount == 6 && levelStage >= 41) || loopCount >= 7)
        {
            return this.MAX_HP_NUM;
        }

        //2周目から計算 2周目以降はスタート(0スタート)
        int currentStage = (levelStage - 1);//72は72番目の一覧の魔神のとき（0はじまりのため-1しておく
        if (levelStage > 72)
        {
            currentStage = 71;
        }

        // The power is computed in double and converted to decimal. For example, loop 1 at stage
        // 10 gives exponent 72+9 = 81, and 1.05^81 ≈ 52, so HP ≈ 5.2×10^19.
        return this.loopHpBase * (decimal)(Math.Pow(this.loopHpCoef, loopCount * 72 + currentStage));
    }
    /// <summary>
    /// Adds the level's attack stat to the total item attack.
    /// </summary>
    private decimal GetAttackNum(){
        //ちからローカルで取ることでシグナル飛ばなくなって軽量化
        return statusManager.GetLvParam("attack") + itemManager.GetItemAttackNum();
    }

    /// <summary>
    /// True exactly when GetMaxHp takes the attack-relative branch.
    /// </summary>
    public bool IsHpHiddenStage()
    {
        return stageMasterData.attack_relative_hp != 0;
    }

    //討伐報酬（1周目は固定
    public decimal GetClearBonusMoney()
    {
        //ステージは0開始で保存されているので、1加算して取得する
        int levelStage = levelManager.getCurrentLevelStage() + 1;
        //1周目とイベントステージはお金固定

        if (levelStage == 10000 || loopCount == 0)
        {
            // A stored stage of 9999 (10000 here) or the first loop returns the table's money
            // value.
            return stageMasterData.money;
        }

        //HP同様上限で一定
        if ((loopCount == 5 && levelStage >= 5) || loopCount >= 6)
        {
            // From loop 5 stage 5, or from loop 6 onward, the reward is fixed at MAX_REWARD_NUM.
            return MAX_REWARD_NUM;
        }

        // For example, loop 1 at stage 1 gives exponent 72, and 1.05^72 ≈ 33.5, so the reward is
        // about 6.7×10^21.
        return this.loopRewardBase * (decimal)(Math.Pow(this.loopRewardCoef, this.loopCount * 72 + (levelStage - 1)));
    }

    public GameObject GetCharaPrefab()
    {

        // Loaded on first request and cached for later calls; the hit and damage prefabs below
        // follow the same pattern.
        if(this.charaPrefab == null){
            this.charaPrefab = Resources.Load<GameObject>("Prefab/chara_stage/" + stageMasterData.chara_prefab);
        }
        return this.charaPrefab;
    }

    public GameObject GetCharaHitPrefab()
    {
        if(this.charaHitPrefab == null){
            this.charaHitPrefab = (GameObject)Resources.Load("Prefab/effect/" + stageMasterData.hit_animation_prefab);
        }
        return this.charaHitPrefab;
    }

    public GameObject GetCharaDamagePrefab()
    {
        if(this.charaDamagePrefab == null){
            this.charaDamagePrefab = (GameObject)Resources.Load("Prefab/effect/" + stageMasterData.damage_animation_prefab);
        }
        return this.charaDamagePrefab;
    }

    public GameObject GetDeadAnimationPrefab()
    {
        // Unlike the prefabs above, this one is loaded again on every call.
        return (GameObject)Resources.Load("Prefab/effect/" + stageMasterData.dead_animation_prefab);
    }

    public GameObject GetDeadRewardAnimationPrefab()
    {
        // An empty reward_animation_prefab returns null, so callers must handle a missing reward
        // animation.
        if (stageMasterData.reward_animation_prefab == string.Empty)
        {
            return null;
        }
        return (GameObject)Resources.Load("Prefab/effect/" + stageMasterData.reward_animation_prefab);
    }

    public Vector3 GetCharaPos()
    {
        return this.charaPosObj.transform.position;
    }

    public GameObject GetCharaAnimationRootObj()
    {
        return this.charaAnimationRootObj;
    }

    public Sprite GetCharaSprite()
    {
        if (stageMasterData.appear_sprite != string.Empty)
        {
            return Resources.Load<Sprite>("Sprite/appearChara/" + stageMasterData.appear_sprite);
        }

        // Without an appear_sprite, the character prefab is instantiated just to read the first
        // child SpriteRenderer's sprite and then destroyed.
        GameObject chara = Instantiate(GetCharaPrefab());
        Sprite sprite = chara.GetComponentInChildren<SpriteRenderer>().sprite;
        Destroy(chara);
        return sprite;
    }

    //キャラの名前テクスチャを探して返す。テクスチャファイル名が空文字なら空のSprite。
    public Sprite GetCharaNameSprite()
    {
        if (stageMasterData.name_sprite == string.Empty)
        {
            return new Sprite();
        }
        else
        {
            return Resources.Load<Sprite>("Sprite/displayName/" + stageMasterData.name_sprite);
        }
    }

    int GetCurrentLevel()
    {
        if (!levelManager)
        {
            levelManager = FindObjectOfType<LevelManager>();
        }
        return levelManager.getCurrentLevelStage();
    }

    private List<decimal> GetSplitDecimalListFromString(string text)
    {
        List<decimal> decimalList = new List<decimal>();
        // Each line of the text must parse as a decimal; an empty line makes decimal.Parse throw.
        string[] splitedText = text.Split(new string[] { "\n" }, System.StringSplitOptions.None);
        for (int i = 0; i < splitedText.Length; i++)
        {
            decimalList.Add(decimal.Parse(splitedText[i]));
        }
        return decimalList;
    }

    //キャラ名を非表示にする
    public void HideCharaNameImage()
    {
        if (isUseCharaNameTextPanel)
        {
            this.charaNameTextPanel.SetActive(false);
        }
        else
        {
            this.charaNameImage.gameObject.SetActive(false);
        }
    }

    //キャラ名を表示する
    public void ShowCharaNameImage()
    {
        if (isUseCharaNameTextPanel)
        {
            this.charaNameTextPanel.SetActive(true);
        }
        else
        {
            this.charaNameImage.gameObject.SetActive(true);
        }
    }

    public bool IsLastStage()
    {
        return false;
    }

    GameObject GetBgPrefab()
    {
        return Resources.Load<GameObject>("Prefab/bg/" + stageMasterData.bg_prefab);
    }

    public string GetStageBgmName()
    {
        return stageMasterData.bgm;
    }

    public bool IsDisableSpDialog()
    {
        return stageMasterData.is_disable_sp_dialog != 0;
    }

    public string ReplaceStageShareText(string text)
    {
        int currentLoopCount = levelManager.getLoopCount();//0開始
        if (currentLoopCount > 0)
        {
            // From the second loop, [p1] first becomes "N周目の[p1]", where N is the loop count plus
            // one. This leaves a fresh [p1] for the next replacement.
            text = text.Replace("[p1]", (currentLoopCount + 1).ToString() + "周目の[p1]");
        }
        if (stageMasterData.disp_name_head_text != string.Empty)
        {
            // The head text fills [p1] when present; otherwise [p1] becomes "第" + disp_stage +
            // "の魔神".
            text = text.Replace("[p1]", stageMasterData.disp_name_head_text);
        }
        else
        {
            text = text.Replace("[p1]", "第" + stageMasterData.disp_stage + "の魔神");
        }
        return text;
    }

}
