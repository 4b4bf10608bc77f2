/*
 * Configures the Haitang character on top of PlayerFather. Its actions also refuse to start while
 * isSkill is set, which SkillThree holds for five seconds while its hitbox pulses repeatedly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerHaitang : PlayerFather
{

    // Start is called before the first frame update
    void Start()
    {
        SetStart();

        //技能蓝量设置
        skillOneBlue = 15;
        skillTwoBlue = 10;
        skillThreeBlue = 45;
        
        //技能图标id
        roomManager.one = 21;
        roomManager.two = 22;
        roomManager.three = 23;

        IDLE = "haitang_idle";
        MOVE = "haitang_move";
        // Both attack names match, so the alternation replays the same animation.
        ATTACK1 = "haitang_attack";
        ATTACK2 = "haitang_attack";
        SKILL1 = "haitang_skill1";
        SKILL2 = "haitang_skill2";
        SKILL3 = "haitang_skill3";
        DIE = "haitang_die";
        JUMP = "haitang_jump";
        JUMP2 = "haitang_jump2";
    }

    public override void Attack()
    {
        if (isDie || isAttack || isSkill)
        {
            return;
        }
        base.Attack();
        StartCoroutine(AttackTimer(attackColl.coll,0.3f));
        StartCoroutine(AttackStopTimer(0.5f));
    }

    public override void SkillOne(){
        if (isDie || isAttack || isSkill)
        {
            return;
        }

        if (blue < skillOneBlue)
        {
            roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255), transform);
            return;
        }

        base.SkillOne();
        StartCoroutine(AttackStopTimer(1.42f));
        // 蓝量消耗
        blue -= skillOneBlue;
        StartCoroutine(SkOne());
        GameManager.instance.PlayAudio(Pmaterial.skillAC[0], 1.5f, false);
        
    }

    /// <summary>
    /// Five volleys at 0.4 s, then every 0.12 s, until 0.88 s.
    /// </summary>
    IEnumerator SkOne(){
        yield return new WaitForSeconds(0.4f);
        Sk1();
        yield return new WaitForSeconds(0.12f);
        Sk1();
        yield return new WaitForSeconds(0.12f);
        Sk1();
        yield return new WaitForSeconds(0.12f);
        Sk1();
        yield return new WaitForSeconds(0.12f);
        Sk1();
    }

    // 技能伤害计算
    void Sk1(){
        
        // Two projectiles per volley, ten per skill, each at 0.6 power, thrown toward the facing
        // side via localScale.x.
        for(int i = 0; i<2; i++){
            GameObject temp = Instantiate(Pmaterial.PlayerBall[0], transform);
            temp.GetComponent<GaliSkTwo>().SetData(AttackHurt(0.6f),40,40,roit,1,0,0);
            temp.GetComponent<Rigidbody2D>().AddForce(new Vector2(transform.localScale.x * Random.Range(250,300),Random.Range(0,300)));
        }

    }

    public override void SkillTwo(){

        if (isDie || isAttack || isSkill)
        {
            return;
        }

        if (blue < skillTwoBlue)
        {
            roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255), transform);
            return;
        }

        base.SkillTwo();
        // The hitbox opens at 0.4 s for 0.15 s, with double-power damage set just below.
        StartCoroutine(AttackTimer(skillTwoColl.coll,0.4f));
        StartCoroutine(AttackStopTimer(0.92f));
        // 蓝量消耗
        blue -= skillTwoBlue;
        skillTwoColl.SetData(AttackHurt(2),150,150,roit,1,3,0);
        GameManager.instance.PlayAudio(Pmaterial.skillAC[1], 2f, false);
    }

    public override void SkillThree(){
        if (isDie || isAttack || isSkill)
        {
            return;
        }

        if (blue < skillThreeBlue)
        {
            roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255), transform);
            return;
        }

        // The animation is requested before isSkill is set, because ChangeAnim ignores requests
        // while it is true; the base method is skipped, so isAttack stays false.
        ChangeAnim(SKILL3,1);
        isSkill = true;
        // Ten pulses of 0.15 s on and 0.25 s off after 0.5 s, ending at 4.5 s.
        StartCoroutine(AttackTimer(skillThreeColl.coll,0.5f,0.15f,0.25f,10));
        StartCoroutine(SkillTimer(5f));

        blue -= skillThreeBlue;
        skillThreeBG.GetComponent<Image>().sprite = Pmaterial.SkillThreeBG;
        skillThreeBG.GetComponent<Animation>().Play();
        skillThreeColl.SetData(AttackHurt(0.8f),80,100,101,1,0,0);
        GameManager.instance.PlayAudio(Pmaterial.skillAC[2], 5.3f, false);
    }

    private IEnumerator SkillTimer(float attackCD){
        yield return new WaitForSeconds(attackCD);
        isSkill = false;
    }
}
