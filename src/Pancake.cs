using System.Collections;
using UnityEngine;

/// <summary>
/// The deluxe pancake: heals 10 + lv*5 % of max health, in three parts over 3 s.
/// </summary>
public class Pancake : TreasureFather
{
    private void Awake()
    {
        cd = 90;
    }
    private void Start()
    {
        StartCoroutine(Heal());
    }
    IEnumerator Heal()
    {
        int part = (int)(player.health_max * (10 + lv * 5) / 100 / 3);
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForSeconds(1);
            player.health += part;
            player.roomManager.TipText("血量+" + part, Color.green, player.transform);
        }
        Destroy(gameObject);
    }
}
