/*
 * Base for enemy projectiles: Awake remembers the spawner and detaches from it, Update destroys
 * the projectile once the spawner is gone or liveTime runs out, and subclasses send trigger
 * contacts into Attack.
 */
using UnityEngine;

public class EnemyBallFather : MonoBehaviour
{
    public int Force = 100;
    public int High = 100;
    public float liveTime = 1;
    protected ManagerFather roomManager;
    public int Power;
    protected Transform parent;
    public int layer;
    protected SpriteRenderer sprite;
    private void Awake()
    {
        parent = transform.parent;
        // Awake runs during Instantiate, so the projectile leaves its spawner at once and moves on
        // its own.
        transform.parent = null;
    }
    protected virtual void Start()
    {
        roomManager = GameObject.Find("GameManager").GetComponent<ManagerFather>();
        if (GetComponent<SpriteRenderer>() != null)
        {
            sprite = GetComponent<SpriteRenderer>();
        }
        else
        {
            sprite = transform.GetChild(0).GetComponent<SpriteRenderer>();
        }
        // Draws one step below the layer value the spawner assigns.
        sprite.sortingOrder = layer - 1;
    }
    protected virtual void Update()
    {
        // A destroyed spawner compares equal to null in Unity, so its leftover projectiles are
        // removed.
        if (parent == null)
        {
            Destroy(gameObject);
        }
        DestoryTimeLive();
    }
    public void DestoryTimeLive()
    {
        liveTime -= Time.deltaTime;
        if (liveTime <= 0)
        {
            Destroy(gameObject);
        }
    }
    protected void Attack(Collider2D collision, bool isDes = false)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<PlayerFather>().Hit(Power, transform, Force, High, false, true, true, true);
            if (isDes)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            // With isDes set, a contact other than the player destroys the projectile only on
            // layers 14 and 12.
            if (isDes)
            {
                if (collision.gameObject.layer == 14 || collision.gameObject.layer == 12)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
}
