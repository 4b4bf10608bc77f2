/*
 * Tiger boss that alternates a 7-second chase and a roar. Update runs EnemyMoveAI only while
 * attackBool is set, and BossIndexOne sets it for the duration of the chase. The roar enables the
 * child roar collider for 0.15 seconds while isAttack makes the boss resist hits. Children 1 and 2
 * must hold the roar and attack colliders.
 */
using System.Collections;
using UnityEngine;

public class BossTiger : BossFather
{
    private readonly string PAOXIAO = "tiger_attack";

    private Collider2D paoxiaoColl;
    public bool attackBool;

    void Start()                                
    {
        StartEnemy();
        paoxiaoColl = transform.GetChild(1).GetComponent<Collider2D>();
        // coll is replaced by the collider on child 2, which AttackTimer switches on briefly.
        coll = transform.GetChild(2).GetComponent<Collider2D>();
        //攻击贴脸范围
        fallowX = 2;
        attackX = 2;
        attackY = 2;


        idleTime = 2f;//idle的等待时间
        max_index = 2;//当前带的最大攻击数
        attackAnimTimer = 0.83f;//设置伤害出现时间为动画10帧

        IDLE = "tiger_idle";
        HURT = "tiger_hurt";
        DIE = "tiger_die";
        MOVE = "tiger_move";
        ATTACK = "tiger_attack2";

        StartCoroutine(Idle());
    }

    private void Update()
    {
        if (isDizzy)
        {
            DizzyLive();
        }
        else
        {
            if(attackBool)
            EnemyMoveAI();
        }
    }

    protected override IEnumerator AttackTimer()
    {
        GameManager.instance.Play(3, 3, 1);
        yield return new WaitForSeconds(0.5f);
        // The attack collider comes on 0.5 seconds after the sound and stays on for 0.16 seconds.
        coll.enabled = true;
        yield return new WaitForSeconds(0.16f);
        coll.enabled = false;
    }
    //跟踪玩家 持续时间稍微长一些
    protected override IEnumerator BossIndexOne()
    {
        if (isDie)
        {
            yield break;
        }
        attackBool = true;
        ChangeAnim(MOVE, -1);
        yield return new WaitForSeconds(7);
        attackBool = false;
        yield return StartCoroutine(Idle());
    }

    // 咆哮攻击
    protected override IEnumerator BossIndexTwo()
    {
        if (isDie)
        {
            yield break;
        }
        ChangeAnim(PAOXIAO, 1);
        isAttack = true;

        GameManager.instance.Play(4, 3, 2);//噩测时的声音

        yield return new WaitForSeconds(0.5f);

        paoxiaoColl.enabled = true;
        yield return new WaitForSeconds(0.15f);
        paoxiaoColl.enabled = false;

        yield return new WaitForSeconds(1);
        isAttack = false;
        yield return StartCoroutine(Idle());
    }
    protected override void DizzyStopSkill()
    {
        base.DizzyStopSkill();
        // Clearing attackBool stops Update from running EnemyMoveAI during and after the stun.
        attackBool = false;
    }
}
