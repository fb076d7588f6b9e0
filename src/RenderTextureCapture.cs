/*
 * Captures one frame on the camera it is attached to. After that camera renders, Take copies the
 * screen into a new Texture2D stored in Texture and ResultHandler runs. The component then removes
 * itself, so the capture happens only once.
 */
using System;
using UnityEngine;

public class RenderTextureCapture : MonoBehaviour {
	private const float wakeUpTime = 0.2f;
	
	public string Filename;
	public Texture Texture;
	public System.Action ResultHandler;
	
	float awake_time = 0.0f;
	bool saved_screen_capture = false;
	
	/// <summary>
	/// スクリプトのインスタンスが初期化されたとき呼び出されます。
	/// </summary>
	private void Awake() {
		this.awake_time = Time.time;
		this.saved_screen_capture = false;
	}
	
	/// <summary>
	/// カメラがシーンのレンダリングを終了した後に呼び出されます。
	/// </summary>
	private void OnPostRender() {	
		this.Take();
		
		if(this.ResultHandler != null) {
			this.ResultHandler();
		}
		
		Destroy(this);
	}
	
	protected void Take() {
		var texture = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
		
		texture.ReadPixels(new Rect(0.0f, 0.0f, Screen.width, Screen.height), 0, 0);
		
		texture.Apply();
		
		Texture = texture;
	}
}
