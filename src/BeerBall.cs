/*
 * Flies a projectile from pointA to pointB on a gravity arc that lasts time seconds; each trigger
 * contact goes to Attack, which destroys it on a hit.
 */
using UnityEngine;
public class BeerBall : EnemyBallFather
{
    public float time = 2;
    public Transform pointA;
    public Transform pointB;
    private Vector3 speed;
    private Vector3 Gravity;
    private float g = -10;
    private float dTime;
    protected override void Start()
    {
        base.Start();
        transform.position = pointA.position;
        // Launch velocity: with pointA (0,0), pointB (4,2) and time 2, speed is (2, 1 + 10, 0), so
        // after 2 s the height is 22 - 20 = 2.
        speed = new Vector3((pointB.position.x - pointA.position.x) / time, (pointB.position.y - pointA.position.y) / time - 0.5f * g * time, (pointB.position.z - pointA.position.z) / time);
        Gravity = Vector3.zero;
    }
    private void FixedUpdate()
    {
        Gravity.y = g * (dTime += Time.fixedDeltaTime);
        transform.Translate(speed * Time.fixedDeltaTime);
        transform.Translate(Gravity * Time.fixedDeltaTime);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Attack(collision,true);
    }
}
