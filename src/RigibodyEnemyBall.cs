/*
 * Spinning projectile that falls under full gravity. Its Start skips the base Start and only
 * fetches its rigidbody and the room manager from the GameManager object.
 */
using UnityEngine;

public class RigibodyEnemyBall : EnemyBallFather
{
    Rigidbody2D rb;
    protected override void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        roomManager = GameObject.Find("GameManager").GetComponent<ManagerFather>();
    }
    protected override void Update()
    {
        base.Update();
        transform.Rotate(0, 0, 10);
        rb.gravityScale = 1;
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Attack(collision, true);
    }
}
