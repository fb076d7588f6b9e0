/*
 * Flies a collected item's sprite to a goal object with homing steering. Each frame it turns
 * toward the target by at most currentMaxRot degrees and moves along its up axis, speeding up
 * after a delay. StartMove must be called after instantiation to set the sprite and the target.
 * When it touches the target collider it plays a sound, spawns a hit effect, credits the item
 * through ItemManager.AddStagePopItem and destroys itself half a second later.
 */
using UnityEngine;
using System.Collections;

public class ItemMoveObj : MonoBehaviour {
	public GameObject hitEffectPrefab;

	private GameObject target;

	private Rigidbody2D rigidbody2D;
	private CircleCollider2D selfCol;
	private CircleCollider2D targetCol;


	/// <summary>
	/// Units per second; after speedAddStartTime it grows by addSpeed per second, capped at
	/// maxSpeed.
	/// </summary>
	private float currentSpeed = 1.0f;
	private float addSpeed = 25f;
	private float maxSpeed = 40f;
	private float speedAddStartTime = 0.8f;

	/// <summary>
	/// Largest turn allowed in one frame, in degrees.
	/// </summary>
	private float currentMaxRot = 360.0f;
	private float addMaxRot = 3600f;
	private float maxMaxRot = 360f;
	private float maxRotAddStartTime;

	private float timer;
	private bool isStarted;
	private int itemId;

	void Awake () {
		rigidbody2D = GetComponent<Rigidbody2D>();
		selfCol = gameObject.GetComponent<CircleCollider2D>();
	}

	public bool IsAlreadyTouched(){
		return isStarted;
	}

	public void StartMove(int _itemId,Sprite _sprite,GameObject _goalPosObj){
		itemId = _itemId;

		var spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = _sprite;
		spriteRenderer.sortingOrder = 1000;	//Sort調節用

		target = _goalPosObj;
		targetCol = target.GetComponent<CircleCollider2D>();

		isStarted = true;
		StartCoroutine(MoveUpdate());
	}

	private	IEnumerator MoveUpdate() {
		while(true){
			var theta = GetTheta();
			Move(theta);
			// Contact with the goal's CircleCollider2D ends the flight.
			if(selfCol.IsTouching(targetCol)){
				break;		//当たったらおしまい
			}
			yield return null;
		}
		AudioManager.Instance.PlaySe("decision8", 1.0f);
		Instantiate(hitEffectPrefab,target.transform.position,Quaternion.identity);
		FindObjectOfType<ItemManager>().AddStagePopItem(itemId);
		Destroy(gameObject,0.5f);
		// The sprite is cleared at once so the object vanishes during the 0.5 s before it is
		// destroyed.
		GetComponent<SpriteRenderer> ().sprite = null;
		rigidbody2D.velocity = Vector2.zero;	//移動をリセット
	}

	void Move (float rot) {
		if(rot > currentMaxRot){
			rot = currentMaxRot;
		}else if(rot < -currentMaxRot ){
			rot = -currentMaxRot;
		}

		transform.eulerAngles += new Vector3(0,0,rot);

		timer += Time.deltaTime;
		if(timer > maxRotAddStartTime){
			UpdateRot();
		}
		if(timer > speedAddStartTime){
			UpdateSpeed();
		}


		// Limits speed so one frame's step cannot pass the target: at distance 0.2 and deltaTime
		// 0.02 the cap is 10.
		var distanceLimitSpeed = Mathf.Min(currentSpeed, Vector2.Distance(transform.position, target.transform.position) / Time.deltaTime);
		rigidbody2D.velocity = transform.up * distanceLimitSpeed;
	}

	//現在の方向から見て、目的地へ向かうまでの回転角を求める関数
	float GetTheta(){
		//便宜的に2Dベクトルで表現
		Vector2 position      			= transform.position;	//現在地
		Vector2 targetPosition     		= target.transform.position;	//目的地

		Vector2 nowVector = transform.up;
		Vector2 targetVector = targetPosition - position;

		//成す角を求める
		var r = Vector3.Dot(nowVector, targetVector);//内積を求め
		// The dot product divided by both lengths is cos θ; Acosf clamps it into [-1, 1] so
		// rounding cannot produce NaN.
		var s = Acosf(r / (Length(nowVector) * Length(targetVector)));//cosθを求め、逆三角関数でθを求める

		//右回転か左回転かの判定は以下外積を求める
		if((nowVector.x * targetVector.y - nowVector.y * targetVector.x) < 0){
			s = -s;//符号付け
		}
		return ((s * 180) / Mathf.PI);//degreeに変えて返す
	}


	//areaに記したオブジェクトのマネ
	float Length(Vector2 vec)
	{
		return Mathf.Sqrt(vec.x * vec.x + vec.y * vec.y);
	}
	//coremath.cppからのマネ
	//自然なacos関数
	float Acosf(float a)
	{
		if(a < -1){
			a = -1;
		}
		if(a > 1){
			a = 1;
		}
		return Mathf.Acos(a);
	}

	void UpdateSpeed () {
		currentSpeed += addSpeed * Time.deltaTime;
		currentSpeed = Mathf.Min(currentSpeed,maxSpeed);
	}

	void UpdateRot () {
		currentMaxRot += addMaxRot * Time.deltaTime;
		currentMaxRot = Mathf.Min(currentMaxRot,maxMaxRot);
	}
}
