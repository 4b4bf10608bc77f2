/*
 * Toothbrush King boss that alternates teleporting between the enemy manager's three points and
 * firing a stream of bubbles. Update turns the boss to face the player unless it is stunned. Both
 * attacks set isAttack, which is cleared when Idle starts again.
 */
using System.Collections;
using UnityEngine;

public class BossToothbrushKing : BossFather
{
    /// <summary>
    /// Teleport cursor: 1 means the next jump goes to point2.
    /// </summary>
    private int ran = 1;

    void Start()
    {
        StartEnemy();

        idleTime = 5f;//idle的等待时间
        max_index = 2;//当前带的最大攻击数
        attackAnimTimer = 0.83f;//设置伤害出现时间为动画10帧

        IDLE = "ToothbrushKing_idle";
        HURT = "ToothbrushKing_hurt";
        DIE = "ToothbrushKing_die";
        MOVE = "ToothbrushKing_attack1";
        ATTACK = "ToothbrushKing_attack2";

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
            Direction();
        }
    }
    /// <summary>
    /// 传送
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator BossIndexOne()
    {
        if (isDie)
        {
            yield break;
        }
        ChangeAnim(MOVE, 1);
        isAttack = true;

        GameManager.instance.Play(2, 3, 2.5f);//噩测时的声音
        yield return new WaitForSeconds(0.625f);

        //依次传送到三个点
        ran++;
        // ran is incremented first, so the jumps run point2, point3 (ran reset to 0), point1,
        // point2, and so on.
        if (ran == 1)
        {
            transform.position = enemyManager.point1.position;
        }
        else if (ran == 2)
        {
            transform.position = enemyManager.point2.position;
        }
        else
        {
            transform.position = enemyManager.point3.position;
            ran = 0;
        }

        yield return new WaitForSeconds(0.625f);
        yield return StartCoroutine(Idle());
    }




    /// <summary>
    /// 泡泡
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator BossIndexTwo()
    {
        if (isDie)
        {
            yield break;
        }
        ChangeAnim(ATTACK,1);
        isAttack = true;


        GameManager.instance.Play(2, 3, 2.5f);//噩测时的声音

        // Including the 0.67-second gaps before each of the five bubbles, the attack lasts about
        // 0.5 + 3.35 + 0.48 = 4.33 seconds.
        yield return new WaitForSeconds(0.5f);

        //持续产生5个泡泡
        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(0.67f);
            PaoPao();
        }

        yield return new WaitForSeconds(0.48f);
        //完成攻击后继续发呆
        yield return StartCoroutine(Idle());
    }
    private void PaoPao()
    {
        // Each bubble is spawned as a child with High and Force 100 and gets killTra as its
        // target.
        PaoPao paopao = Instantiate(bossBall[0], transform).GetComponent<PaoPao>();
        paopao.Power = power;
        paopao.High = 100;
        paopao.Force = 100;
        paopao.layer = layer;
        paopao.playerTra = killTra;
    }
}
