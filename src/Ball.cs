/*
 * Turns the ball into a homing attack. It plays a sound and spawns an effect, then tells the pop
 * manager that one fewer item with its tag is on the field. It then destroys itself and hands off
 * to a spawned mover, which reports back through the callback.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{

    public float GYRO_X_SCALE = 7.0f;

    public float GYRO_Y_SCALE;

    public int DAMAGE_RATE = 1;

    private Rigidbody2D rigidbody2d;

    public GameObject effectPrefab;
    public GameObject moveObjPrefab;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void StartAttack(System.Action callback)
    {
        AudioManager.Instance.PlaySe("cursor7");

        Instantiate(this.effectPrefab, this.transform.position, this.transform.rotation);

        FindObjectOfType<PopManager>().minusAlreadyPopItemNum(this.gameObject.tag);

        // Unity defers Destroy to the end of the frame, so this.transform is still readable for
        // the spawn on the next lines.
        Destroy(this.gameObject);

        GameObject MoveObj = Instantiate(this.moveObjPrefab, this.transform.position, this.transform.rotation) as GameObject;

        MoveObj.GetComponent<BallMoveObj>().StartMove(DAMAGE_RATE, () =>
        {
            callback();
        });
    }
}
