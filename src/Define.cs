/*
 * Holds static app-wide values: a debug switch, version and app identity, review dialog texts,
 * notification messages, notice-server parameters, share templates for each network, ending flag
 * keys, store and review addresses, and ad identifiers. Many strings are built from fields
 * declared above them. Static initializers run in textual order, so moving a field below a field
 * that uses it would make that part null when the class loads.
 */
using UnityEngine;

/// <summary>
/// The class exposes only static fields; no instance members are used.
/// </summary>
public class Define : MonoBehaviour {
    //デバック表示するかどうか
    public static bool DEBUG_MODE = false;

	//バンドルバージョン
	public static string BUNDLE_VERSION = "2.9";
	//アプリID.
	public static string APP_ID = "magaohouchi";
	//OS名
	public static string OS_NAME = "android";
	//タイトルテキスト
	public static string APP_TITLE = "君の目的はボクを殺すこと。";

	//GameCenterのリーダーボードID
	public static string LEADERBOARD_ID = "co.jp.dorrodex.kimiboku.lb";


	//レビュー促進ダイアログタイトル
    public static string REVIEW_DIALOG_TITLE = "遊んでくれてありがとうございます！";
    /// <summary>
    /// The body contains a newline, so the dialog shows it on two lines.
    /// </summary>
    public static string REVIEW_DIALOG_BODY = "もしこのゲームを気に入ったら、レビューを書いて応援していただけませんか？\n1分で終わります！";

	//レビュー促進ダイアログボタンタイトル1
	public static string DIALOG_SELECT_TEXT_1 ="OK";
	//レビュー促進ダイアログボタンタイトル2
	public static string DIALOG_SELECT_TEXT_2 ="あとで";
	//レビュー促進ダイアログボタンタイトル3
	public static string DIALOG_SELECT_TEXT_3 ="閉じる";

	//フィーバー発生時の通知メッセージ
	public static string FEVER_NOTICE_MESSAGE = "フィーバーゲージがたまったみたいだよ？";
	//放置時の通知メッセージ
	public static string[] RETURN_NOTICE_MESSAGES = {"タマちゃんがたまったみたいだよ。綺麗に掃除してくれないかな？",
		"コインがたまってるよ。いらないならもらってもいいかい？",
		"タマちゃんが君に会いたがってるよ。…僕は別にどっちでもいいけどね。",
		"タマちゃん、そこはダメだよ…",
		"にゃん♪","オッス！","うふふ","なにしてたの？","君には期待していたのですが残念です。","もうどうにでもなーれ♪",
		"もしかして寝ていたのかな？","時は満ちた","おこだよ","おこなの？"
	};

	/// <summary>
	/// SERVER_DEFAULT_PARAM below appends the app id, OS name and bundle version as a query string,
	/// giving ?appid=magaohouchi&amp;osname=android&amp;version=2.9 with the current values.
	/// </summary>
	public static string SERVER_NOTICE_ROOT_URL = "http://notice.example/";
	//お知らせサーバーのデフォルトパラメータ例
	public static string SERVER_DEFAULT_PARAM = "?appid=" + APP_ID + "&osname=" + OS_NAME + "&version=" +BUNDLE_VERSION;


    /// <summary>
    /// STORE_URL below takes AN_STORE_URL, which equals SHARE_URL, and not this field.
    /// </summary>
    public static string IOS_STORE_URL = "https://goo.gl/qvkTx9";


	//共有画面の文言
	public static string SHARE_TITLE_TEXT = "【" + APP_TITLE + "】";

	//DOWNLOAD_URL
	public static string SHARE_URL = "http://goo.gl/Eh1K5B";
	//URL
	public static string AN_STORE_URL = SHARE_URL;
	//DOWNLOAD_URLのテキスト
	public static string SHARE_URL_TEXT = "\nダウンロード⇒"+SHARE_URL;


	//共有用Videoの再生URL
	public static string SHARE_VIDEO_URL = "https://vine.co/v/epQzq52EYiT";

	//共有HashTagのテキスト
	public static string SHARE_HASH_TAG_TEXT = "\n#"+APP_TITLE;


	//共有ダイアログのアクション拡張テキスト
	//Line1
	public static string SHARE_DIALOG_LINE_TEXT1 = "絶対ダウンロードしないで！"+SHARE_HASH_TAG_TEXT+SHARE_URL_TEXT;
	//Twitter1
	public static string SHARE_DIALOG_TWITTER_TEXT1 = "絶対ダウンロードしないで！"+SHARE_HASH_TAG_TEXT+SHARE_URL_TEXT+"\n"+SHARE_VIDEO_URL;
	//Line2
	public static string SHARE_DIALOG_LINE_TEXT2 = "お願いだから絶対ダウンロードしないで！"+SHARE_HASH_TAG_TEXT+SHARE_URL_TEXT;
	//Twitter2
	public static string SHARE_DIALOG_TWITTER_TEXT2 = "お願いだから絶対ダウンロードしないで！"+SHARE_HASH_TAG_TEXT+SHARE_URL_TEXT+"\n"+SHARE_VIDEO_URL;
	//Line3
	public static string SHARE_DIALOG_LINE_TEXT3 = "魔神の好物は『たまごかけごはん』らしいよ"+SHARE_HASH_TAG_TEXT+SHARE_URL_TEXT;
	//Twitter3
	public static string SHARE_DIALOG_TWITTER_TEXT3 = "魔神の好物は『たまごかけごはん』らしいよ"+SHARE_HASH_TAG_TEXT+SHARE_URL_TEXT;


