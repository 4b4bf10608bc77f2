using UnityEngine;

/// <summary>
/// The lucky-star bracelet: for 3 + lv/2.5 s, enemy projectiles that reach the hero are removed
/// without hurting it.
/// </summary>
public class LuckyStar : TreasureFather
{
    public float liveTime;
    private void Awake()
    {
        cd = 30;
    }
    private void Start()
    {
        liveTime = 3 + lv / 2.5f;
    }
    void Update()
    {
        liveTime -= Time.deltaTime;
        if (liveTime <= 0)
            Destroy(gameObject);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<EnemyBallFather>() != null)
            Destroy(collision.gameObject);
    }
}
