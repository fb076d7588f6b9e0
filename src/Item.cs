using UnityEngine;

public class Item : MonoBehaviour {

	public int itemId;
	public float GYRO_X_SCALE = 7;
	public float GYRO_Y_SCALE;
	public GameObject effectPrefab;
	public GameObject moveObjPrefab;
	Rigidbody2D rigidbody2d;

	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    void Update () {

	}

	/// <summary>
	/// Loads "Sprite/item/&lt;imageName&gt;" from Resources; a missing sprite leaves the renderer
	/// with a null sprite.
	/// </summary>
	public void SetItemData(int _id, string _imageName){
		itemId = _id;
		GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprite/item/" + _imageName);
	}
}
