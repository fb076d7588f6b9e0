/*
 * Collects coins by tap. Each frame, while the stage accepts taps and the primary button is held,
 * it raycasts at the pointer against the "coin" layer only. A hit object whose tag starts with
 * "coin" is subtracted from PopManager's stored count, replaced by a tap effect and a coin that
 * flies toward coinGoalPosObj, and then destroyed. Add credits money equal to the StatusManager
 * "moneyRate" level parameter.
 */
using UnityEngine;

public class MoneyManager : MonoBehaviour {
    public GameObject coinTapEffectPrefab;
    public GameObject coinMoveObjPrefab;
    public GameObject coinGoalPosObj;

    private StageManager stageManager;
    private ShopManager shopManager;
    private PopManager popManager;
    private StatusManager statusManager;
    private SpecialDialogManager specialDialogManager;


    void Start()
    {
	    stageManager = FindObjectOfType<StageManager>();
        shopManager = FindObjectOfType<ShopManager>();
        popManager = FindObjectOfType<PopManager>();
        statusManager = FindObjectOfType<StatusManager>();
        specialDialogManager = FindObjectOfType<SpecialDialogManager>();
        updateMoneyText();
    }
	
	void Update () {

        if (!stageManager.IsCanTapStageObj())
        {
            return;
        }

        // GetMouseButton is true on every frame the button is held, so dragging across several
        // coins collects each one.
        if (Input.GetMouseButton(0)) {

            _touch();
        }
	}

    private void _touch()
    {
        // レイヤーの「coin」にだけ反応する
        int mask = 1 << LayerMask.NameToLayer("coin");

        // A zero direction and zero distance turn the raycast into a point test at the pointer's
        // world position.
        RaycastHit2D hit = Physics2D.Raycast(
            Camera.main.ScreenToWorldPoint(Input.mousePosition),
            Vector2.zero, 0, mask);

        if (hit.collider != null)
        {
            GameObject obj = hit.collider.gameObject;

            if (isAvailableObject(obj))
            {
                // The count is lowered under the object's tag before Destroy, which keeps
                // PopManager's saved total in step with the coins on screen.
                popManager.minusAlreadyPopItemNum(obj.tag);

                AudioManager.Instance.PlaySe("se_coinget_1", 1f);
                Instantiate(coinTapEffectPrefab, obj.transform.position, obj.transform.rotation);
                GameObject moveObj = Instantiate(coinMoveObjPrefab, obj.transform.position, obj.transform.rotation) as GameObject;
                moveObj.GetComponent<CoinMoveObj>().StartMove(coinGoalPosObj);
                Destroy(obj);
            }
        }
    }

    private bool isAvailableObject(GameObject obj)
    {
        return obj.tag.StartsWith("coin");
    }

    private void updateMoneyText() {
    }

    public void Add()
    {
        AudioManager.Instance.PlaySe("money", 0.8f);
        GameMoney.Add(statusManager.GetLvParam("moneyRate"));
        updateMoneyText();
    }
}
