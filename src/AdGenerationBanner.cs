/*
 * Sets up the AdGeneration banner SDK as a free-size banner centred at the bottom of the screen,
 * scaled from a 320x50 base, and then shows it. Show and Hide pair displaying the ad with resuming
 * or pausing it.
 */
using UnityEngine;

public class AdGenerationBanner : MonoBehaviour {

    private float DEFAULT_WIDTH = 320.0f;
    private float DEFAULT_HEIGHT = 50.0f;

    public void Init(string id = null)
    {
        // A null or empty id falls back to Define.ADGENE_ID.
        if(id == null || id == string.Empty)
        {
            id = Define.ADGENE_ID;
        }

        ADGUnitySDKBanner.AndroidLocationID = id;
        Debug.Log("AdGenerationBannerId:"+id);

        //フリー枠指定
        ADGUnitySDKBanner.AdType="FREE";

        //サイズ指定
        ADGUnitySDKBanner.Width=(int)(DEFAULT_WIDTH*GetScale());
        ADGUnitySDKBanner.Height=(int)(DEFAULT_HEIGHT*GetScale());
        ADGUnitySDKBanner.Scale = GetScale();
     
        //広告表示位置指定
        ADGUnitySDKBanner.IsIOSEasyPosition=true;
        ADGUnitySDKBanner.Horizontal="CENTER";
        ADGUnitySDKBanner.Vertical="BOTTOM";

        //広告の初期化
        ADGUnitySDKBanner.initADG();

        Show();
    }
    
    private float GetScale()
    {
        if(Screen.width == 640 && Screen.height == 960) return 1.0f;

        // Screens wider than 640:1136 scale by height, and others scale by width. For example,
        // 1080x1920 has a ratio of 0.5625, which is narrower, so it gives 1080/640 = 1.6875 and a
        // 540x84 banner.
        if((float)Screen.width/(float)Screen.height > 640.0f / 1136.0f)
        {
            return Screen.height / 1136.0f;
        }else
        {
            return Screen.width / 640.0f;
        }
    }

    public void Show()
    {
        ADGUnitySDKBanner.showADG();
        ADGUnitySDKBanner.resumeADG();
    }

    public void Hide()
    {
        ADGUnitySDKBanner.hideADG();
        ADGUnitySDKBanner.pauseADG();
    }
}
