/*
 * Shows one item slot in the collection list. It reveals the item's image and name once the player
 * owns at least one copy, and it forwards clicks to ItemPanelManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemContainer : MonoBehaviour {

	public Text noText;
	public Image itemImage;
	public Text haveNumText;
	public Text titleText;
	public Image newImage;

	private ItemMaster itemMasterData;
	private int haveNum;

	// Use this for initialization
	void Start () {	
	}
		
	public void SetItemMasetrData(ItemMaster _data){
		itemMasterData = _data;
		noText.text = "No." + itemMasterData.id;
		// Items with a hint image show the hint button sprite until the first copy is owned.
		if (itemMasterData.hint_image != string.Empty) {
			itemImage.sprite = Resources.Load<Sprite> ("Sprite/ui/garakutaHintButton");
			itemImage.SetNativeSize ();
		}
	}

	public void UpdateItemHaveNum(int _haveNum){
		if (haveNum == _haveNum) {
			return;
		}
		// The real sprite and name are loaded only when the count changes from zero, for example 0
		// to 2. Later changes, such as 2 to 3, update just the count text.
		bool isFirstHaveNumSet = haveNum == 0;
		haveNum = _haveNum;
		haveNumText.text = "x " + haveNum;
		if(isFirstHaveNumSet){
			itemImage.sprite = Resources.Load<Sprite> ("Sprite/item/" + itemMasterData.image);
			itemImage.SetNativeSize ();
			titleText.text = itemMasterData.name;
		}
	}

	public void UpdateNewImageStatus(bool isDisp){
		newImage.gameObject.SetActive (isDisp);
	}

	public void OnClick() {
		FindObjectOfType<ItemPanelManager>().OnItemContainerClick(itemMasterData, haveNum);
		UpdateNewImageStatus (false);
	}

	public int GetItemId(){
		if (itemMasterData == null) {
			// Returns 0 until master data has been set.
			return 0;
		} else {
			return itemMasterData.id;
		}
	}
}
