/*
 * Fire projectile whose trigger hits call Attack with false instead of true.
 */
using UnityEngine;

public class QiyeFire : EnemyBallFather
{
    //2021.7.21 三爷 离子魔杖 火团技能
    protected override void Start()
    {
        base.Start();
        

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Attack(collision, false);
    }
}
