/*
 * Pepper King boss that cycles through three attacks: a jump toward the player, a single pepper
 * projectile, and two bursts of red envelopes. Update turns the boss to face the player every
 * frame unless it is stunned. Each attack gives its spawned objects the boss's power, and the
 * layer where used, then returns to Idle.
 */
using System.Collections;
using UnityEngine;

public class BossPepperKing : BossFather
{

    void Start()
    {
        StartEnemy();
        StartCoroutine(Idle());

        jumpForce = 500;
        idleTime = 3f;
        max_index = 3;//当前带的最大攻击数
        attackAnimTimer = 0.83f;//设置伤害出现时间为动画10帧

        IDLE = "PapperKing_idle";
        HURT = "PapperKing_hurt";
        DIE = "PapperKing_die";
        MOVE = "PapperKing_attack1";
        ATTACK = "PapperKing_attack2";

    }
    private void Update()
    {
        if (isDizzy)
        {
            DizzyLive();
        }
        else
        {
            Direction();
        }
    }
    //跳跃冲击人
    protected override IEnumerator BossIndexOne()
    {
        if (isDie)
        {
            yield break;
        }
        abs = new Vector3(killTra.position.x - transform.position.x,
               killTra.position.y - transform.position.y, 1);
        // Only a horizontal offset beyond 0.5 starts a jump. Within ±0.5, for example at x 0.3,
        // the boss just waits 1.5 seconds.
        if (abs.x > 0.5f)
        {
            EnemyJump(1, 1, 1);
        }
        else if (abs.x < -0.5f)
        {
            EnemyJump(1, -1, -1);
        }

        yield return new WaitForSeconds(1.5f);
        yield return StartCoroutine(Idle());
    }
    //发射一个辣椒
    protected override IEnumerator BossIndexTwo()
    {
        if (isDie)
        {
            yield break;
        }
        ChangeAnim(MOVE,1);
        isAttack = true;
        Direction();

        GameManager.instance.Play(0, 3, 1);//噩测时的声音
        // The pepper is spawned as a child of the boss, so it starts at the boss's position.
        GameObject ball = Instantiate(bossBall[0], transform);
        ball.GetComponent<Pepper>().Power = power;
        ball.GetComponent<Pepper>().layer = layer;
        yield return new WaitForSeconds(1);
        yield return StartCoroutine(Idle());
    }

    //延后再生成红包
    protected override IEnumerator BossIndexThree()
    {
        if (isDie)
        {
            yield break;
        }
        ChangeAnim(ATTACK,1);
        isAttack = true;
        Direction();

        GameManager.instance.Play(0, 3, 1);//噩测时的声音

        yield return new WaitForSeconds(0.486f);
        RenerateRed();

        yield return new WaitForSeconds(0.486f);
        RenerateRed();

        yield return new WaitForSeconds(0.486f);
        //完成攻击后继续发呆
        yield return StartCoroutine(Idle());
    }
    private void RenerateRed()
    {
        // i runs from 0 through 10, so each call spawns 11 envelopes, 22 per attack, all with High
        // 0 and Force 100.
        for (int i = 0; i <= 10; i++)
        {
            GameObject red = Instantiate(bossBall[1], transform);
            red.GetComponent<Redenvelopes>().Power = power;
            red.GetComponent<Redenvelopes>().High = 0;
            red.GetComponent<Redenvelopes>().Force = 100;
        }
    }
}
