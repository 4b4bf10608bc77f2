/*
 * Falling totem hazard: touching a layer 12 trigger gives it gravity 8, makes its collider solid
 * and schedules its removal after 3 s. While solid, each collision damages an Enemy or Boss by 100
 * times the room level, or the player by a tenth of max health. The first layer 8 contact also
 * sets it rolling.
 */
using UnityEngine;

public class Totem : MonoBehaviour
{
    ManagerFather roomManager;
    Rigidbody2D rb;
    CircleCollider2D coll;
    private BoxCollider2D boxColl;
    public AudioClip au;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        coll = GetComponent<CircleCollider2D>();
        roomManager = GameObject.Find("GameManager").GetComponent<ManagerFather>();
    }
    void Update()
    {

    }
    private int speed = 10;
    int rollCount = 1;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 12)
        {
            // With isTrigger off, later contacts arrive in OnCollisionEnter2D instead of this
            // method.
            rb.gravityScale = 8f;
            coll.isTrigger = false;

            Destroy(gameObject, 3f);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Enemy"))
        {
            // Damage scales with roomLevel: at level 3 it deals 300.
            collision.gameObject.GetComponent<EnemyFather>().Hit(100 * roomManager.roomLevel, transform, 200, 0, 0);
        }
        else if (collision.gameObject.CompareTag("Boss"))
        {
            collision.gameObject.GetComponent<BossFather>().Hit(100 * roomManager.roomLevel, transform, 200, 0, 0);
        }

        else if (collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<PlayerFather>().Hit(roomManager.player.health_max / 10, transform, 200, 0, false, true, true, true);
        }
        // rollCount starts at 1, so only the first layer 8 contact sends it rolling left or right at
        // speed 10, shakes the camera and makes the camera follow it for 2.5 s.
        if (collision.gameObject.layer == 8 && rollCount > 0)
        {
            rollCount--;
            // a is 0 or 1, so each direction has an even chance.
            int a = Random.Range(0, 2);
            if (a == 0)
                rb.velocity = new Vector2(speed, 0);
            else
                rb.velocity = new Vector2(-speed, 0);
            GameManager.instance.PlayAudio(au, 1.85f, false);
            GameObject.Find("Main Camera").GetComponent<CameraShakeEffect>().Trigger(3, new Vector3(0.3f, 0.3f, 0));
            GameObject.Find("Main Camera").GetComponent<CameraFallow>().NewFallow(transform, 2.5f);
        }
    }
}
