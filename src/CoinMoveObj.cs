/*
 * Flies a coin to a goal object passed in by the caller, using the same per-frame homing as the
 * ball mover. Here it is tuned to turn fully at once and move at a fixed 20 units per second. On
 * contact it spawns a hit effect at the goal, adds money through MoneyManager, then hides, stops
 * and destroys itself 0.5 s later. IsAlreadyTouched reports whether StartMove has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinMoveObj : MonoBehaviour
{
    public GameObject hitEffectPrefab;

    GameObject target;

    Rigidbody2D rigidbody2D;
    CircleCollider2D selfCol;
    CircleCollider2D targetCol;
    float timer;
    /// <summary>
    /// Set by StartMove and never cleared.
    /// </summary>
    bool isStarted = false;
    // 加速速度
    float currentSpeed = 20; // 速度初期値
    float addSpeed = 0; // 加速する時の加える値
    float maxSpeed = 20; // 上限速度
    /// <summary>
    /// With addSpeed 0 and maxSpeed equal to the starting value, speed stays at 20 for the whole
    /// flight.
    /// </summary>
    float speedAddStartTime = 0;

    // 曲がれる角度
    float currentMaxRot = 360;
    float addMaxRot = 360;
    float maxMaxRot = 360;
    float maxRotAddStartTime = 0;

    void Awake()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();
        selfCol = this.gameObject.GetComponent<CircleCollider2D>();
    }

    public bool IsAlreadyTouched()
    {
        return isStarted;
    }

    // Use this for initialization
    public void StartMove(GameObject goalPosObj)
    {
        target = goalPosObj;
        // goalPosObj needs a CircleCollider2D for the contact test in MoveUpdate.
        targetCol = target.GetComponent<CircleCollider2D>();
        isStarted = true;

        StartCoroutine(MoveUpdate());
    }

    IEnumerator MoveUpdate()
    {
        while (true)
        {
            Move(GetTheta());
            if (this.selfCol.IsTouching(targetCol))
            {
                break;
            }
            yield return null;
        }

        // The effect spawns at the goal's position rather than the coin's, with no rotation; no
        // sound or callback follows.
        Instantiate(this.hitEffectPrefab, this.target.transform.position, Quaternion.identity);
        FindObjectOfType<MoneyManager>().Add();
        
        Destroy(gameObject, 0.5f);

        GetComponent<SpriteRenderer>().sprite = null;
        rigidbody2D.velocity = Vector2.zero;
    }

    void Move(float rot)
    {
        if (rot > currentMaxRot)
        {
            rot = currentMaxRot;
        }
        else if (rot < -currentMaxRot)
        {
            rot = -currentMaxRot;
        }

        transform.eulerAngles += new Vector3(0, 0, rot);
        
        timer += Time.deltaTime;

        if (timer > maxRotAddStartTime)
        {
            UpdateRot();
        }
        if (timer > speedAddStartTime)
        {
            UpdateSpeed();
        }

        // Caps speed at the rate that would cover the remaining distance within one frame's time;
        // e.g. 0.2 units away at 0.02 s gives 10 instead of 20.
        float speed = Mathf.Min(currentSpeed, Vector2.Distance(transform.position, target.transform.position) / Time.deltaTime);

        rigidbody2D.velocity = transform.up * speed;
    }

    float GetTheta()
    {
        Vector2 pos = transform.position;
        Vector2 goalPos = target.transform.position;
        Vector2 selfUpVector = transform.up;

        Vector2 toTargetVector = goalPos - pos;

        // 内積を求める
        float X = Vector3.Dot(selfUpVector, toTargetVector);

        // Acosf keeps the ratio inside [-1, 1], so rounding just past 1 cannot reach Mathf.Acos.
        float theta = Acosf(X / (Length(selfUpVector) * Length(toTargetVector)));

        // A negative cross product means the goal is clockwise, so the turn is negated.
        if (selfUpVector.x * toTargetVector.y - selfUpVector.y * toTargetVector.x < 0)
        {
            theta = -theta;
        }

        return theta * 180 / Mathf.PI;
    }

    float Length(Vector2 vec)
    {
        return Mathf.Sqrt(vec.x * vec.x + vec.y * vec.y);
    }

    float Acosf(float a)
    {

        if (a < -1.0f)
        {
            a = -1.0f;
        }
        if (1.0f < a)
        {
            a = 1.0f;
        }
        return Mathf.Acos(a);
    }

    void UpdateSpeed()
    {
        currentSpeed += addSpeed * Time.deltaTime;
        currentSpeed = Mathf.Min(currentSpeed, maxSpeed);
    }

    void UpdateRot()
    {
        currentMaxRot += addMaxRot * Time.deltaTime;
        currentMaxRot = Mathf.Min(currentMaxRot, maxMaxRot);
    }
}
