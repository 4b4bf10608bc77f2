/*
 * A trigger collider on a child of a boss that damages the player on contact, using the parent
 * boss's power.
 */
using UnityEngine;

public class BossAttack : MonoBehaviour
{
    public Collider2D attackColl;
    public GameObject boss;
    private void Start()
    {
        attackColl = GetComponent<Collider2D>();
        boss = transform.parent.gameObject;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Power is read from the parent's BossFather on each hit, so later changes to the
            // boss's power take effect at once.
            collision.GetComponent<PlayerFather>().Hit(boss.GetComponent<BossFather>().power,
                                                      transform, 0, 0, false, true, true, true);
        }
    }
}
