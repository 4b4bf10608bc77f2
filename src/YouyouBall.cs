/*
 * A player attack that applies Attack to whatever enters its trigger. Destroying it spawns a Boom
 * carrying its Hurt, unless an Update found liveTime at 0.5 or less.
 */
using UnityEngine;

public class YouyouBall : PlayerAttackFather
{
  bool canBoom = true;
  private void Update()
  {
    if (liveTime <= .5f)
    {
      canBoom = false;
    }
    DestoryTimeLive();
  }
  private void OnTriggerEnter2D(Collider2D collision)
  {
    Attack(collision, true);
  }
  private void OnDestroy()
  {
    if (canBoom)
    {
      GameObject a = Instantiate(Resources.Load("Particel/Boom") as GameObject, transform);
      a.transform.parent = null;
      a.GetComponent<Boom>().hurt = Hurt;
    }
  }
}
