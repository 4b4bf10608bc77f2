/*
 * Player character built on PlayerFather: Start sets the skill energy costs and animation names,
 * and the overrides add spawned attack objects, energy checks and timing. Each action returns
 * early when the player is dead or already attacking, and skills check energy before any cost is
 * paid. Skills two and three spawn their objects from coroutines after a delay. Skill three also
 * limits how many mountains can be active at once.
 */
using System.Collections;
using UnityEngine;

public class PlayerZhanbo : PlayerFather
{

    private Transform skTwoPoint;//一刀
    private int mountionCount;//山次数


    // Start is called before the first frame update
    void Start()
    {
        // SetStart runs first because the lines below use roomManager.
        SetStart();
        skillOneBlue = 10;
        skillTwoBlue = 15;
        skillThreeBlue = 20;
        roomManager.one = 24;
        roomManager.two = 25;
        roomManager.three = 26;
        IDLE = "zhanbo_idle";
        MOVE = "zhanbo_move";
        ATTACK1 = "zhanbo_attack";
        ATTACK2 = "zhanbo_attack";
        SKILL1 = "zhanbo_skill1";
        SKILL2 = "zhanbo_skill2";
        SKILL3 = "zhanbo_skill3";
        DIE = "zhanbo_die";
        JUMP = "zhanbo_jump";
        JUMP2 = "zhanbo_jump2";
        // Child 6 is the spawn parent for skill two's ball.
        skTwoPoint = transform.GetChild(6);
    }


    /// <summary> 普通攻击 重写</summary>
    public override void Attack()
    {
        if (isDie || isAttack)
            return;
        base.Attack();
        StartCoroutine(AttackStopTimer(0.5f));
        Instantiate(Pmaterial.PlayerBall[0], transform).GetComponent<PlayerBall>().SetData(AttackHurt(1), 100, 100, roit, 1, 0, 0);
    }
    /// <summary> 技能1 重写</summary>
    public override void SkillOne()
    {
        if (isDie || isAttack)
            return;
        // The energy check comes before base.SkillOne, so a failed cast plays nothing and spends
        // nothing.
        if (blue < skillOneBlue)
        {
            roomManager.TipText("能量不足", new Color(255, 255, 255, 255), transform);
            return;
        }
        base.SkillOne();
        StartCoroutine(AttackTimer(skillOneColl.coll, 0.7f, 0.15f, 0.15f, 1));
        StartCoroutine(AttackStopTimer(1f));
        blue -= skillOneBlue;
        // Damage comes from AttackHurt with factor 1.8. The basic attack and skill three use 1,
        // and skill two uses 0.85.
        skillOneColl.SetData(AttackHurt(1.8f), 150, 100, roit, 1, 3, 0);
        GameManager.instance.PlayAudio(Pmaterial.skillAC[0], 1.5f, false);
    }
    /// <summary> 技能2 重写</summary>
    public override void SkillTwo()
    {
        if (isDie || isAttack)
            return;
        if (blue < skillTwoBlue)
        {
            roomManager.TipText("能量不足", new Color(255, 255, 255, 255), transform);
            return;
        }
        base.SkillTwo();
        StartCoroutine(AttackStopTimer(0.75f));
        blue -= skillTwoBlue;
        StartCoroutine(SkTwo());
        GameManager.instance.PlayAudio(Pmaterial.skillAC[1], 1f, false);
    }

    IEnumerator SkTwo()
    {
        // The ball spawns 0.583 s after the cast, inside the 0.75 s stop that SkillTwo starts.
        yield return new WaitForSeconds(0.583f);//延迟
        Instantiate(Pmaterial.PlayerBall[1], skTwoPoint).GetComponent<PlayerBall>().SetData(AttackHurt(0.85f), 100, 100, roit, 8, 0, 0);
    }


    /// <summary> 技能3 重写</summary>
    public override void SkillThree()
    {
        if (isDie || isAttack)
            return;
        if (blue < skillThreeBlue)
        {
            roomManager.TipText("能量不足", new Color(255, 255, 255, 255), transform);
            return;
        }
        // At most two mountains count at once. Each cast adds one, and MountionCount removes it 10
        // s after the ball spawns, about 10.4 s after the cast. For example, casting at 0 s and 1
        // s blocks a third cast until about 10.4 s.
        if (mountionCount >= 2)
        {
            roomManager.TipText("创界山过多", new Color(255, 255, 255, 255), transform);
            return;
        }
        base.SkillThree();
        StartCoroutine(AttackStopTimer(0.67f));
        blue -= skillThreeBlue;
        skillThreeBG.GetComponent<UnityEngine.UI.Image>().sprite = Pmaterial.SkillThreeBG;
        skillThreeBG.GetComponent<Animation>().Play();
        StartCoroutine(SkThree());
        mountionCount++;
        GameManager.instance.PlayAudio(Pmaterial.skillAC[2], 3.72f, false);
    }
    IEnumerator SkThree()
    {
        yield return new WaitForSeconds(0.4f);//延迟
        GameObject liveBall = Instantiate(Pmaterial.PlayerBall[2], transform);
        liveBall.GetComponent<ZhanboSkThree>().SetData(AttackHurt(1), 100, 100, roit, 2, 0, 0);
        // The sign of localScale.x sets the horizontal direction of the throw: a force of 300
        // forward and 150 up.
        liveBall.GetComponent<Rigidbody2D>().AddForce(new Vector2(300 * transform.localScale.x, 150));
        // Invoke finds the method by its name string, so renaming MountionCount stops the count
        // from being released.
        Invoke("MountionCount", 10f);
    }



    void MountionCount()
    {
        mountionCount--;
    }
}
