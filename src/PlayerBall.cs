/*
 * Straight-flying projectile that moves left or right at speed units per second until its lifetime
 * ends, damaging what it enters and removing itself on hit when canDestory is true.
 */
using UnityEngine;

public class PlayerBall : PlayerAttackFather
{
  /// <summary>
  /// 左右方向移动判断
  /// </summary>
  public bool ToRight = true;
  public bool canDestory = true;
  /// <summary>
  /// 飞行速度
  /// </summary>
  public float speed = 10;
  private void Awake()
  {
    transform.parent = null;
  }
  public override void Start()
  {
    base.Start();
    // A mirrored x scale of exactly -1 also makes the ball fly left.
    if (transform.localScale.x == -1)
    {
      ToRight = false;
    }
  }
  /// <summary>
  /// 根据方向向飞行
  /// </summary>
  private void Update()
  {
    DestoryTimeLive();
    if (ToRight)
    {
      transform.position += Vector3.right * Time.deltaTime * speed;
    }
    else if (!ToRight)
    {
      transform.position += Vector3.left * Time.deltaTime * speed;
    }
  }
  private void OnTriggerEnter2D(Collider2D collision)
  {
    Attack(collision, canDestory);
  }
}
