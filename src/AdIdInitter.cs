/*
 * Fetches ad ids from the server once at startup and initialises the nend interstitial and Unity
 * Ads with them. Start runs the GetJson coroutine, which hands the three strings to AdInit, or
 * three nulls when the reply fails or is not JSON. AdInit puts built-in ids in place of anything
 * missing before loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/**
 * 広告のIDを初期化するスクリプト
 * 初期化中に広告を読み込めないため、ゲームトップシーンで実行する
 * サーバーのjsonによって取得した文字列を変数に格納し、
 * nendやunityadsのClassに渡して値を設定する
 */
public class AdIdInitter : MonoBehaviour {
    
    //サーバーよりJSONを取得するアドレス
    string serverUrl = Define.SERVER_NOTICE_ROOT_URL + "article_getAdIds" + Define.SERVER_DEFAULT_PARAM;

    private void Awake()
    {
        // The object is kept across scene loads, so it is not torn down while the request is still
        // running.
        DontDestroyOnLoad(gameObject);
    }

    void Start () {

        StartCoroutine(GetJson((nendApiKey,nendSpotId,unityAdsId) =>{
            AdInit(nendApiKey,nendSpotId,unityAdsId);                
        }));
	}

    private void AdInit(string nendApiKey = null, string nendSpotId = null, string unityAdsId = null)
    {
        // If either nend value is missing, both are replaced. One draw of r picks the key and the
        // spot id from the same pair, so they stay matched.
        if(nendApiKey == null || nendApiKey == string.Empty || nendSpotId == null || nendSpotId == string.Empty)
        {
            int r = Random.Range(0,2);
            nendApiKey = (r==0)?Define.NEND_INT_API_KEY_1:Define.NEND_INT_API_KEY_2;
            nendSpotId = (r==0)?Define.NEND_INT_SPOT_ID_1:Define.NEND_INT_SPOT_ID_2;
        }

        NendUnityPlugin.AD.NendAdInterstitial.Instance.Load(
            nendApiKey,nendSpotId
            );

        if(unityAdsId == null || unityAdsId == string.Empty)
        {
            int r = Random.Range(0,2);
            unityAdsId = (Random.Range(0,2)==0)?Define.UNITYADS_ID_1:Define.UNITYADS_ID_2;
        }
        UnityAds.Init(unityAdsId);
    }
    
    //jsonを取得し、ディクショナリーにデータを格納する
    IEnumerator GetJson(System.Action<string,string,string> callback)
    {
        WWW www = new WWW(serverUrl);

        yield return www;

        // A reply that is not wrapped in braces or brackets counts as a failure and gives all-null
        // ids.
        if (www.error == null && IsJson(www.text))
        {
            JsonData data = JsonMapper.ToObject(www.text);

            callback((string)data["nendApiKey"],(string)data["nendSpotId"],(string)data["unityAdsId"]);

        }else
        {
            Debug.Log(www.error);
            callback(null,null,null);
        }
    }

    //受け取った文字列が[]か{}で囲まれているかを調べる
    bool IsJson(string input)
    {
        input = input.Trim();
        return (input.StartsWith("{") && input.EndsWith("}")) || (input.StartsWith("[") && input.EndsWith("]"));
    }
}
