/*
 * Temporary treasure that leaves its parent and lives for 3 + lv/2.5 seconds before it plays
 * "leave" and is destroyed. While it lives, each time the player enters its trigger the player
 * gains blue energy and a tip text appears.
 */
using UnityEngine;

public class Chair : TreasureFather
{
    public int blueCount;
    public float liveTime;
    Animator anim;
    ManagerFather roomManager;
    private void Awake()
    {
        cd = 35;
        this.transform.parent = null;
    }
    private void Start()
    {
        roomManager = GameObject.Find("GameManager").GetComponent<ManagerFather>();
        anim = GetComponent<Animator>();
        // At lv 5, blueCount is 3 + (int)2.5 = 5 and liveTime is 3 + 2 = 5 seconds.
        blueCount = 3 + (int)(lv / 2);
        liveTime = 3 + lv / 2.5f;
    }

    void Update()
    {
        if(liveTime>0)
            liveTime -= Time.deltaTime;
        else
        {
            anim.SetTrigger("leave");
            Destroy(gameObject, 0.708f);
            // Resetting liveTime stops the leave trigger and Destroy from repeating every frame
            // during the 0.708 s delay.
            liveTime = 5;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            player.blue += blueCount;
            roomManager.TipText("能量+" + blueCount.ToString(),new Color(0, 175 / 255f, 200 / 255f),player.transform);
        }
    }
}
