/*
 * Spinning, gravity-driven projectile whose collider stays off for its first 0.4 seconds. On
 * touching ground it spawns a Mountion 5 units higher, hands it the impact point, removes it after
 * 10 seconds and destroys itself.
 */
using UnityEngine;

public class ZhanboSkThree : PlayerAttackFather
{
  Rigidbody2D rb;
  public GameObject mountion
;
  private void Awake()
  {
    transform.parent = null;
  }
  public override void Start()
  {
    base.Start();
    rb = GetComponent<Rigidbody2D>();
    coll.enabled = false;
    Invoke("OpenColl", 0.4f);
  }
  void OpenColl()
  {
    coll.enabled = true;
  }
  private void Update()
  {
    transform.Rotate(0, 0, 10);
    rb.gravityScale = 1;
    DestoryTimeLive();

  }
  private void OnTriggerEnter2D(Collider2D collision)
  {
    if (collision.gameObject.CompareTag("Ground"))
    {
      coll.enabled = false;
      GameObject A = Instantiate(mountion, new Vector3(transform.position.x, transform.position.y + 5, transform.position.z), Quaternion.Euler(0, 0, 0));
      A.GetComponent<Mountion>().tra = transform.position;
      Destroy(A, 10);
      Destroy(gameObject);
    }
    // Attack also runs for the ground collider, after the ground branch above.
    Attack(collision, false);
  }
}
