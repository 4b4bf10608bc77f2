/*
 * Ranged enemy with an 8-unit window and a 5 s cooldown that lobs a BeerBall from point 0.75 s
 * into each attack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBeer : EnemyFather
{
    public Transform point;
    void Start()
    {
        StartEnemy();
        attackAnimTimer = 1.17f;

        IDLE = "beer_idle";
        MOVE = "beer_move";
        ATTACK = "beer_attack";
        HURT = "beer_hurt";
        DIE = "beer_die";

        fallowX = 8;
        attackX = 8;
        attackY = 8;
        attackCD = 5f;
    }
    protected override IEnumerator AttackTimer()
    {
        yield return new WaitForSeconds(0.75f);
        BeerBall a = Instantiate<GameObject>(enemyBall, point).GetComponent<BeerBall>();
        a.layer = layer;
        a.Power = power;
        // These can be set after Instantiate because BeerBall first reads them in its Start, which
        // runs later; pointB's position is taken at that moment.
        a.pointA = point;
        a.pointB = killTra;
    }
}
