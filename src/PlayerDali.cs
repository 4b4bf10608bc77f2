/*
 * Player character whose Start sets energy costs, room-manager skill indices and animation names.
 * Each action override checks death, an ongoing attack and energy before calling the base action
 * and starting hit-window and lock coroutines. The second skill also pulls nearby enemies toward
 * the player, and the third spawns a projectile half a second in.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerDali : PlayerFather
{
  private void Start()
  {
    SetStart();
    skillOneBlue = 15;
    skillTwoBlue = 15;
    skillThreeBlue = 40;
    roomManager.one = 3;
    roomManager.two = 4;
    roomManager.three = 5;
    hurtAS = 4;
    IDLE = "dali_idle";
    MOVE = "dali_move";
    ATTACK1 = "dali_attack1";
    ATTACK2 = "dali_attack2";
    SKILL1 = "dali_skill1";
    SKILL2 = "dali_skill2";
    SKILL3 = "dali_skill3";
    DIE = "dali_die";
    JUMP = "dali_jump";
    JUMP2 = "dali_jump2";
  }
  public override void Attack()
  {
    // Returns early while dead or while isAttack is set; every action override below starts with
    // this same guard.
    if (isDie || isAttack) return;
    base.Attack();
    StartCoroutine(AttackTimer(attackColl.coll, 0.3f, 0.15f, 0.15f));
    StartCoroutine(AttackStopTimer(0.5f));
  }
  public override void SkillOne()
  {
    if (isDie || isAttack) return;
    // The energy check comes before base.SkillOne and any coroutine, so a failed cast only shows
    // the tip. Energy is deducted after the action has started.
    if (blue < skillOneBlue)
    {
      roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255), transform);
      return;
    }
    base.SkillOne();
    StartCoroutine(AttackTimer(skillOneColl.coll, 0.1f, 0.1f, 0.1f, 3));
    StartCoroutine(AttackStopTimer(0.67f));
    blue -= skillOneBlue;
    GameManager.instance.PlayAudio(Pmaterial.skillAC[0]);
    skillOneColl.SetData(AttackHurt(0.9f), 100, 100, roit, 1);
  }
  public override void SkillTwo()
  {
    if (isDie || isAttack) return;
    if (blue < skillTwoBlue)
    {
      roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255), transform);
      return;
    }
    base.SkillTwo();
    StartCoroutine(AttackTimer(skillTwoColl.coll, 0.625f, 0.15f, 0.15f));
    StartCoroutine(AttackStopTimer(0.92f));
    blue -= skillTwoBlue;
    skillTwoColl.SetData(AttackHurt(3.2f), 300, 200, roit, 1);
    GameManager.instance.PlayAudio(Pmaterial.skillAC[1]);
    StartCoroutine(SkTwo());
  }
  IEnumerator SkTwo()
  {
    float t = 2;
    while (true)
    {
      // t falls by the fixed timestep once per rendered frame because the loop yields null, so the
      // pull lasts 2 / fixedDeltaTime frames, e.g. 100 frames at a 0.02 step.
      t -= Time.fixedDeltaTime;
      if (t <= 0)
      {
        break;
      }
      Collider2D[] hit = Physics2D.OverlapCircleAll(transform.position, 5, 1 << LayerMask.NameToLayer("EnemyBody"));
      foreach (var item in hit)
      {
        // The direction points from the enemy to the player. A negative y is zeroed, so enemies
        // are drawn sideways or upward but never downward.
        Vector2 a = (transform.position - item.transform.position).normalized;
        if (a.y <= 0)
        {
          a.y = 0;
        }
        item.transform.Translate(a * Time.fixedDeltaTime);
      }
      yield return null;
    }
    yield return new WaitForSeconds(0.5f);
  }
  public override void SkillThree()
  {
    if (isDie || isAttack) return;
    if (blue < skillThreeBlue)
    {
      roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255), transform);
      return;
    }
    base.SkillThree();
    StartCoroutine(AttackStopTimer(0.79f));
    blue -= skillThreeBlue;
    skillThreeBG.GetComponent<Image>().sprite = Pmaterial.SkillThreeBG;
    skillThreeBG.GetComponent<Animation>().Play();
    GameManager.instance.PlayAudio(Pmaterial.skillAC[2], 3.14f);
    StartCoroutine(SKThree());
  }
  IEnumerator SKThree()
  {
    yield return new WaitForSeconds(0.5f);
    // The first Pmaterial.PlayerBall prefab must carry an Excavator component, or SetData fails
    // with a null reference.
    Instantiate(Pmaterial.PlayerBall[0], transform).GetComponent<Excavator>().SetData(AttackHurt(0.9f), 150, 150, roit, 8);
  }
}
