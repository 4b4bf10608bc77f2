/*
 * Defines a playable character whose attack fires a pair of balls from two child points, whose
 * first skill spawns a freestanding object on an eight-second cooldown, and whose second skill
 * drops a row of balls. Start finds the left and right children by name and sets the costs to 20,
 * 25 and 30, hurtAS, the slot numbers 24 to 26, and the animation names. The coroutines delay the
 * spawns behind the animations. The first skill, unlike the rest, makes no base call and starts no
 * lock.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerYouyou : PlayerFather
{
    /// <summary>
    /// Starts at -10 so that the first cast passes: at Time.time 0 the gap is 10 s, which is over
    /// the 8 s limit.
    /// </summary>
    float skoneTimer = -10;

    Transform left;
    Transform right;

    private void Start()
    {
        SetStart();
        // Found by name, so renaming these children in the prefab makes the attack spawn fail.
        left = transform.Find("left");
        right = transform.Find("right");

        skillOneBlue = 20;
        skillTwoBlue = 25;
        skillThreeBlue = 30;

        hurtAS = 4;

        roomManager.one = 24;
        roomManager.two = 25;
        roomManager.three = 26;

        IDLE = "youyou_idle";
        MOVE = "youyou_move";
        ATTACK1 = "youyou_attack";
        ATTACK2 = "youyou_attack";
        SKILL1 = "youyou_skill1";
        SKILL2 = "youyou_skill2";
        SKILL3 = "youyou_skill3";
        DIE = "youyou_die";
        JUMP = "youyou_jump";
        JUMP2 = "youyou_jump2";
    }

    #region 角色技能A

    /// <summary>
    ///  攻击
    /// </summary>
    public override void Attack()
    {
        if (isDie) return;
        if (isAttack) return;
        base.Attack();
        GameManager.instance.PlayAudio(Pmaterial.skillAC[3]);
        StartCoroutine(AttackStopTimer(0.83f));
        StartCoroutine(CreateBall());

    }

    IEnumerator CreateBall()
    {
        yield return new WaitForSeconds(0.4f);
        GameObject ball1 = Instantiate(Pmaterial.PlayerBall[0], left);
        ball1.GetComponent<PlayerBall>().SetData(AttackHurt(1), 100, 100, roit, 1, 0, 0);
        // Both balls take their direction from the sign of localScale.x, read 0.4 s after the
        // press.
        ball1.GetComponent<PlayerBall>().ToRight = transform.localScale.x > 0;

        GameObject ball2 = Instantiate(Pmaterial.PlayerBall[0], right);
        ball2.GetComponent<PlayerBall>().SetData(AttackHurt(1), 100, 100, roit, 1, 0, 0);
        ball2.GetComponent<PlayerBall>().ToRight = transform.localScale.x > 0;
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

        // The cooldown counts from the last successful cast: a cast at 20 s is followed by
        // refusals until 28 s. The blue check comes first.
        if (Time.time - skoneTimer < 8)
        {
            roomManager.TipText("8秒内只能释放一次", new Vector4(255, 255, 255, 255), transform);
            return;
        }

        GameObject ball = Instantiate(Pmaterial.PlayerBall[1], transform);
        // The object is detached from the player so that it stays where it was cast. It then gets
        // this character's roomManager.
        ball.transform.parent = null;
        ball.GetComponent<YouyouSkOne>().roomManager = roomManager;
        blue -= skillOneBlue;
        GameManager.instance.PlayAudio(Pmaterial.skillAC[0], 5f);
        // The timestamp is set only on success, so refused casts don't restart the cooldown.
        skoneTimer = Time.time;
    }
    #endregion
    #region 角色技能C

    /// <summary>
    /// skill2
    /// </summary>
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

        StartCoroutine(AttackStopTimer(1.42f));
        blue -= skillTwoBlue;
        StartCoroutine(SkTwo());
        GameManager.instance.PlayAudio(Pmaterial.skillAC[1], 2.5f);
    }

    IEnumerator SkTwo()
    {
        yield return new WaitForSeconds(0.583f);
        // posi is increased before each use, so the offsets run 1.6, 2.6 up to 7.6 units along the
        // facing, all 10 units above the player.
        float posi = 0.6f;
        for (int i = 0; i < 7; i++)
        {
            GameObject ball = Instantiate(Pmaterial.PlayerBall[2], transform);
            // Each ball is detached before it is moved, so the row does not follow the player.
            ball.transform.parent = null;
            posi++;
            ball.transform.position = ball.transform.position + new Vector3(posi * transform.localScale.x, 10, 0);
            ball.GetComponent<PlayerAttackFather>().SetData(AttackHurt(0.75f), 100, 100, roit, 3f, 0, 0);
        }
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

        StartCoroutine(AttackStopTimer(2));
        // The data is set before AttackTimer starts, and this call uses the fixed 101 in place of
        // roit.
        skillThreeColl.SetData(AttackHurt(3.3f), 150, 150, 101, 1, 0, 0);
        StartCoroutine(AttackTimer(skillThreeColl.coll, 1.2f, 0.15f, 0.15f));
        blue -= skillThreeBlue;
        skillThreeBG.GetComponent<Image>().sprite = Pmaterial.SkillThreeBG;
        skillThreeBG.GetComponent<Animation>().Play();
        GameManager.instance.PlayAudio(Pmaterial.skillAC[2], 2f);
    }

    #endregion
}
