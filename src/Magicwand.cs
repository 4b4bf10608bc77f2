/*
 * Temporary treasure that adds 10 + 1.5·lv to the player's roit on Start and takes the same amount
 * back when it is destroyed after 5 + lv seconds.
 */
using UnityEngine;

public class Magicwand : TreasureFather
{
    public int roitCount;
    public float liveTime;
    private void Awake()
    {
        cd = 35;
    }
    private void Start()
    {
        // At lv 3 this is (int)14.5 = 14.
        roitCount = (int)(10 + lv * 1.5f);
        liveTime = 5 + lv;
        player.roit+= roitCount;
    }
    void Update()
    {
        if (liveTime > 0)
            liveTime -= Time.deltaTime;
        else
            Destroy(gameObject);
    }
    private void OnDestroy()
    {
        player.roit -= roitCount;
    }
}
