/*
 * Projectile that starts at y -10 under the player and rises at 5 units per second to the player's
 * height at spawn, then is destroyed 3 s later or on contact.
 */
using UnityEngine;

public class PaoPao : EnemyBallFather
{
    public Transform playerTra;
    private float y;
    private readonly float speed = 5;
    public Sprite[] image = new Sprite[5];
    protected override void Start()
    {
        base.Start();
        transform.position = new Vector3(playerTra.position.x, -10, 0);
        y = playerTra.position.y;
        sprite.sprite = image[Random.Range(0, image.Length)];
    }
    /// <summary>
    /// Replaces the base Update, so liveTime is never counted down here.
    /// </summary>
    protected override void Update()
    {
        if (parent == null)
        {
            Destroy(gameObject);
        }
        if (transform.position.y < y)
        {
            transform.position += new Vector3(0, speed * Time.deltaTime, 0);
        }
        else
        {
            Destroy(gameObject,3);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Attack(collision,true);
    }
}
