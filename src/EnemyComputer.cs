/*
 * Ranged enemy that, 0.33 s into each attack, launches a RigibodyEnemyBall with force (350 times
 * facing, 200) and destroys it after 2 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyComputer : EnemyFather
{
    void Start()
    {
        StartEnemy();
        attackAnimTimer = 0.67f;
        IDLE = "computer_idle";
        MOVE = "computer_move";
        ATTACK = "computer_attack";
        HURT = "computer_hurt";
        DIE = "computer_die";

        fallowX = 4;
        attackX = 4;
        attackY = 2;
    }

    protected override IEnumerator AttackTimer()
    {
        yield return new WaitForSeconds(0.33f);
        GameObject a = Instantiate<GameObject>(enemyBall, transform);
        a.GetComponent<RigibodyEnemyBall>().Power = power;
        a.GetComponent<RigibodyEnemyBall>().layer = layer;
        // localScale.x is 1 or -1, so the shot goes the way the enemy faces.
        a.GetComponent<Rigidbody2D>().AddForce(new Vector2(350 * transform.localScale.x, 200));
        Destroy(a, 2f);
    }
}
