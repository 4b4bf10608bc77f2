/*
 * Defines a playable character whose second skill is a burst of three pushes and whose third skill
 * is a barrage of spawned objects. Start sets the costs to 10, 15 and 40, the slot numbers to 15
 * to 17, hurtAS, and the animation names. The skills run coroutines next to their lock timers, so
 * the timing inside each coroutine must fit within its lock. Each action first checks the dead and
 * lock flags, then checks blue against its cost.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerYifei : PlayerFather {

    #region 角色属性

    /// <summary>
    /// 赋值
    /// </summary>
    private void Start()
    {
        SetStart();

        skillOneBlue = 10;
        skillTwoBlue = 15;
        skillThreeBlue = 40;

        roomManager.one = 15;
        roomManager.two = 16;
        roomManager.three = 17;

        hurtAS = 4;

        IDLE = "yifei_idle";
        MOVE = "yifei_move";
        ATTACK1 = "yifei_attack1";
        ATTACK2 = "yifei_attack2";
        SKILL1 = "yifei_skill1";
        SKILL2 = "yifei_skill2";
        SKILL3 = "yifei_skill3";
        DIE = "yifei_die";
        JUMP = "yifei_jump";
        JUMP2 = "yifei_jump2";
    }
    #endregion

    #region 角色技能A

    /// <summary>
    ///  技能A(普攻)
    /// </summary>
    public override void Attack()
    {
        if (isDie) return;
        if (isAttack) return;

        base.Attack();

        StartCoroutine(AttackTimer(attackColl.coll,0.25f,0.15f,0.15f));
        StartCoroutine(AttackStopTimer(0.5f));
    }

    #endregion

    #region 角色技能B

    /// <summary>
    /// sk1
    /// </summary>
    public override void SkillOne()
    {
        if (isDie) return;
        if (isAttack) return;
        if (blue < skillOneBlue)
        {
            roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255), transform);
            return;
        }
        base.SkillOne();

        StartCoroutine(AttackTimer(skillOneColl.coll, 0.33f, 0.15f, 0.15f));
        StartCoroutine(AttackStopTimer(0.58f));
        blue -= skillOneBlue;

        skillOneColl.SetData(AttackHurt(2), 50, 400, roit, 1, 0, 0);
        GameManager.instance.PlayAudio(Pmaterial.skillAC[0]);
        // Random.Range with int arguments excludes the upper bound, so this picks 1 or 2.
        GameManager.instance.Play(Random.Range(1, 3),1);
    }

    #endregion
    #region 角色技能C

    /// <summary>
    /// skill2
    /// </summary>
    /// 
    public override void SkillTwo()
    {
        if (isDie) return;
        if (isAttack) return;

        if (blue < skillTwoBlue)
        {
            roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255), transform);
            return;
        }
        base.SkillTwo();

        StartCoroutine(AttackTimer(skillTwoColl.coll, 0.25f,0.15f,0.15f,3));
        StartCoroutine(AttackStopTimer(1.25f));
        blue -= skillTwoBlue;
        // SkTwo runs at the same time as the 1.25 s lock, and its pushes land at 0, 0.4 and 0.8 s.
        StartCoroutine(SkTwo());

        skillTwoColl.SetData(AttackHurt(1.3f), 80, 100, roit,1f, 0, 0);
    }
    IEnumerator SkTwo()
    {
        // Facing is read again at each push, so turning between pushes changes the direction of
        // the later pushes.
        rb.AddForce(new Vector2(120 * transform.localScale.x, 0));
        GameManager.instance.PlayAudio(Pmaterial.skillAC[1]);
        GameManager.instance.Play(Random.Range(1, 3), 1);

        yield return new WaitForSeconds(0.4f);
        GameManager.instance.PlayAudio(Pmaterial.skillAC[1]);
        GameManager.instance.Play(Random.Range(1, 3), 1);
        rb.AddForce(new Vector2(120 * transform.localScale.x, 0));

        yield return new WaitForSeconds(0.4f);
        rb.AddForce(new Vector2(120 * transform.localScale.x, 0));
        GameManager.instance.PlayAudio(Pmaterial.skillAC[1]);
        GameManager.instance.Play(Random.Range(1, 3), 1);
    }

    #endregion
    #region 角色技能D

    /// <summary>
    /// skillthree
    /// </summary>
    public override void SkillThree()
    {
        if (isDie) return;
        if (isAttack) return;

        if (blue < skillThreeBlue)
        {
            roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255), transform);
            return;
        }
        base.SkillThree();

        // This skill starts no hitbox timer, so all of its damage comes from the objects that
        // SkThree spawns.
        StartCoroutine(SkThree());
        StartCoroutine(AttackStopTimer(3f));
        blue -= skillThreeBlue;
        skillThreeBG.GetComponent<Image>().sprite = Pmaterial.SkillThreeBG;
        skillThreeBG.GetComponent<Animation>().Play();
        GameManager.instance.PlayAudio(Pmaterial.skillAC[2],3.2f);

    }
    IEnumerator SkThree()
    {
        // Seven waves come 0.3 s apart. The first arrives after 0.3 s and the last at 2.1 s,
        // inside the 3 s lock.
        for (int i = 0; i < 7; i++)
        {
            yield return new WaitForSeconds(0.3f);
            GameManager.instance.Play(17, 4);
            // Each wave spawns seven objects as children of the player, 49 in all, with each one
            // given 0.7 of attack damage.
            for (int j = 0; j < 7; j++)
            {
                Instantiate(Pmaterial.PlayerBall[0], transform).GetComponent<YifeiSkThree>()
                    .SetData(AttackHurt(0.7f), 40, 40, roit, 1, 0, 0);
            }
        }
    }
    #endregion
}
