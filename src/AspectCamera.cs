using UnityEngine;

/// <summary>
/// Sits on the main camera and fits the 640x1136 design into the screen, leaving bars on the
/// longer side. The viewport is also used to cut the share screenshots.
/// </summary>
public class AspectCamera : MonoBehaviour {

	private float designWidth = 640f;
	private float designHeight = 1136f;

	void Awake () {
		GetCameraRect();
	}

	/// <summary>
	/// Sets the camera viewport for the current screen and returns it (x, y, width, height in 0-1
	/// of the screen).
	/// </summary>
	public Rect GetCameraRect () {
		float designAspect = designWidth / designHeight;
		float screenAspect = (float)Screen.width / Screen.height;

		Rect rect;
		if (screenAspect > designAspect) {
			// 横長の画面: 左右に帯
			float width = designAspect / screenAspect;
			rect = new Rect((1 - width) / 2, 0, width, 1);
		} else {
			// 縦長の画面: 上下に帯
			float height = screenAspect / designAspect;
			rect = new Rect(0, (1 - height) / 2, 1, height);
		}

		GetComponent<Camera>().rect = rect;
		return rect;
	}
}
