/*
 * Damage number label that moves up 2 units each frame and destroys itself once more than 0.7
 * seconds have passed.
 */
using UnityEngine;

public class DamageText : MonoBehaviour {
	float timeCount = 0;

	public void SetNum(int num) {
		GetComponent<UnityEngine.UI.Text>().text = num.ToString();
	}

	// Update is called once per frame
	void Update () {
		//移動する
		GetComponent<RectTransform>().position = new Vector2(GetComponent<RectTransform>().position.x,GetComponent<RectTransform>().position.y + 2);

		//時間計測
		timeCount += Time.deltaTime;

		if(timeCount > 0.7f) {
			Destroy(gameObject);
		}
	}
}
