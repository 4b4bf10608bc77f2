/*
 * Jumping melee enemy: Update runs EnemyJumpAI instead of walking, MOVE reuses the idle animation,
 * and each attack turns the hitbox on from 0.5 s to 0.67 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyPumpkin : EnemyFather
{

    void Start()
    {
        StartEnemy();
        attackAnimTimer = 0.75f;
        IDLE = "Pumpkin_idle";
        MOVE = "Pumpkin_idle";
        ATTACK = "Pumpkin_attack";
        HURT = "Pumpkin_hurt";
        DIE = "Pumpkin_die";
    }
    public override void Update()
    {
        if (isDizzy) { DizzyLive(); return; }
        EnemyJumpAI();
    }
    protected override IEnumerator AttackTimer()
    {
        yield return new WaitForSeconds(0.5f);
        coll.enabled = true;
        yield return new WaitForSeconds(0.17f);
        coll.enabled = false;
    }
}
