/*
 * Projectile that detaches from its parent, spins 10 degrees per frame, expires through
 * DestoryTimeLive and is removed on a damaging hit.
 */
using UnityEngine;

public class XiaoxianBall : PlayerAttackFather
{
  Rigidbody2D rb;

  private void Awake()
  {
    transform.parent = null;
  }
  public override void Start()
  {
    base.Start();
    rb = GetComponent<Rigidbody2D>();
  }
  private void Update()
  {
    transform.Rotate(0, 0, 10);
    DestoryTimeLive();
  }
  private void OnTriggerEnter2D(Collider2D collision)
  {
    Attack(collision, true);
  }
}
