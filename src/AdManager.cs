/*
 * Chooses and drives the game's banner and interstitial ads. Start fetches a banner type and two
 * ids from the server. InitBanner then either sets up the AdGeneration banner on the same
 * GameObject with id1, or instantiates a random nend banner prefab. ShowBanner and HideBanner do
 * nothing until that setup sets initEnd, so calls made while the request is pending are dropped.
 * Interstitials are shown through the shared nend instance and are throttled by a counter and a
 * per-resume flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class AdManager : MonoBehaviour {
    
    public List<GameObject> prefabs = new List<GameObject>();

    private NendUnityPlugin.AD.NendAdBanner nendBanner;
    
    //サーバーよりJSONを取得するアドレス
    string serverUrl = Define.SERVER_NOTICE_ROOT_URL + "article_getAdType" + Define.SERVER_DEFAULT_PARAM;

    //サーバーより読み込みに失敗したときにとりあえず表示するバナー 
    string defaultBannerType = "nend"; 
    string bannerType = "nend";

    /// <summary>
    /// A value of -1 means no interstitial has been shown yet, so the first ShowInterstitial call
    /// always shows one.
    /// </summary>
    int interstitialCounter = -1;
    bool isInterstitialShowed;
    AdGenerationBanner adGenerationBanner;
    bool initEnd = false;
    
    private void Awake()
    {

        adGenerationBanner = GetComponent<AdGenerationBanner>();
    }

    void Start () {

        StartCoroutine(GetJson((_bannerType,id1,id2) =>{
            // A null or empty type from the server falls back to nend.
            if(_bannerType == null || _bannerType == string.Empty)
            {
                bannerType = defaultBannerType;
            }else
            {
                bannerType = _bannerType;
            }
            InitBanner(id1,id2);
        }));
	}

    private void InitBanner(string id1 = null, string id2 = null)
    {
        Debug.Log("InitBanner:"+bannerType);
        // Unity reports a destroyed component as null, so a reply that arrives after this object
        // is gone is ignored.
        if(this == null) return;

        //サーバーから取得したバナータイプがAdGeneration
        switch (bannerType)
        {
            case "AdGeneration":
                adGenerationBanner.Init(id1);
                initEnd = true;
                return;

        }

        // Every type other than AdGeneration, including unknown ones, takes the nend prefab path.
        int length = prefabs.Count;

        if (length == 0)
        {
            Debug.Log("no prefab");
            return;
        }

        int randIndex = Random.Range(0, length);
        Debug.Log("randIndex is " + randIndex);
        // A null list entry leaves initEnd false, so the banner stays disabled.
        if (prefabs[randIndex] != null)
        {
            var banner = GameObject.Instantiate(prefabs[randIndex]);
            nendBanner = NendUnityPlugin.Common.NendUtils.GetBannerComponent(banner.name);
            initEnd = true;
        }
    }

    public void ShowBanner()
    {
        if(!initEnd) return;

        switch (bannerType)
        {
            case "AdGeneration":
                adGenerationBanner.Show();
                return;
        }
        nendBanner.Show();
        nendBanner.Resume();
    }

    public void HideBanner()
    {
        if(!initEnd) return;

        switch (bannerType)
        {
            case "AdGeneration":
                adGenerationBanner.Hide();

                return;
        }
        nendBanner.Hide();
        nendBanner.Pause();
    }

    public void ShowInterstitial()
    {
        //１つでも表示回数が分からなくなったら１度は必ず表示。
        if(interstitialCounter < 0 || interstitialCounter >= 1)
        {
            // Shows on alternate calls. A counter of -1 shows and resets to 0, the next call only
            // raises it to 1, and the third call shows again.
            NendUnityPlugin.AD.NendAdInterstitial.Instance.Show();
            interstitialCounter=0;
        }else
        {
            interstitialCounter++;
        }
    }

    public void ShowInterstitialOnce()
    {
        if(!isInterstitialShowed)
        {
            // Together with OnResumed, this shows at most one interstitial between resumes.
            ShowInterstitial();
            isInterstitialShowed = true;
        }
    }

    public void OnResumed()
    {
        isInterstitialShowed = false;
    }

    //jsonを取得し、ディクショナリーにデータを格納する
    IEnumerator GetJson(System.Action<string,string,string> callback)
    {
        WWW www = new WWW(serverUrl);

        yield return www;

        if (www.error == null && IsJson(www.text))
        {
            JsonData data = JsonMapper.ToObject(www.text);

            callback((string)data["bannerType"],(string)data["id1"],(string)data["id2"]);

        }else
        {
            Debug.Log(www.error);
            callback(defaultBannerType, null,null);
        }
    }

    //受け取った文字列が[]か{}で囲まれているかを調べる
    bool IsJson(string input)
    {
        input = input.Trim();
        return (input.StartsWith("{") && input.EndsWith("}")) || (input.StartsWith("[") && input.EndsWith("]"));
    }
}
