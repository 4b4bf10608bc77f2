/*
 * Projectile that moves along vector2 at speed units per second, scaled by frame time, and calls
 * Attack when its trigger is hit.
 */
using UnityEngine;

public class PointEnemyBall : EnemyBallFather
{
    //2021.7.3 炸泥做的子弹
    public float speed = 5;
    public Vector2 vector2;
    protected override void Update()
    {
        base.Update();

        transform.position += new Vector3(vector2.x*speed*Time.deltaTime,vector2.y*speed*Time.deltaTime,0);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Attack(collision, true);
    }
}
