/*
 * Defines a playable character whose third skill switches a rage state on and off, and whose
 * second skill is a short forced dash. Start runs SetStart, then sets the inherited costs, slot
 * numbers and animation names. Update drives two timed states every frame: a repeating self-hit
 * while rage is on, and the dash until its timer runs out. OpenSkill3 raises power and move speed,
 * and the off branch of SkillThree and OnDestroy take those raises back, so the three must stay in
 * step. The speed field scales the attack-lock durations, and AttackStopTimer shows sk3 when a
 * lock ends only if rage is on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerShenqi : PlayerFather
{
    /// <summary>
    /// Scales the attack-lock durations. It is 1 normally and 0.833 in rage, so SkillOne's 0.67 s
    /// lock becomes about 0.56 s.
    /// </summary>
    float speed = 1;                        //速度
    
    float debuffTime = 0.7f;                //减益效果时间

    /// <summary>
    /// Counts down the dash. It is refilled from skill2Time when the dash ends, so the next dash
    /// lasts just as long.
    /// </summary>
    float  skill2TimeLeft = 0.2f;           //剩余时间
    float  skill2Time=0.2f;

    GameObject sk3;
    bool isSkill3;
    bool isSkill2;
    /// <summary>
    /// Stores the exact amount added to power when rage opens, so that the same amount comes off
    /// again.
    /// </summary>
    int powerAdd;
    Vector2 velocityType;

    #region 角色属性

    private void Start()
    {
        SetStart();
        sk3 = transform.GetChild(1).gameObject;
        sk3.SetActive(false);

        skillOneBlue = 10;
        skillTwoBlue = 10;
        skillThreeBlue =0;

        roomManager.one = 27;
        roomManager.two = 28;
        roomManager.three = 29;

        dieTime = 1.542f;

        IDLE = "shenqi_idle";
        MOVE = "shenqi_move";
        ATTACK1 = "shenqi_attack1";
        ATTACK2 = "shenqi_attack2";
        SKILL1 = "shenqi_skill1";
        SKILL2 = "shenqi_skill2";
        SKILL3 = "shenqi_skill3";
        DIE = "shenqi_die";
        JUMP = "shenqi_jump";
        JUMP2 = "shenqi_jump2";
    }
    #endregion
    public override void Update()
    {
        base.Update();

        if (isSkill3)
        {
            // The timer runs below zero before the hit lands, so each hit comes one frame after
            // 0.7 s has passed.
            if (debuffTime >= 0)
            {
                debuffTime -= Time.deltaTime;
            }
            else
            {
                // Self-damage is 5% of health_max, truncated. A health_max of 1000 gives 50 per
                // hit, and 999 gives 49.
                Hit((int)(health_max*0.05f), transform, 0, 0, true, false);
                debuffTime = 0.7f;
            }
        }

        if (isSkill2)
        {
            h = transform.localScale.x;
            // This is rewritten on every dash frame as 30 times localScale.x, so turning mid-dash
            // follows the new facing.
            moveVec.x = 30 * transform.localScale.x;
            skill2TimeLeft -= Time.deltaTime;
            isInvincible = true;
            ShenqiPool.instance.GetFormPool();
            if(skill2TimeLeft <= 0)
            {
                // Restores the horizontal speed saved at the press. The saved vertical part is
                // zero.
                rb.velocity = velocityType;
                isSkill2 = false;
                skill2TimeLeft = skill2Time;
                isInvincible = false;
            }
        }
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
        StartCoroutine(AttackTimer(attackColl.coll,0.25f,0.15f,0.15f));
        StartCoroutine(AttackStopTimer(0.42f));
    }


    #endregion

    #region  角色终极技A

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
        StartCoroutine(AttackStopTimer(0.67f*speed));
        blue -= skillOneBlue;
        StartCoroutine(Skone());
        GameManager.instance.PlayAudio(Pmaterial.skillAC[0]);
    }

    /// <summary>
    /// 技能表现控件
    /// </summary>
    /// <returns></returns>
    IEnumerator Skone()
    {
        yield return new WaitForSeconds(0.5f);

        //火球创建位置 = 玩家的transform + 偏移量
        Vector3 pos = this.transform.position + new Vector3(0, 0, 0);
        Quaternion qua = Quaternion.identity;
        GameObject ball = Instantiate(Pmaterial.PlayerBall[0], pos, qua);
        ball.GetComponent<Rigidbody2D>().AddForce(new Vector2(transform.localScale.x * 800, 0));
        ball.GetComponent<Rigidbody2D>().gravityScale = 0;
        ball.GetComponent<XiaoxianBall>().SetData(AttackHurt(1.80f), 150, 150, roit, 1, 0, 0.3f);
    }
    #endregion

    #region 角色技能B
    /// <summary>
    /// skill2
    /// </summary>
    /// 

    public override void SkillTwo()
    {
        // A press during the dash would charge again and save the dash speed as the one to restore.
        if (isDie || isSkill2) return;
        if (blue < skillTwoBlue)
        {
            roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255), transform);
            return;
        }
        blue -= skillTwoBlue;
        GameManager.instance.PlayAudio(Pmaterial.skillAC[1]);
        // The speed is captured before the dash starts, with its vertical part zeroed, and Update
        // writes it back after 0.2 s.
        velocityType = new Vector2(rb.velocity.x, 0);
        isSkill2 = true;
    }
    #endregion

    #region 角色技能C

    /// <summary>
    /// skillthree
    /// </summary>
    public override void SkillThree()
    {
        if (isDie) return;
        if (isAttack) return;
        base.SkillThree();
        GameManager.instance.PlayAudio(Pmaterial.skillAC[2],2.68f);
        // In the off branch, speed is reset to 1 before the lock starts, so that lock is the full
        // 0.792 s.
        if (isSkill3)
        {
            speed = 1;
            power -= powerAdd;
            powerAdd = 0;
            anim.animation.timeScale = 1f;
            roomManager.TipText("冷静冷静", new Color(0, 175 / 255f, 200 / 255f),transform);
            isSkill3 = false;
            moveSpeed--;
            StartCoroutine(AttackStopTimer(0.792f*speed));
        }
        else
        {
            // OpenSkill3 sets speed to 0.833 before the lock starts, so this lock is about 0.42 s.
            isSkill3 = true;
            roomManager.TipText("暴走", new Color(200, 0, 0, 255),transform);
            skillThreeBG.GetComponent<Image>().sprite = Pmaterial.SkillThreeBG;
            skillThreeBG.GetComponent<Animation>().Play();
            OpenSkill3();
            StartCoroutine(AttackStopTimer(0.5f * speed));

        }

    }

    //开启暴走
    void OpenSkill3()
    {
        speed = 0.833f;
        // The boost is truncated to an int. A power of 100 gives 55 and becomes 155, and switching
        // rage off returns it to 100.
        powerAdd = (int)(power * 0.55f);
        power += powerAdd;
        anim.animation.timeScale = 1.2f;
        moveSpeed++;
    }

    //脚本销毁
    void OnDestroy()
    {
        moveSpeed--;
        power -= powerAdd;
    }

    #endregion

    #region  动画开关

    /// <summary>
    /// 攻击开关
    /// </summary>
    /// <param name="attackCD"></param>
    /// <returns></returns>
    public override IEnumerator AttackStopTimer(float attackCD)
    {
        yield return new WaitForSeconds(attackCD);
        isAttack = false;
        ChangeAnim(IDLE);
        // sk3 takes the value of isSkill3 at the moment each lock ends, so it appears after the
        // rage-on lock and hides after the rage-off lock.
        sk3.SetActive(isSkill3);
    }
    #endregion
}
