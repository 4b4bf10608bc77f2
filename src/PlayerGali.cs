/*
 * Configures the Gali character on top of PlayerFather and defines its attacks. Each skill checks
 * the lock and energy, calls the base method to lock and animate, schedules its effect with Invoke
 * or a coroutine, starts AttackStopTimer to release the lock, and subtracts energy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerGali : PlayerFather
{

    public Transform skonePoint;

    // Start is called before the first frame update
    void Start()
    {

        // Looked up across the whole scene, before SetStart runs.
        skonePoint = GameObject.Find("skonePoint").transform;

        SetStart();

        //技能蓝量设置
        skillOneBlue = 15;
        skillTwoBlue = 20;
        skillThreeBlue = 40;

        //技能图标id
        roomManager.one = 12;
        roomManager.two = 13;
        roomManager.three = 14;
        
        hurtAS = 4;
        
        // Names are set after SetStart so they exist before the first AnimAuto.
        IDLE = "gali_idle";
        MOVE = "gali_move";
        ATTACK1 = "gali_attack1";
        ATTACK2 = "gali_attack2";
        SKILL1 = "gali_skill1";
        SKILL2 = "gali_skill2";
        SKILL3 = "gali_skill3";
        DIE = "gali_die";
        JUMP = "gali_jump";
        JUMP2 = "gali_jump2";
    }

    public override void Attack()
    {
        if (isDie || isAttack)
        {
            return;
        }
        base.Attack();
        // The hitbox turns on at 0.3 s for 0.15 s, and the lock clears at 0.5 s.
        StartCoroutine(AttackTimer(attackColl.coll,0.3f));
        StartCoroutine(AttackStopTimer(0.5f));
    }

    public override void SkillOne()
    {
        if (isDie || isAttack)
        {
            return;
        }

        //蓝量不足示意
        if (blue < skillOneBlue)
        {
            roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255), transform);
            return;
        }
        // Energy is checked before the base call so a failed cast neither locks nor animates.
        base.SkillOne();
        Invoke("SkOne", 0.4f);
        StartCoroutine(AttackStopTimer(0.792f));
        // 蓝量消耗
        blue -= skillOneBlue;
    }

    public void SkOne()
    {
        // The projectile spawns under skonePoint and deals full power.
        GameObject temp = Instantiate(Pmaterial.PlayerBall[0], skonePoint);
        GaliSkOne ball = temp.GetComponent<GaliSkOne>();
        ball.speed = 10;
        ball.SetData(AttackHurt(1), 200, 200, roit, 8, 0, 0);
        // A mirrored player flips the projectile's direction.
        if (transform.localScale.x == -1) {
            ball.ToRight = false;
        }
        GameManager.instance.PlayAudio(Pmaterial.skillAC[0], 2f, true);

    }

    public override void SkillTwo()
    {
        if (isDie || isAttack)
        {
            return;
        }

        if (blue < skillTwoBlue)
        {
            roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255), transform);
            return;
        }

        base.SkillTwo();
        StartCoroutine(SkTwo());
        StartCoroutine(AttackStopTimer(0.667f));
        GameManager.instance.PlayAudio(Pmaterial.skillAC[1], 1f, false);
        // 蓝量消耗
        blue -= skillTwoBlue;
    }

    /// <summary>
    /// Three bursts at 0.3, 0.5 and 0.7 s, each of three projectiles, nine in all.
    /// </summary>
    IEnumerator SkTwo(){
        yield return new WaitForSeconds(0.3f);
        Sk2();
        yield return new WaitForSeconds(0.2f);
        Sk2();
        yield return new WaitForSeconds(0.2f);
        Sk2();
    }

    public void Sk2()
    {
        for (int i = 0; i <3; i++)
        {
            GameObject temp = Instantiate(Pmaterial.PlayerBall[1], transform);
            temp.GetComponent<GaliSkTwo>().SetData(AttackHurt(0.5f), 40, 40, roit, 1.5f, 0, 0);
            // Random sideways spread of -300 to 299 and upward push of 250 to 299.
            temp.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-300, 300), Random.Range(250, 300)));
        }
    }

    public override void SkillThree()
    {
        if (isDie || isAttack)
        {
            return;
        }

        if (blue < skillThreeBlue)
        {
            roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255), transform);
            return;
        }
        base.SkillThree();
        StartCoroutine(AttackStopTimer(1.708f));
        StartCoroutine(SkThree());
        GameManager.instance.PlayAudio(Pmaterial.skillAC[2], 2f, false);
        // 蓝量消耗
        blue -= skillThreeBlue;
        skillThreeBG.GetComponent<Image>().sprite = Pmaterial.SkillThreeBG;

        // 开启动画
        skillThreeBG.GetComponent<Animation>().Play();
    }

    private IEnumerator SkThree()
    {
         yield return new WaitForSeconds(0.58f);
        Sk3();
        yield return new WaitForSeconds(0.25f);
         Sk3();
        yield return new WaitForSeconds(0.25f);
         Sk3();
    }


    /// <summary>
    /// Heals 15% of max health three times, 45% in all; max 200 gives 30 each, clamped next frame.
    /// </summary>
    public void Sk3()
    {
        health += (int)(health_max * 0.15f);
        roomManager.TipText("血量+15%", new Vector4(0, 255, 0, 255), transform);
    }
}
