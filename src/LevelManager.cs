/*
 * Keeps two separate progress counters, "stage" and "story", plus a loop counter, all stored in
 * PlayerPrefs. Each counter's key is a base name plus the type, so the public per-type wrappers
 * all go through the same private get and set helpers. ExecLoop raises the loop count and zeroes
 * both counters. The true-boss pair copies both counters into separate saved keys and overwrites
 * them, then later copies them back.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

    private string currentLevelSaveKey = "currentLevel";
    private string typeStage = "stage";
    private string typeStory = "story";
    private string loopCountSaveKey = "loopCount";
    private string savedCurrentLevelSaveKey = "savedCurrentLevel";

    public int getCurrentLevelStage()
    {
        return getCurrentLevel(typeStage);
    }

    public int getCurrentLevelStory()
    {
        return getCurrentLevel(typeStory);
    }

    public void incrementCurrentLevelStage()
    {
        incrementCurrentLevel(typeStage);
    }

    public void incrementCurrentLevelStory()
    {
        incrementCurrentLevel(typeStory);
    }

    public int getLoopCount()
    {
        return PlayerPrefs.GetInt(loopCountSaveKey, 0);
    }

    public void incrementLoopCount()
    {
        PlayerPrefs.SetInt(loopCountSaveKey, getLoopCount() + 1);
        PlayerPrefs.Save();
    }

    public void ExecLoop()
    {
        // The loop count rises before the reset, so after the first loop getLoopCount returns 1
        // and both levels read 0.
        incrementLoopCount();

        // レベルをリセットする
        resetCurrentLevel(typeStage);
        resetCurrentLevel(typeStory);
        // Clears "stageInitFlag" along with the level change; both true-boss methods clear the
        // same key.
        PlayerPrefs.SetInt("stageInitFlag", 0);
        PlayerPrefs.Save();
    }

    /**
     * 真ボスイベント用: 現在のレベルを保存して、真ボスイベントのためのレベルに変える
     */
    public void SetLevelToTrueBossEventState()
    {
        // The real levels are copied out before being set to 9999, so this must be followed by
        // RestoreLevelFromTrueBossEventState before it is called again.
        PlayerPrefs.SetInt(GetSavedLevelKeyName(typeStory), getCurrentLevel(typeStory));
        PlayerPrefs.SetInt(GetSavedLevelKeyName(typeStage), getCurrentLevel(typeStage));
        setCurrentLevel(typeStory, 9999);
        setCurrentLevel(typeStage, 9999);
        PlayerPrefs.SetInt("stageInitFlag", 0);
        PlayerPrefs.Save();
    }

    public void RestoreLevelFromTrueBossEventState()
    {
        // If nothing was saved, the default 0 is written back, which resets the level.
        setCurrentLevel(typeStory, PlayerPrefs.GetInt(GetSavedLevelKeyName(typeStory), 0));
        setCurrentLevel(typeStage, PlayerPrefs.GetInt(GetSavedLevelKeyName(typeStage), 0));
        PlayerPrefs.SetInt("stageInitFlag", 0);
        PlayerPrefs.Save();
    }

    private int getCurrentLevel(string type)
    {
        return PlayerPrefs.GetInt(GetKeyName(type), 0);
    }

    private void incrementCurrentLevel(string type)
    {
        PlayerPrefs.SetInt(GetKeyName(type), getCurrentLevel(type) + 1);
        PlayerPrefs.Save();
    }

    private void resetCurrentLevel(string type)
    {
        PlayerPrefs.SetInt(GetKeyName(type), 0);
        PlayerPrefs.Save();
    }

    private void setCurrentLevel(string type, int num)
    {
        PlayerPrefs.SetInt(GetKeyName(type), num);
        PlayerPrefs.Save();
    }

    private string GetKeyName(string type)
    {
        // Example: type "stage" gives the key "currentLevel_stage".
        return currentLevelSaveKey + "_" + type;
    }

    private string GetSavedLevelKeyName(string type)
    {
        return savedCurrentLevelSaveKey + "_" + type;
    }

    /**
     * デバッグ用メソッド
     */

    //デバッグ用: レベルを指定した値に変更する
    public void SetDebugLv(int lv)
    {
        PlayerPrefs.SetInt(GetKeyName(typeStage), lv);
        PlayerPrefs.SetInt(GetKeyName(typeStory), lv);
    }

    //デバッグ用: ループ回数を指定した値に変更する
    public void SetDebugLoopCount(int count)
    {
        PlayerPrefs.SetInt(loopCountSaveKey, count);
    }
}
