/*
 * Projectile that detaches from its parent and starts 10 units above it at a random x offset. It
 * flies toward a point 10 units below the parent at another offset and is destroyed on arrival or
 * after one second.
 */
using UnityEngine;

public class YifeiSkThree : PlayerAttackFather
{
  Rigidbody2D rb;
  Vector3 goX, overX;
  public float speed = 5;
  public override void Start()
  {
    goX.x = transform.parent.position.x;
    goX.y = transform.parent.position.y + 10;
    // Integer Random.Range excludes its upper bound, so each offset is a whole number from -15 to
    // 14.
    overX = new Vector3(goX.x + Random.Range(-15, 15), transform.parent.position.y - 10, 0);
    transform.parent = null;
    transform.localScale = new Vector3(1, 1, 1);
    base.Start();
    rb = GetComponent<Rigidbody2D>();
    goX.x += Random.Range(-15, 15);
    transform.position = goX;
    //根据起始点和目标点设置飞行方向
    float rotation_z = Mathf.Atan2(goX.y - overX.y, goX.x - overX.x) * Mathf.Rad2Deg;
    transform.rotation = Quaternion.AngleAxis(rotation_z, Vector3.forward);
    //飞行1秒之后删除
    Destroy(gameObject,1);
  }
  public void Update()
  {
    if (transform.position != overX)
    {
      // speed is a step per frame, not per second.
      Vector2 pos = Vector2.MoveTowards(transform.position, overX, speed);
      rb.MovePosition(pos);
    }
    else
    {
      Destroy(gameObject);
    }
  }
  private void OnTriggerEnter2D(Collider2D collision)
  {
    Attack(collision, false);
  }
}
