/*
 * Falling projectile placed -15 to 14 units horizontally from its owner and 10 to 15 units high.
 * It then drifts down under light gravity and lives for eight seconds.
 */
using UnityEngine;

public class Redenvelopes : EnemyBallFather
{
    //2021.8.3 红包
    Rigidbody2D rb;
    protected override void Start()
    {
        base.Start();
        rb = GetComponent<Rigidbody2D>();
        transform.position = new Vector3(parent.position.x+Random.Range(-15,15), Random.Range(10, 16), 0);
        liveTime = 8;
    }
    protected override void Update()
    {
        base.Update();
        rb.gravityScale = 0.2f;
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Attack(collision, true);
        
    }
}
