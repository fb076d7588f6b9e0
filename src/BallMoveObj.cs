/*
 * Steers a spawned ball each frame toward the object named ballGoalPos, with a turn limit and a
 * speed that both grow over time. On contact it plays a hit sound and effect, applies damage and
 * runs the callback. StartMove must run first, because it sets the target and collider that the
 * coroutine reads every frame. After the hit the sprite is cleared, the ball is stopped, and the
 * object is destroyed half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallMoveObj : MonoBehaviour
{
    public GameObject hitEffectPrefab;
    private GameObject target;
    private Rigidbody2D rigidbody2D;
    private CircleCollider2D selfCol;
    private CircleCollider2D targetCol;

    float timer;

    // 加速速度
    float currentSpeed = 5; // 速度初期値
    float addSpeed = 50; // 加速する時の加える値
    float maxSpeed = 25; // 上限速度
    /// <summary>
    /// After this many seconds of flight, speed rises by addSpeed per second up to maxSpeed; e.g.
    /// from 5 it reaches 25 after another 20/50 = 0.4 s.
    /// </summary>
    float speedAddStartTime = 0.1f;

    // 曲がれる角度
    float currentMaxRot = 1;
    float addMaxRot = 360;
    float maxMaxRot = 180;
    /// <summary>
    /// The turn limit is in degrees per frame. It starts at 1 and, after 0.1 s, grows by 360 per
    /// second up to 180.
    /// </summary>
    float maxRotAddStartTime = 0.1f;

    void Awake()
    {
        this.rigidbody2D = GetComponent<Rigidbody2D>();
        this.selfCol = this.gameObject.GetComponent<CircleCollider2D>();
    }

    // Use this for initialization
    public void StartMove(int damageRate, System.Action callback)
    {
        // Requires an active object named ballGoalPos that has a CircleCollider2D.
        this.target = GameObject.Find("ballGoalPos");
        this.targetCol = target.GetComponent<CircleCollider2D>();

        StartCoroutine(MoveUpdate(damageRate, callback));
    }

    IEnumerator MoveUpdate(int damageRate, System.Action callback)
    {
        while (true)
        {
            Move(GetTheta());
            // Checked after moving, so the loop ends on the first frame the two colliders touch.
            if (this.selfCol.IsTouching(targetCol))
            {
                break;
            }
            yield return null;
        }
        
        AudioManager.Instance.PlaySe("hit", 0.7f);
        Instantiate(this.hitEffectPrefab, this.transform.position, this.transform.rotation);

        FindObjectOfType<DamageManager>().Hit(damageRate);

        // The object stays for 0.5 s, but the next two lines hide and stop it.
        Destroy(this.gameObject, 0.5f);

        GetComponent<SpriteRenderer>().sprite = null;
        rigidbody2D.velocity = Vector2.zero;

        callback();
    }

    void Move(float rot)
    {
        // Clamp the wanted turn to ±currentMaxRot degrees; e.g. a goal 90° away with a limit of 1
        // turns only 1° this frame.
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

        // Caps speed at the rate that would cover the remaining distance within one frame's time,
        // e.g. 0.1 units away at 0.02 s gives at most 5.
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

        // Angle between the facing and the goal direction, from the dot product; Acosf clamps the
        // ratio to [-1, 1] so rounding just past 1 cannot reach Mathf.Acos.
        float theta = Acosf(X / (Length(selfUpVector) * Length(toTargetVector)));

        // A negative 2D cross product means the goal lies clockwise, so the angle is negated and
        // the Z rotation turns that way.
        if (selfUpVector.x * toTargetVector.y - selfUpVector.y * toTargetVector.x < 0)
        {
            theta = -theta;
        }

        // Radians to degrees, the unit that eulerAngles uses in Move.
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
