/*
 * Moving player attack that detaches from its spawner, enters from a fixed map edge chosen by the
 * sign of its x scale, plays a sound, and slides across each frame until its lifetime ends,
 * damaging anything entering its trigger.
 */
using UnityEngine;

public class Excavator : PlayerAttackFather
{
    public AudioClip au;
    public float speed = 10f;

    private void Awake()
    {
        // Detaching in Awake, before Start sets world positions, keeps the spawner's transform
        // from moving it.
        transform.parent = null;

    }
    public override void Start()
    {
        base.Start();
        // Scale 0.8 starts at x = -28 and goes right; -0.8 starts at x = 28 and goes left; any
        // other scale is neither placed nor moved.
        if (transform.localScale.x == 0.8f)
        {
            transform.position = new Vector3(-28f, -0.8f, 0f);
        }
        else if (transform.localScale.x == -0.8f)
        {
            transform.position = new Vector3(28f,- 0.8f, 0f);
        }
        GameManager.instance.PlayAudio(au, 9, false);
    }
    public void Update()
    {
        DestoryTimeLive();
        if (transform.localScale.x == 0.8f)
        {
            transform.position += Vector3.right * Time.deltaTime * speed;
        }
        else if (transform.localScale.x == -0.8f)
        {
            transform.position += Vector3.left * Time.deltaTime * speed;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Attack(collision);
    }
}
