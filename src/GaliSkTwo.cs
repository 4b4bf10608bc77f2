/*
 * A projectile that detaches from its parent, shows a random sprite from the array, falls under
 * gravity and attacks whatever trigger it enters.
 */
using UnityEngine;

public class GaliSkTwo : PlayerAttackFather
{
  Rigidbody2D rb;
  public SpriteRenderer spriteRenderer;
  public Sprite[] sprite = new Sprite[0];
  private void Awake()
  {
    // Unparenting keeps it in world space so it stops following the caster.
    transform.parent = null;
  }
  public override void Start()
  {
    base.Start();
    spriteRenderer.sprite = sprite[UnityEngine.Random.Range(0, sprite.Length)];
    rb = GetComponent<Rigidbody2D>();
  }
  private void Update()
  {
    rb.gravityScale = 1;
    DestoryTimeLive();

  }
  private void OnTriggerEnter2D(Collider2D collision)
  {
    Attack(collision, true);
  }
}
