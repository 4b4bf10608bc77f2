/*
 * Defines a playable character whose plain attack throws a ball and whose three skills use
 * hitboxes. Start sets the costs to 15, 15 and 30, the slot numbers to 18 to 20, and the animation
 * names, with both attack steps on the same clip. Attack spawns its ball later through At. Each
 * skill checks the dead and lock flags, then checks blue against its cost, before the base call,
 * the hitbox and lock timers, the cost and the hitbox data.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerXiaoxian : PlayerFather {

    private void Start()
    {
        SetStart();

        skillOneBlue = 15;
        skillTwoBlue = 15;
        skillThreeBlue = 30;

        roomManager.one = 18;
        roomManager.two = 19;
        roomManager.three = 20;

        IDLE = "xiaoxian_idle";
        MOVE = "xiaoxian_move";
        ATTACK1 = "xiaoxian_attack";
        // This is the same clip as ATTACK1, so both attack steps play one animation.
        ATTACK2 = "xiaoxian_attack";
        SKILL1 = "xiaoxian_skill1";
        SKILL2 = "xiaoxian_skill2";
        SKILL3 = "xiaoxian_skill3";
        DIE = "xiaoxian_die";
        JUMP = "xiaoxian_jump";
        JUMP2 = "xiaoxian_jump2";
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

        // At is called by its name string 0.3 s after the press, so renaming it breaks the attack
        // without a compile error.
        Invoke("At", 0.3f);
        StartCoroutine(AttackStopTimer(0.5f));
    }
    public void At()
    {
        // The ball is spawned as a child of the player, so it starts at the player's transform.
        GameObject ball = Instantiate(Pmaterial.PlayerBall[0], transform);
        ball.GetComponent<XiaoxianBall>().SetData(AttackHurt(1), 100, 100, roit, 1, 0, 0);
        // The ball gets a force of 250 along the facing and 150 upward, so it flies in an arc.
        ball.GetComponent<Rigidbody2D>().AddForce(new Vector2(transform.localScale.x * 250, 150));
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
            roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255),transform);
            return;
        }
        base.SkillOne();

        StartCoroutine(AttackTimer(skillOneColl.coll, 0.45f,0.15f,0.15f));
        StartCoroutine(AttackStopTimer(0.83f));
        blue -= skillOneBlue;
        GameManager.instance.PlayAudio(Pmaterial.skillAC[0]);

        // The skill is paid for before its hitbox data is set, and both happen in the same call.
        skillOneColl.SetData(AttackHurt(2.3f), 60, 300, roit, 1, 0, 0);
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

        StartCoroutine(AttackTimer(skillTwoColl.coll, 1f, 0.1f, 0.1f,3));
        StartCoroutine(AttackStopTimer(1.67f));
        blue -= skillTwoBlue;

        skillTwoColl.SetData(AttackHurt(1.5f), 350, 100, roit, 1, 0, 0);
        GameManager.instance.PlayAudio(Pmaterial.skillAC[1],2.1f);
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

        StartCoroutine(AttackTimer(skillThreeColl.coll, 1, 0.15f, 0.15f));
        StartCoroutine(AttackStopTimer(2.58f));


        blue -= skillThreeBlue;
        skillThreeBG.GetComponent<Image>().sprite = Pmaterial.SkillThreeBG;
        skillThreeBG.GetComponent<Animation>().Play();

        // This call passes 7 in the slot where the other calls in the file pass 0.
        skillThreeColl.SetData(AttackHurt(0.8f), 100, 100, roit, 1, 7, 0);
        GameManager.instance.PlayAudio(Pmaterial.skillAC[2],3.2f);
    }
    #endregion
}
