/*
 * Melee enemy whose hitbox is on from 0.17 s to 0.34 s into each attack; 15/30 gives a 0.5 s
 * attack animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyShoes : EnemyFather
{
    void Start()
    {
        StartEnemy();
        attackAnimTimer = (float)15 / 30;
        IDLE = "Shoes_idle";
        MOVE = "Shoes_move";
        ATTACK = "Shoes_attack";
        HURT = "Shoes_hurt";
        DIE = "Shoes_die";
    }

    protected override IEnumerator AttackTimer()
    {
        yield return new WaitForSeconds(0.17f);
        coll.enabled = true;
        yield return new WaitForSeconds(0.17f);
        coll.enabled = false;
    }
}
