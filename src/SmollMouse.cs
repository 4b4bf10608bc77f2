/*
 * Projectile that copies its owner's scale, so a negative x scale makes it move left. It moves
 * speed units per frame, not per second, and lives for three seconds.
 */
using UnityEngine;

public class SmollMouse : EnemyBallFather
{
    //2002.8.4血条妹子
    public float speed;
    public GameObject partic;
    protected override void Start()
    {
        base.Start();
        transform.localScale = parent.transform.localScale;
        liveTime = 3;
        partic.transform.localScale = transform.localScale;
    }
    protected override void Update()
    {
        base.Update();
        transform.position = transform.position + new Vector3(speed * transform.localScale.x,0,0);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Attack(collision, true);
        
    }

}
