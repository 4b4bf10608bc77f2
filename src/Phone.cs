/*
 * Treasure that leaves its parent, waits 0.7 s, then launches pigCount pig projectiles as its own
 * children toward the side it faces. Each pig deals player.AttackHurt(Mult). The phone destroys
 * itself at 1.708 s.
 */
using UnityEngine;

public class Phone : TreasureFather
{
    public int pigCount;
    public float Mult;
    public bool ToRight=true;
    public GameObject Pig;
    private void Awake()
    {
        cd = 30;
        this.transform.parent = null;
    }
    private void Start()
    {
        // At lv 10 this gives 3 + 2 = 5 pigs and a multiplier of 0.6 + 0.4 = 1.0.
        pigCount = 3 + (int)(lv / 5);
        Mult = 0.6f + lv * 0.04f;
        // Only an x scale of exactly -1 makes the pigs fly left.
        if (transform.localScale.x == -1)
        {
            ToRight = false;
        }
        Destroy(gameObject,1.708f);
        Invoke("PigGo",0.7f);
    }

    void Update()
    {
        
    }
    public void PigGo()
    {
        for (int i = 0; i < pigCount; i++)
        {
            GameObject pig = Instantiate(Pig, transform);
            pig.GetComponent<PlayerAttackFather>().Hurt = player.AttackHurt(Mult);
            // Random.Range with int arguments leaves out the maximum, so speed is 2 to 5 and each
            // force component stays below its upper bound.
            pig.GetComponent<PlayerBall>().speed = Random.Range(2, 6);
            if (ToRight)
                pig.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(0, 100), Random.Range(100, 250)));
            else
                pig.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-100, 0), Random.Range(100, 250)));
            Destroy(pig, 3f);
        }
    }
}
