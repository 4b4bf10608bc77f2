/*
 * Treasure projectile that leaves its parent, sets lv-scaled stun time and damage on its
 * PlayerAttackFather, and hands every trigger contact to that attack.
 */
using UnityEngine;

public class Sugar : TreasureFather
{
    PlayerAttackFather paf;
    private void Awake()
    {
        cd = 12;
        this.transform.parent = null;
    }
    void Start()
    {
        
        paf = GetComponent<PlayerAttackFather>();
        // At lv 5 the stun lasts 1 + 2 = 3 seconds.
        paf.dizzyTime = 1+lv/2.5f;
        paf.Hurt = player.AttackHurt(1 + lv*0.03f);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        paf.Attack(collision, true);
    }
}
