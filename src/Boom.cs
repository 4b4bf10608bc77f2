/*
 * Explosion effect: on spawn it plays its clip and schedules its own removal after one second. A
 * tagged Player, Enemy or Boss that enters its trigger takes hurt damage, and then the collider is
 * removed so later contacts deal nothing.
 */
using UnityEngine;

public class Boom : MonoBehaviour
{
    private Collider2D coll;
    public AudioClip boom;
    public int hurt;
    void Start()
    {
        coll = GetComponent<Collider2D>();
        Destroy(gameObject, 1f);
        GameManager.instance.PlayAudio(boom, 1f, false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // The player gets knockback values 100/100, while an Enemy or Boss gets 50/50.
            collision.GetComponent<PlayerFather>().Hit(hurt, transform, 100, 100, false, true, true, true);
            Destroy(coll);
        }
        else if (collision.gameObject.CompareTag("Enemy"))
        {
            collision.GetComponent<EnemyFather>().Hit(hurt, transform, 50, 50, 0);
            Destroy(coll);
        }
        else if (collision.gameObject.CompareTag("Boss"))
        {
            collision.GetComponent<BossFather>().Hit(hurt, transform, 50, 50, 0);
            Destroy(coll);
        }
    }
}
