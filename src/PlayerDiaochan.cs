/*
 * Player character set up like PlayerDali: Start sets costs, room-manager skill indices and
 * animation names. Each action override checks death, an ongoing attack and its resource before
 * calling the base action and starting timer coroutines. The first skill trades health for energy,
 * and the third throws three balls in the facing direction.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerDiaochan : PlayerFather
{
  private void Start()
  {
    SetStart();
    skillOneBlue = 0;
    skillTwoBlue = 10;
    skillThreeBlue = 30;
    roomManager.one = 9;
    roomManager.two = 10;
    roomManager.three = 11;
    hurtAS = 4;
    IDLE = "diaochan_idle";
    MOVE = "diaochan_move";
    ATTACK1 = "diaochan_attack";
    ATTACK2 = "diaochan_attack";
    SKILL1 = "diaochan_skill1";
    SKILL2 = "diaochan_skill2";
    SKILL3 = "diaochan_skill3";
    DIE = "diaochan_die";
    JUMP = "diaochan_jump";
    JUMP2 = "diaochan_jump2";
  }
  public override void Attack()
  {
    if (isDie || isAttack) return;
    base.Attack();
    StartCoroutine(AttackTimer(attackColl.coll, 0.3f, 0.15f, 0.15f));
    StartCoroutine(AttackStopTimer(0.5f));
  }
  public override void SkillOne()
  {
    if (isDie || isAttack) return;
    // Needs more than 50 health. skillOneBlue is 0 here, so energy never blocks this skill.
    if (health <= 50)
    {
      roomManager.TipText("血量不足", new Vector4(255, 255, 255, 255), transform);
      return;
    }
    base.SkillOne();
    StartCoroutine(AttackStopTimer(0.67f));
    StartCoroutine(AttackTimer(skillOneColl.coll, 0.3f, 0.15f, 0.15f));
    //消耗15%的生命值增加能量
    blue += 100;
    // The cost is 15% of max health truncated to int, e.g. health_max 1000 costs 150. A result of
    // zero or less is clamped to 1, so the skill cannot kill the player.
    health -= (int)(health_max * 0.15f);
    if (health <= 0)
    {
      health = 1;
    }
    roomManager.TipText("盐汽水之力", new Vector4(0, 175 / 255f, 200 / 255f, 1), transform);
    skillOneColl.SetData(AttackHurt(1.5f), 100, 100, roit, 1);
    GameManager.instance.PlayAudio(Pmaterial.skillAC[0]);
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
    StartCoroutine(AttackTimer(skillTwoColl.coll, 0.5f, 0.15f, 0.15f));
    StartCoroutine(AttackStopTimer(0.83f));
    blue -= skillTwoBlue;
    skillTwoColl.SetData(AttackHurt(3), 230, 200, roit, 1);
    GameManager.instance.PlayAudio(Pmaterial.skillAC[1], 1.8f);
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
    StartCoroutine(AttackStopTimer(1));
    blue -= skillThreeBlue;
    skillThreeBG.GetComponent<Image>().sprite = Pmaterial.SkillThreeBG;
    skillThreeBG.GetComponent<Animation>().Play();
    GameManager.instance.PlayAudio(Pmaterial.skillAC[2], 1.5f);
    StartCoroutine(SkThree());
  }
  IEnumerator SkThree()
  {
    // Three throws 0.2 seconds apart, the first 0.2 s after the cast. Facing is read at each
    // throw, so turning mid-cast changes the later balls.
    yield return new WaitForSeconds(0.2f);
    Sk();
    yield return new WaitForSeconds(0.2f);
    Sk();
    yield return new WaitForSeconds(0.2f);
    Sk();
  }
  /// <summary>
  /// 投掷一个小球
  /// </summary>
  public void Sk()
  {
    // The ball spawns at the player's position with no rotation and no parent.
    Vector3 a = transform.position + new Vector3(0, 0, 0);
    Quaternion r = Quaternion.identity;
    GameObject gj = Instantiate(Pmaterial.PlayerBall[0], a, r);
    gj.GetComponent<PlayerBall>().speed = 10;
    gj.GetComponent<PlayerBall>().SetData(AttackHurt(1.7f), 120, 120, roit, 1.5f);
    //让小球向左右两方向投掷出去转换识别玩家正在面对的方向
    if (transform.localScale.x == -1)
    {
      gj.GetComponent<PlayerBall>().ToRight = false;
      gj.transform.localScale = new Vector3(-1, 1, 1);
    }
  }
}
