/*
 * Falling mountain that ZhanboSkThree spawns above its impact point. Its ground trigger lets it
 * pass through ground until it is within 0.7 units above the recorded point tra. After that,
 * touching ground makes it solid, plays a sound and shakes the main camera.
 */
using UnityEngine;

public class Mountion : MonoBehaviour
{
  public Vector3 tra;
  public Collider2D groundColl;
  public Collider2D bodyColl;
  bool Stop = false;
  private void Awake()
  {
    transform.parent = null;
  }
  private void Start()
  {
    bodyColl = transform.GetChild(0).GetComponent<Collider2D>();
    groundColl = GetComponent<Collider2D>();
    transform.localScale = new Vector3(1, 1, 1);
    transform.rotation = Quaternion.Euler(0, 0, 0);
    groundColl.isTrigger = true;
  }
  private void Update()
  {
    // Stop latches true and is never reset, so once armed any later ground contact lands it.
    if (transform.position.y - tra.y <= 0.7f)
    {
      Stop = true;
    }
  }
  private void OnCollisionStay2D(Collision2D collision)
  {
    if (collision.gameObject.CompareTag("Ground"))
    {
      bodyColl.isTrigger = false;
    }
  }
  private void OnTriggerEnter2D(Collider2D collision)
  {
    if (collision.gameObject.CompareTag("Ground") && Stop)
    {
      groundColl.isTrigger = false;
      GameManager.instance.Play(3, 6, 1.85f);
      GameObject.Find("Main Camera").GetComponent<CameraShakeEffect>().Trigger(0.8f, new Vector3(0.3f, 0.3f, 0));
    }
  }
}
