/*
 * Enemy projectile that rises for one second and then launches once toward the player at speed 7.
 * It is destroyed after five seconds, or as soon as its owner is gone. Hits are passed to the base
 * class's Attack.
 */
using UnityEngine;

public class Pepper : EnemyBallFather
{
    float upSpeed = 1;
    float upTime = 1;
    bool canGo = true;
    public Vector3 abs;
    public Transform playerTra;
    public float t;
    protected Rigidbody2D rb;
    protected override void Start()
    {
        base.Start();
        playerTra = GameObject.FindWithTag("Player").transform;
        rb = GetComponent<Rigidbody2D>();
        // The lifetime counts from spawn, so the flight after launch lasts about four seconds.
        Destroy(gameObject, 5);
        abs = new Vector3(playerTra.position.x - transform.position.x,
            playerTra.position.y - transform.position.y, 0);
    }

    protected override void Update() 
    {
        if (parent == null)
        { 
            Destroy(gameObject);
        }
            
        upTime -= Time.deltaTime;
        // canGo makes the launch happen only once. Afterwards neither branch runs, so the rigidbody
        // velocity alone moves it.
        if (upTime <= 0 && canGo)
        {
            Go();
            canGo = false;
        }
        else if(upTime > 0)
        {
            // While rising it moves up at upSpeed, which is 1 unit per second.
            transform.position = transform.position + Vector3.up * Time.deltaTime * upSpeed;
        }
    }

    public void Go()
    {
        // The direction is computed again at launch, so the shot aims at where the player is after
        // the rise, not where they were at Start.
        abs = new Vector3(playerTra.position.x - transform.position.x,
            playerTra.position.y - transform.position.y, 0).normalized;
        rb.velocity = new Vector2(abs.x * 7, abs.y * 7);
        float angle = Mathf.Atan2(abs.y, abs.x) * Mathf.Rad2Deg;

        // Both branches apply the same rotation, but a left-facing shot also flips its x scale.
        // Aiming straight left gives an angle of 180 and an x scale of -1.
        if(abs.x>0)
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        else
        {
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            transform.localScale = new Vector3(-1, 1, 1);
        }
            
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Attack(collision, true);
    }

    

  
}
