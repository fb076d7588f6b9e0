/*
 * Jumps the story to the clicked button's label, then removes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * 特定のラベルに移動できるパネル
 * ストーリーから移動するときに使う
 */

public class StorySelectPanel : MonoBehaviour{

	public void OnButtonClick (string labelName) {

        FindObjectOfType<StoryManager>().JumpToLabel(labelName);

        Destroy(gameObject);
	}
}
