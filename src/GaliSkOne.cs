/*
 * Spinning projectile that flies out horizontally, slows into a return, follows the player's
 * height and is destroyed once it reaches the player's x. Hits deal damage without destroying it.
 */
using UnityEngine;

public class GaliSkOne : PlayerAttackFather
{
  public float speed = 10;
  Vector2 startSpeed;
  Rigidbody2D rb;
  private void Awake()
  {
    transform.parent = null;
  }
  public override void Start()
  {
    base.Start();
    rb = GetComponent<Rigidbody2D>();
    if (ToRight == false)
    {
      speed = -speed;
    }
    rb.velocity = transform.right * speed;
    startSpeed = rb.velocity;
  }
  public bool ToRight = true;
  int rotateSpeed = 30;
  private void Update()
  {
    DestoryTimeLive();
    transform.Rotate(0, 0, rotateSpeed);
    // Taking startSpeed away per second brings velocity to zero after one second and then reverses
    // it, which brings the projectile back.
    rb.velocity = rb.velocity - startSpeed * Time.deltaTime;
    float Y = Mathf.Lerp(transform.position.y, player.gameObject.transform.position.y, 0.1f);
    transform.position = new Vector3(transform.position.x, Y, 0);
    if (Mathf.Abs(transform.position.x - player.gameObject.transform.position.x) <= 0.2f)
    {
      Destroy(gameObject);
    }
  }
  private void OnTriggerEnter2D(Collider2D collision)
  {
    Attack(collision, false);
  }
}
