/*
 * Child visual that on Start pushes its parent's Rigidbody2D along the sign of the parent's x
 * scale. On touching Ground it zeroes that velocity, swaps to the landed sprite and destroys
 * itself after 30 s.
 */
using UnityEngine;

public class Sugar2 : MonoBehaviour
{
    SpriteRenderer spriteRenderer;
    public Sprite sprite;
    Rigidbody2D rb;
    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        rb = transform.parent.GetComponent<Rigidbody2D>();
        // A parent x scale of -1 gives a force of -400, to the left.
        rb.AddForce(new Vector3(transform.parent.localScale.x * 400, 50,0));
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            rb.velocity = new Vector2(0, 0);
            Destroy(gameObject,30);
            spriteRenderer.sprite = sprite;
        }
    }
}