	//共有ステージクリア時のアクション拡張テキスト
	//Line
	public static string SHARE_STAGECLEAR_LINE_TEXT = "[p1]を殺害完了"+SHARE_HASH_TAG_TEXT+SHARE_URL_TEXT;
	//Twitter
	public static string SHARE_STAGECLEAR_TWITTER_TEXT = "[p1]を殺害完了"+SHARE_HASH_TAG_TEXT+SHARE_URL_TEXT;

	//共有ステージ開始時のアクション拡張テキスト
	//Line
	public static string SHARE_STAGE_LINE_TEXT = "[p1]を殺害中"+SHARE_HASH_TAG_TEXT+SHARE_URL_TEXT;
	//Twitter
	public static string SHARE_STAGE_TWITTER_TEXT = "[p1]を殺害中"+SHARE_HASH_TAG_TEXT+SHARE_URL_TEXT;

	//アイテム取得時のアクション拡張テキスト
	//Line
	public static string SHARE_ITEM_LINE_TEXT = "『[p1]』をゲット！\n[p2]"+SHARE_HASH_TAG_TEXT+SHARE_URL_TEXT;
	//Twitter
	public static string SHARE_ITEM_TWITTER_TEXT = "『[p1]』をゲット！\n[p2]"+SHARE_HASH_TAG_TEXT+SHARE_URL_TEXT;


	//アイテムコンプリート時のアクション拡張テキスト
	//Line
	public static string SHARE_ITEM_COMP_LINE_TEXT = "アーティファクト攻撃力[p1]\nアーティファクト収集率[p2]%"+SHARE_HASH_TAG_TEXT+SHARE_URL_TEXT;
	//Twitter
	public static string SHARE_ITEM_COMP_TWITTER_TEXT = "アーティファクト攻撃力[p1]\nアーティファクト収集率[p2]%"+SHARE_HASH_TAG_TEXT+SHARE_URL_TEXT;

	//ヒント表示時のアクション拡張テキスト
	//Line
	public static string SHARE_HINT_LINE_TEXT = "この謎、解けますか…？"+SHARE_HASH_TAG_TEXT+SHARE_URL_TEXT;
	//Twitter
	public static string SHARE_HINT_TWITTER_TEXT = "この謎、解けますか…？"+SHARE_HASH_TAG_TEXT+SHARE_URL_TEXT;

	//ガチャ取得時のアクション拡張テキスト
	//Line
	public static string SHARE_GACHA_LINE_TEXT   = "ガチャで[p1]をゲット！\n攻撃力+[p2]！"+SHARE_HASH_TAG_TEXT+SHARE_URL_TEXT;
	//Twitter
	public static string SHARE_GACHA_TWITTER_TEXT= "ガチャで[p1]をゲット！\n攻撃力+[p2]！"+SHARE_HASH_TAG_TEXT+SHARE_URL_TEXT;

	//エンディングを開放したことを記録する
	public static string ENDING_FLAG_1="isEnd"; 
	//真エンディングを開放したことを記録する
	public static string ENDING_FLAG_2="isEnd2";

	/// <summary>
	/// Together with ENDING_FLAG_1 and ENDING_FLAG_2, this is a PlayerPrefs key. The shown ending
	/// scenes each write 0 to their own key: the password check writes flag 1, the second ending
	/// writes flag 2 and the third writes flag 3. The share templates above keep [p1] and [p2] as
	/// literal text in these fields.
	/// </summary>
	public static string ENDING_FLAG_3="isEnd3";

	//ストアURLのセット
	public static string STORE_URL = AN_STORE_URL;

	//レビューページのURL
	public static string REVIEW_URL = "https://play.google.com/store/apps/details?id=jp.co.dorrodex.kimiboku";

	//	ネンドAPI一式
	public static string NEND_INT_API_KEY_1 = "YOUR_NEND_API_KEY_1";
	/// <summary>
	/// Key and spot id fields go together in pairs numbered 1 and 2; each key matches the spot id
	/// with the same number.
	/// </summary>
	public static string NEND_INT_SPOT_ID_1 = "YOUR_NEND_SPOT_ID_1";
	public static string NEND_INT_API_KEY_2 = "YOUR_NEND_API_KEY_2";
	public static string NEND_INT_SPOT_ID_2 = "YOUR_NEND_SPOT_ID_2";

	//UnityAds
	public static string UNITYADS_ID_1 = "YOUR_UNITYADS_ID_1";
	/// <summary>
	/// Two separate ids are kept with suffixes matching the nend pairs above.
	/// </summary>
	public static string UNITYADS_ID_2 = "YOUR_UNITYADS_ID_2";

	//Ad-Gene
	public static string ADGENE_ID = "YOUR_ADGENE_ID";

}
