/*
 * Defines a playable character whose attack and second skill spawn projectiles, while its first
 * and third skills use hitboxes. Start sets the costs to 10, 15 and 30, the slot numbers to 6 to
 * 8, and the animation names, with both attack steps on one clip. The delayed spawns go through
 * Invoke by name: At after 0.3 s and SkTwo after 0.5 s. Each action first refuses while the
 * character is dead or locked, then refuses with a tip if blue is short.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerYida : PlayerFather
{
    private void Start()
    {
        SetStart();

        skillOneBlue = 10;
        skillTwoBlue = 15;
        skillThreeBlue = 30;

        roomManager.one = 6;
        roomManager.two = 7;
        roomManager.three = 8;

        IDLE = "yida_idle";
        MOVE = "yida_move";
        ATTACK1 = "yida_attack";
        ATTACK2 = "yida_attack";
        SKILL1 = "yida_skill1";
        SKILL2 = "yida_skill2";
        SKILL3 = "yida_skill3";
        DIE = "yida_die";
        JUMP = "yida_jump";
        JUMP2 = "yida_jump2";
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
        StartCoroutine(AttackStopTimer(0.542f));

        // Invoke finds At by its name string even though At is private, so renaming At silently
        // drops the projectile.
        Invoke("At", 0.3f);
    }
    private void At()
    {
        // The projectile is parented to the player and is given single-strength damage.
        Instantiate(Pmaterial.PlayerBall[0], transform).GetComponent<PlayerBall>()
            .SetData(AttackHurt(1), 100, 100, roit, 1, 0, 0);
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

        StartCoroutine(AttackTimer(skillOneColl.coll, 0.5f,0.15f,0.15f));
        StartCoroutine(AttackStopTimer(0.75f));
        blue -= skillOneBlue;
        GameManager.instance.PlayAudio(Pmaterial.skillAC[0]);

        // This call passes 2 in the slot where the file's other calls pass 0.
        skillOneColl.SetData(AttackHurt(2f), 100, 100, roit, 1, 2, 0);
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

        // The projectile comes 0.5 s after the press, but blue is taken now. The 0.92 s lock
        // covers both.
        Invoke("SkTwo", 0.5f);
        StartCoroutine(AttackStopTimer(0.92f));
        GameManager.instance.PlayAudio(Pmaterial.skillAC[1]);
        blue -= skillTwoBlue;
   

    }

    public void SkTwo()
    {
        // The projectile spawns 0.3 units below the player's position in world space, with no
        // parent, so it does not move with the player.
        Vector3 pos = this.transform.position + new Vector3(0, -0.3f, 0);
        Quaternion qua = Quaternion.identity;
        GameObject ball = Instantiate(Pmaterial.PlayerBall[1], pos, qua);
        // The speed is set before SetData on the same component.
        ball.GetComponent<PlayerBall>().speed = 10;
        ball.GetComponent<PlayerBall>().SetData(AttackHurt(3.8f), 200, 200, roit, 1, 0, 0);
        // ToRight is cleared only when localScale.x is exactly -1. Any other value leaves ToRight
        // as the spawned ball already has it.
        if (transform.localScale.x == -1) ball.GetComponent<PlayerBall>().ToRight = false;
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

        StartCoroutine(AttackTimer(skillThreeColl.coll, 0.41f, 0.15f, 0.25f,3));
        StartCoroutine(AttackStopTimer(2f));
        blue -= skillThreeBlue;
        skillThreeBG.GetComponent<Image>().sprite = Pmaterial.SkillThreeBG;
        skillThreeBG.GetComponent<Animation>().Play();

        skillThreeColl.SetData(AttackHurt(1.8f), 200, 100, roit, 1, 0, 0);
        GameManager.instance.PlayAudio(Pmaterial.skillAC[2],2.3f);
    }

    #endregion
}
