/*
 * Walks a sprite horizontally at 0.7 units per second. Spawned at x > 0, it keeps normal scale,
 * draws at sorting order 1 and moves left; otherwise it is mirrored, draws at order 2 and moves
 * right. It is destroyed after 30 seconds.
 */
using UnityEngine;

public class PeopleAI : MonoBehaviour
{
    float speed = 0.7f;
    SpriteRenderer sprite;
    void Start()
    {
        sprite = GetComponentInChildren<SpriteRenderer>();
        if (transform.position.x> 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
            sprite.sortingOrder = 1;
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
            sprite.sortingOrder = 2;
        }
        Destroy(gameObject, 30);
    }
    private void Update()
    {
        // The direction is read every frame from the scale sign chosen in Start.
        if (transform.localScale.x >0)
        {
            transform.position -= new Vector3(Time.deltaTime * speed, 0, 0);
        }
        else
        {
            transform.position += new Vector3(Time.deltaTime * speed, 0, 0);
        }
    }
}
