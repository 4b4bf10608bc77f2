/*
 * Lunging melee enemy: 0.33 s into the attack it pushes forward with force 300 along its facing,
 * then the hitbox is on from about 0.58 s to 0.84 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyPen : EnemyFather
{
    void Start()
    {
        StartEnemy();
        attackAnimTimer = 1.33f;
        IDLE = "pen_idle";
        MOVE = "pen_move";
        ATTACK = "pen_attack";
        HURT = "pen_hurt";
        DIE = "pen_die";
    }

    protected override IEnumerator AttackTimer()
    {
        yield return new WaitForSeconds(0.33f);
        rb.AddForce(new Vector2(300 * transform.localScale.x, 0));
        yield return new WaitForSeconds(0.253f);
        coll.enabled = true;
        yield return new WaitForSeconds(0.253f);
        coll.enabled = false;
    }
}
