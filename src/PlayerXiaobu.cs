/*
 * Defines a playable character whose four actions follow one pattern. Each action refuses while
 * the character is dead or locked in an attack, and refuses with a tip if blue is below the cost.
 * Otherwise it calls the base action, starts the hitbox and lock timers, subtracts the cost and
 * sets the hitbox data. Start sets the costs to 10, 20 and 35, the slot numbers to 0 to 2, and the
 * animation names.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerXiaobu : PlayerFather {

    private void Start()
    {
        SetStart();

        skillOneBlue = 10;
        skillTwoBlue = 20;
        skillThreeBlue = 35;

        roomManager.one = 0;
        roomManager.two = 1;
        roomManager.three = 2;

        IDLE = "xiaobu_idle";
        MOVE = "xiaobu_move";
        ATTACK1 = "xiaobu_attack1";
        ATTACK2 = "xiaobu_attack2";
        SKILL1 = "xiaobu_skill1";
        SKILL2 = "xiaobu_skill2";
        SKILL3 = "xiaobu_skill3";
        DIE = "xiaobu_die";
        JUMP = "xiaobu_jump";
        JUMP2 = "xiaobu_jump2";
    }

    #region 角色技能A

    /// <summary>
    ///  技能A(普攻)
    /// </summary>
    public override void Attack()
    {
        if (isDie) return;
        if (isAttack) return;

        base.Attack();

        StartCoroutine(AttackTimer(attackColl.coll,0.30f,0.15f,0.15f));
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

        // The test is strict less-than, so blue equal to the cost is enough: with blue at 10,
        // skill one goes through and leaves 0.
        if (blue < skillOneBlue)
        {
            roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255),transform);
            return;
        }

        base.SkillOne();

        StartCoroutine(AttackTimer(skillOneColl.coll, 0.50f,0.15f,0.15f));
        StartCoroutine(AttackStopTimer(0.83f));
        blue -= skillOneBlue;

        skillOneColl.SetData(AttackHurt(2.3f), 200, 200, roit, 1, 0, 0f);
        // Invoke finds Sk1 by its name string, so renaming the method silently stops the sound.
        // The sound plays 0.3 s after the press.
        Invoke("Sk1", 0.3f);
    }

    public void Sk1()
    {
        GameManager.instance.PlayAudio(Pmaterial.skillAC[0]);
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

        StartCoroutine(AttackTimer(skillTwoColl.coll, 0.1f, 0.1f, 0.1f,3));
        StartCoroutine(AttackStopTimer(0.7f));
        blue -= skillTwoBlue;

        // Sets a push of 12 units along the facing given by the sign of localScale.x.
        moveVec.x = 12 * transform.localScale.x;

        skillTwoColl.SetData(AttackHurt(1), 80, 100, roit, 1f, 0, 0);

        GameManager.instance.PlayAudio(Pmaterial.skillAC[1]);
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

        StartCoroutine(AttackTimer(skillThreeColl.coll, 0.7f, 0.2f, 0.25f,3));
        StartCoroutine(AttackStopTimer(2.29f));

        blue -= skillThreeBlue;
        skillThreeBG.GetComponent<Image>().sprite = Pmaterial.SkillThreeBG;
        skillThreeBG.GetComponent<Animation>().Play();

        // This call passes the fixed 101 where the other skills pass roit.
        skillThreeColl.SetData(AttackHurt(1.8f), 0, 150, 101, 1, 0, 0);
        GameManager.instance.PlayAudio(Pmaterial.skillAC[2],2.68f);

    }

    #endregion
}
