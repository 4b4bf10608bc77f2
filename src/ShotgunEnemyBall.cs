/*
 * Shotgun pellet that travels in a random direction taken from Random.insideUnitCircle. That
 * vector can be shorter than 1, so pellets also differ in speed, up to speed units per second.
 */
using UnityEngine;

public class ShotgunEnemyBall : EnemyBallFather
{
    public float speed = 5;
    public Collider2D attackColl;
    Vector2 vector2;

    protected override void Start()
    {
        roomManager = GameObject.Find("GameManager").GetComponent<ManagerFather>();
        attackColl = GetComponent<PolygonCollider2D>();
        vector2 = Random.insideUnitCircle;
    }
    protected override void Update()
    {
        base.Update();

        transform.position += new Vector3(vector2.x * speed * Time.deltaTime, vector2.y * speed * Time.deltaTime, 0);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Attack(collision, true);
    }

  
}
