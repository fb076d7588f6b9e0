/*
 * Tracks an Animator's progress so other code can wait for an effect to finish, and optionally
 * destroys the object when it does. Start finds the Animator on this object or its children and
 * polls its layer-0 state each frame. The class also wraps speed-based stop and play, an index
 * parameter and a Wiggler shake that updates in LateUpdate.
 */
using UnityEngine;
using System.Collections;
using Fie.Utility;

/**
 * 演出を動かすためのアニメーション管理クラス
 */

public class Animation : MonoBehaviour {
    
	private bool isAnimationEnd = false;
	private bool isAnimationStop = false;
	private bool isCanPlayNextAnimaiton = false;
	private Animator animator = null;
	private Wiggler wiggler;
	private bool isWigglerInited = false;

	//destroyしない方がいいときはオフにする
	public bool AUTO_DESTROY=true;

	//揺らす時の値
	public float shakeTotalTime=0.5f;
	public int shakeTotalWiggleCount = 10;
	public Vector3 shakeWiggleRange = new Vector3(0.1f,0.1f,0.0f);

	private void Start() {

		animator = GetComponent<Animator>();

		//もしアニメーターがThisのゲームオブジェクトになかったら子から探す
		if (animator == null) {
			animator = GetComponentInChildren<Animator> ();
		}

		//アニメーターが見つからなかったら終わる
		if (animator != null) {
			// Without an Animator the poll never starts, and IsAnimationEnd stays false.
			StartCoroutine(CheckAnimationEnd());
		}
	}

	private void LateUpdate() {

		// The wiggler exists only after the first Shake call.
		if (isWigglerInited) {
			wiggler.UpdateWiggler (Time.deltaTime);
		}
	}

	public bool IsAnimationEnd()
	{
		return this.isAnimationEnd;
	}

	private void DestroyObject(){
		Destroy (this.gameObject);
	}

	IEnumerator CheckAnimationEnd()
	{

		while (true)
        {
			// normalizedTime counts completed loops, so reaching 1.0 means the current state has
			// played through once.
			float normalizedTime = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;

			if (normalizedTime >= 1.0f)
			{
				isAnimationEnd = true;

				if(AUTO_DESTROY){
					DestroyObject();
				}

				break;
			}

			yield return null;
		}
	}

	private void PlaySe(string fileName)
	{
		AudioManager.Instance.PlaySe(fileName,1.0f);
	}

	//ずらしてゆれる感じにする
	private void Shake()
	{
		if (!isWigglerInited) {
			wiggler = new Wiggler (transform);
			isWigglerInited = true;
		}
		// Each call restarts the shake with the current time, count and range, which the Set
		// methods change beforehand.
		wiggler.Initialize (shakeTotalTime, shakeTotalWiggleCount, shakeWiggleRange);
	}

	private void SetShakeTotalTime(float t){
		shakeTotalTime = t;
	}

	private void SetShakeTotalWiggleCount(int c){
		shakeTotalWiggleCount = c;
	}

	private void SetShakeWiggleRange(float r)
	{
        shakeWiggleRange = new Vector3(r,r,0);
	}

	//直ちに停止する
	private void ShakeStop(){
		// Zero time, count and range end the shake at once. This needs Shake to have run first so
		// that the wiggler exists.
		wiggler.Initialize (0, 0, Vector3.zero);
	}

	//アニメーション分岐のためにインデックスを変更する
	public void SetAnimationIndex(int num)
	{
		animator.SetInteger ("index", num);
	}

	//手動で一時止めをする Pauseだと EventTriggerが発動を継続できなくなる
	private void SelfStop()
	{
		animator.speed = 0;
		isAnimationStop = true;
	}
	//手動で再生をする
	private void SelfPlay()
	{
		animator.speed = 1;
		isAnimationStop = false;
	}
	
	//animator情報のstopが呼ばれているか判定する
	public bool IsAnimationStop()
	{
		return isAnimationStop;
	}

	//animatorが設定されているクリップを終了するまで再生できないようにするためのもの
	private void SetCanPlayNextAnimaiton()
	{
        Debug.Log("SetCanPlayNextAnimaiton");
		isCanPlayNextAnimaiton = true;
	}
	
	public bool IsCanPlayNextAnimaiton()
	{
		return isCanPlayNextAnimaiton;
	}
}
