/*
 * Virus King boss that cycles through a random drift, a diagonal charge toward the player, and two
 * volleys of shotgun balls. While isMove is set, Update writes velocity from dir every frame; each
 * move attack sets isMove for a fixed time and then clears it. A stun clears isMove too.
 */
using System.Collections;
using UnityEngine;

public class BossVirusKing : BossFather
{
    private Vector2 dir;
    void Start()
    {
        StartEnemy();

        // idleTime is not set here, so the base value of 1 second is used.
        max_index = 3;//当前带的最大攻击数
        attackAnimTimer = 0.83f;//设置伤害出现时间为动画10帧

        IDLE = "VirusKing_idle";
        HURT = "VirusKing_hurt";
        DIE = "VirusKing_die";
        ATTACK = "VirusKing_attack";

        StartCoroutine(Idle());
    }
    private void Update()
    {
        if (isDizzy)
        {
            DizzyLive();
        }
        else if(isMove)
        {
            // dir is not normalized, so its length scales the speed: dir (2, -1) gives a velocity
            // of (2·moveSpeed, −moveSpeed).
            rb.velocity = new Vector2(moveSpeed*dir.x,moveSpeed* dir.y);
        }
    }

    protected override IEnumerator BossIndexOne()
    {
        if (isDie)
        {
            yield break;
        }
        // The integer Random.Range(-2, 3) returns −2 to 2 for each axis, so dir can be (0, 0) and
        // the boss then stays still for 2 seconds.
        Direction();

        //使用随机方向
        dir = new Vector2(Random.Range(-2,3), Random.Range(-2, 3));
        isMove = true;
        yield return new WaitForSeconds(2);
        isMove = false;
        yield return StartCoroutine(Idle());
    }

    protected override IEnumerator BossIndexTwo()
    {
        if (isDie)
        {
            yield break;
        }
        Direction();
        //获取到玩家方向
        if (abs.x >= 0)
        {
            if (abs.y >= 0)
            {
                dir = new Vector2(1, 1);
            }
            else
            {
                dir = new Vector2(1, -1);
            }
        }
        else
        {
            if (abs.y >= 0)
            {
                dir = new Vector2(-1, 1);
            }
            else
            {
                dir = new Vector2(-1, -1);
            }
        }
        isMove = true;
        yield return new WaitForSeconds(2.5f);
        isMove = false;
        yield return StartCoroutine(Idle());
    }

    protected override IEnumerator BossIndexThree()
    {

        if (isDie)
        {
            yield break;
        }
        ChangeAnim(ATTACK,2);
        isAttack = true;
        Direction();

        GameManager.instance.Play(1,3,0.5f);
        // The first volley has 8 balls and the second, 0.83 seconds later, has 10; every ball gets
        // the boss's power and a liveTime of 10.
        for (int i = 0; i < 8; i++)
        {
            GameObject ball = Instantiate(bossBall[0], transform);
            ball.GetComponent<ShotgunEnemyBall>().Power = power;
            ball.GetComponent<ShotgunEnemyBall>().liveTime = 10;
        }
        yield return new WaitForSeconds(0.83f);

        GameManager.instance.Play(1, 3, 0.5f);
        for (int i = 0; i < 10; i++)
        {
            GameObject ball = Instantiate(bossBall[0], transform);
            ball.GetComponent<ShotgunEnemyBall>().Power = power;
            ball.GetComponent<ShotgunEnemyBall>().liveTime = 10;
        }

        yield return new WaitForSeconds(0.83f);
        yield return StartCoroutine(Idle());
    }

    protected override void DizzyStopSkill()
    {
        base.DizzyStopSkill();
        // Clearing isMove stops Update from steering the boss after the stun.
        isMove = false;
    }
}
