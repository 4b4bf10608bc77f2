/*
 * Melee enemy that switches its hitbox collider on from 0.25 s to 0.42 s into each attack, while
 * the attack animation lasts 0.67 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyPillow : EnemyFather
{
    void Start()
    {
        StartEnemy();
        attackAnimTimer = 0.67f;
        IDLE = "Pillow_idle";
        MOVE = "Pillow_move";
        ATTACK = "Pillow_attack";
        HURT = "Pillow_hurt";
        DIE = "Pillow_die";
    }

    protected override IEnumerator AttackTimer()
    {
        yield return new WaitForSeconds(0.25f);
        coll.enabled = true;
        yield return new WaitForSeconds(0.17f);
        coll.enabled = false;
    }
}
