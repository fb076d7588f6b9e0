using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ServerNoticeSpecialDialog : MonoBehaviour {
	public Image image;
	public Text textWithImage;
	public Text textNoImage;
	serverNoticeData data;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	/**
	 * サーバからの情報を受け取って表示する
	 */
	public void SetData(serverNoticeData setData){
		data = setData;
		// With an image URL the image layout is used and the picture is loaded asynchronously;
		// otherwise the text-only layout is shown and the image hidden.
		if (data.image_url != null && data.image_url != string.Empty) {
			textWithImage.text = data.text;
			textNoImage.gameObject.SetActive (false);
			StartCoroutine(SetImage (data.image_url));
		} else {
			textNoImage.text = data.text;
			textWithImage.gameObject.SetActive (false);
			image.gameObject.SetActive (false);
		}
	}

	IEnumerator SetImage(string imageUrl){
		if (imageUrl != null) {
			WWW www = new WWW (imageUrl);

			yield return www;

			if (www.error == null) {

				Texture2D texture = www.texture;
				if (texture != null) {
					image.sprite = Sprite.Create (texture, new Rect (0f, 0f, texture.width, texture.height), Vector2.zero);
				}
			}
		}
	}

	/**
	 * 記事がクリックされたときの処理
	 */
	public void OnButtonClick(){
		// The click goes through the notice server with the article ID and the target link as
		// query parameters; link_url is escaped so its own query stays inside it.
		string openUrl = Define.SERVER_NOTICE_ROOT_URL + "article_click?id=" + data.id + "&link_url=" + System.Uri.EscapeDataString(data.link_url);
		Application.OpenURL(openUrl);
	}
}
