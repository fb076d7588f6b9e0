/*
 * Gates the true boss entrance on item completion. UpdateCompPer switches the button's sprite,
 * text and interactivity at 80 percent. A click rechecks ItemManager and asks for confirmation. It
 * then resets stage, level and banner state, closes any open overlays, and waits for the warp
 * effect before loading scene_manager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TrueBossButton : MonoBehaviour
{
    public Image image;
    public Text text;
    public Button button;

    public Sprite closeImage;
    public Sprite openImage;

    private float OPEN_COMP_PER = 80.0f;

    public void UpdateCompPer(float per)
    {
        if (per >= OPEN_COMP_PER)
        {
            button.transition = Selectable.Transition.ColorTint;
            button.interactable = true;
            image.sprite = openImage;
            text.text = "扉は開かれた…";
        }
        else
        {
            // Turning off the transition keeps the disabled button from being tinted, so the
            // closed sprite shows as it is.
            button.transition = Selectable.Transition.None;
            button.interactable = false;
            image.sprite = closeImage;
            // Shows the remaining gap to one decimal place. For example, per 75.5 gives あと4.5%で.
            text.text = "あと"+(OPEN_COMP_PER-per).ToString("F1")+"%で\n扉は開かれる…";
        }
    }

    public void OnButtonClick()
    {
        //アイテムコンプが80%になったらダイアログが表示される
        if (FindObjectOfType<ItemManager>().GetItemCompPercent() >= OPEN_COMP_PER)
        {
            Dialog.ShowSelectDialog("本当に扉に入りますか？", "はい", "いいえ", (result) =>
            {
                if (result)
                {
                    //チュートリアル用にステートをもどす
                    FindObjectOfType<StageManager>().state = StageManager.STATE.LOOP_EFFECT_WAITING;

                    //スタート画面に戻すまで一時的に見せないようにさせる
                    FindObjectOfType<StageManager>().SetTapCanvasState(true);

                    //ぬるぽ対策。レベルステート情報を今の状態に合わせる。
                    FindObjectOfType<LevelManager>().SetLevelToTrueBossEventState();

                    FindObjectOfType<AdManager>().HideBanner();

                    // The scene loads only after the warp effect's animation reports its end.
                    StartCoroutine(PlayTrueBossEffect(() =>
                    {
                        Application.LoadLevel("scene_manager");  //チュートリアルを行うためだけにScene切り替えを行う
                    }));
                }
            });
        }
    }

    IEnumerator PlayTrueBossEffect(System.Action callback)
    {
        // Fever, the special dialog, the shop, the config panel and any open interstitial are
        // closed before the effect, so none of them overlaps it.
        FindObjectOfType<FeverManager>().ForceFeverEnd();                  //フィーバー中に選択したら強制終了

        FindObjectOfType<SpecialDialogManager>().ForceEndSpecialDialog();       //特別ダイアログ表示中に選択したら強制終了

        FindObjectOfType<ShopManager>().forceHideShop();                  //ショップオープン中に選択したら強制終了                    

        FindObjectOfType<ConfigPanelManager>().forceHide();               //設定画面を開いていたら強制終了

        NendUnityPlugin.AD.NendAdInterstitial.Instance.Dismiss();         //ダイアログで広告が開かれた時用に強制で閉じる

        AudioManager.Instance.StopBgm();


        //エフェクトを再生するように見せる

        GameObject effectObj = Instantiate<GameObject>(Resources.Load<GameObject>("Prefab/chara_story/storyCharaWarp")); 
        Animation anim = effectObj.GetComponentInChildren<Animation>();

        // Polls once per frame until the Animation component in the effect prefab reports that its
        // clip has played through.
        while (!anim.IsAnimationEnd())
        {
            yield return null;
        }
        callback();
    }
}
