/*
 * Child trigger that turns its parent PlayerBall around on hitting an enemy, boss or ground. It
 * flips ToRight and the parent's x scale together, so movement and sprite stay matched.
 */
using UnityEngine;

public class ZhanboSkTwo : MonoBehaviour
{
  PlayerBall pb;
  private void Start()
  {
    pb = transform.parent.GetComponent<PlayerBall>();
  }

  private void OnTriggerEnter2D(Collider2D collision)
  {
    if (collision.gameObject.CompareTag("Enemy") || collision.gameObject.CompareTag("Boss"))
    {
      Return();
    }
    else if (collision.gameObject.CompareTag("Ground"))
    {
      Return();
    }
  }

  public void Return()
  {
    pb.ToRight = !pb.ToRight;
    if (pb.ToRight)
    {
      transform.parent.localScale = new Vector3(1, 1, 1);
    }
    else
    {
      transform.parent.localScale = new Vector3(-1, 1, 1);
    }
  }
}
