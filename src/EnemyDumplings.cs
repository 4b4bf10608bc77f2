/*
 * Melee enemy whose attack turns on the hitbox collider from StartEnemy between 0.25 s and 0.42 s
 * into the 0.67 s attack animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyDumplings : EnemyFather
{
    void Start()
    {
        StartEnemy();
        attackAnimTimer = 0.67f;
        IDLE = "Dumplings_idle";
        MOVE = "Dumplings_move";
        ATTACK = "Dumplings_attack";
        HURT = "Dumplings_hurt";
        DIE = "Dumplings_die";
    }

    protected override IEnumerator AttackTimer()
    {
        yield return new WaitForSeconds(0.25f);
        coll.enabled = true;
        yield return new WaitForSeconds(0.17f);
        coll.enabled = false;
    }

}
