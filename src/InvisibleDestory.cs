using UnityEngine;

public class InvisibleDestory : MonoBehaviour {
	private Material m;
	
	private float alpha = 1.0f;
	
	// Use this for initialization
	void Start () {
		m = this.GetComponent<MeshRenderer>().material;
	}
	
	// Update is called once per frame
	void Update () {
		// Fades from full opacity to zero in about two seconds, then destroys the object.
		alpha -= 0.5f * Time.deltaTime;
		m.color = new Color(1f, 1f, 1f, alpha);
		
		if (alpha < 0.0f) {
			Destroy(gameObject);
		}
	}
	
	void OnBecameInvisible() {
		Destroy(gameObject);
	}
}
