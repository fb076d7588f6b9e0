/*
 * Takes screenshots to fixed files under persistentDataPath, through a lazily created singleton
 * kept across scenes. Both paths delete the previous file and wait until it is gone, so any file
 * found afterwards is the new capture. They then poll each frame and pass the path to the
 * callback, or null after a timeout: 3 seconds for the full screen, 0.5 for a rect. Because the
 * names are fixed, each call overwrites the last file of its kind.
 */
using System.Collections;
using System.IO;
using System;
using UnityEngine;

public class ScreenShot : MonoBehaviour {
	
	private static ScreenShot _instance;
	
	private string fileNameNormal = "screenShotNormal.png";
	private string fileNameRect = "screenShotRect.png";

	public static ScreenShot Instance {
		get {
			if (_instance == null) {
				var container = new GameObject ("ScreenShot");
				_instance = container.AddComponent<ScreenShot> ();
				DontDestroyOnLoad (_instance.gameObject);
			}
			return _instance;
		}
	}

	public void Take (Action<string> callback)
	{
		StartCoroutine (_takePicture ((path) => {
			callback (path);
		}));
	}
	
	private IEnumerator _takePicture (Action<string> callback)
	{
		var screenShotPath = _getNormalScreenShotPath ();
		File.Delete (screenShotPath);
		
		while ( File.Exists(screenShotPath) ) {
			yield return null;
		}
		
		// The file name is relative, and the polling expects the file to appear at the
		// persistentDataPath location.
		Application.CaptureScreenshot (fileNameNormal);
		
		float timer = 0f;
		while (true) {
			if (File.Exists (screenShotPath)) {
				callback (screenShotPath);
				break;
			}
			
			timer += Time.deltaTime;
			if (timer > 3f) {
				callback (null);
				break;
			}
			
			yield return null;
		}
	}

	public void TakeRect(Rect rect, Action<string> callback){
		StartCoroutine (_takeRect (rect, (path) => {
			Debug.Log("path:" + path);
			callback (path);
		}));
	}

	private IEnumerator _takeRect(Rect rect, Action<string> callback){
		// Waiting for the end of frame lets rendering finish, so ReadPixels copies the completed
		// frame.
		yield return new WaitForEndOfFrame ();
		var tex = new Texture2D ((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
		
		tex.ReadPixels (rect, 0, 0);
		tex.Apply ();
		var pngData = tex.EncodeToPNG ();
		Destroy (tex);
		var screenShotPath = _getRectScreenShotPath ();
		File.Delete (screenShotPath);
		

		
		while ( File.Exists(screenShotPath) ) {
			yield return null;
		}
		
		File.WriteAllBytes (screenShotPath, pngData);
		
		float timer = 0f;
		while (true) {
			
			if (File.Exists (screenShotPath)) {
				callback (screenShotPath);
				break;
			}
			
			timer += Time.deltaTime;
			if (timer > 0.5f) {
				callback (null);
				break;
			}
			
			yield return null;
		}
	}
	
	private string _getNormalScreenShotPath(){
		return Application.persistentDataPath + "/" + fileNameNormal;
	}
	
	private string _getRectScreenShotPath(){
		return Application.persistentDataPath + "/" + fileNameRect;
	}
}
