/*
 * Enemy hitbox: when the Player-tagged object enters it, calls that player's Hit with the power of
 * the EnemyFather on this object's parent.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour
{
    public PolygonCollider2D attackColl;
    public GameObject enemy;
    void Start()
    {
        attackColl = GetComponent<PolygonCollider2D>();
        enemy = transform.parent.gameObject;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            collision.GetComponent<PlayerFather>().Hit(enemy.GetComponent<EnemyFather>().power, transform, 0, 0, false, true, true, true);
        }
    }
}
