/*
 * Base for player hitboxes. SetData fills damage, knockback, crit chance, lifetime, stun and
 * lifesteal, and Start caches the player from the ManagerFather on GameManager. Subclasses call
 * Attack from their triggers: it damages Enemy or Boss targets, then credits the player with blue,
 * combo and lifesteal. DestoryTimeLive counts liveTime down and removes the object at zero.
 */
using UnityEngine;
/// <summary>
/// 攻击可适用范围 挂载时 attack 取消选中
/// </summary>
public class PlayerAttackFather : MonoBehaviour
{
    public PlayerFather player = null;
    public Collider2D coll = null;
    /// <summary>
    /// 伤害
    /// </summary>
    public int Hurt = 0;
    /// <summary>
    /// 暴击率
    /// </summary>
    public int attackRoit = 0;
    /// <summary>
    /// 造成眩晕时间
    /// </summary>
    public float dizzyTime = 0f;
    /// <summary>
    /// 吸血
    /// </summary>
    public float suckBlood = 0f;
    public int Force = 100;
    public int High = 100;
    public float liveTime = 1f;
    public virtual void Start()
    {
        // Read once in Start, so the hitbox keeps whatever player existed when it spawned.
        player = GameObject.Find("GameManager").GetComponent<ManagerFather>().player;
        coll = GetComponent<Collider2D>();
    }
    public void SetData(int hurt,int force,int high,int roit,float live=1f,float dizzy=0f,float suck = 0f)
    {
        Hurt = hurt;
        Force = force;
        High = high;
        attackRoit = roit;
        liveTime = live;
        dizzyTime = dizzy;
        suckBlood = suck;
    }
    /// <summary>
    /// 时间累计消亡
    /// </summary>
    public void DestoryTimeLive()
    {
        // Must be called each frame by a subclass; subtracting deltaTime counts seconds, so
        // liveTime 1 lasts about one second.
        liveTime -= Time.deltaTime;
        if (liveTime <= 0)
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// 计算暴击
    /// </summary>
    /// <param name="roit"></param>
    /// <returns></returns>
    public int Roit(int roit)
    {
        //1、没暴击 2 、暴击 3伤害*2
        if (roit == 101)
        {
            return 2;
        }
        // Random.Range(0, 100) yields 0 to 99. Roit 30 returns 1 about 30% of the time, 100 or
        // more always returns 1, and 0 or less always returns 0; exactly 101 returns 2 instead.
        if (Random.Range(0, 100) < roit)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// 伤害 值 人物的信息  transform  attack脚本
    /// </summary>
    /// <param name="collision"></param>
    /// <param name="isDes"></param>
    public void Attack(Collider2D collision, bool isDes = false)
    {
        // Other tags are ignored completely: no damage, blue, combo or self-destroy.
        if (collision.gameObject.CompareTag("Enemy")|| collision.gameObject.CompareTag("Boss"))
        {
            if (collision.gameObject.CompareTag("Enemy"))
            {
                if (dizzyTime > 0)
                {
                    collision.GetComponent<EnemyFather>().Dizzy(dizzyTime);
                }
                collision.gameObject.GetComponent<EnemyFather>().Hit(Hurt,transform, Force, High, Roit(attackRoit));
            }
            else if (collision.gameObject.CompareTag("Boss"))
            {
                if (dizzyTime > 0)
                {
                    collision.GetComponent<BossFather>().Dizzy(dizzyTime);
                }
                collision.gameObject.GetComponent<BossFather>().Hit(Hurt, transform, Force, High, Roit(attackRoit));
            }
            // Credited once per target hit, so touching three enemies adds 3 to both blue and
            // comboNum.
            player.blue++;
            player.comboNum++;
            if (suckBlood>0)
            {
                // suckBlood is a fraction of Hurt, truncated: Hurt 40 with suckBlood 0.25 heals
                // 10.
                int x = (int)(Hurt * suckBlood);
                player.health += x;
                player.roomManager.TipText("血量+"+x, new Color(0,255,0, 255), player.gameObject.transform);
            }

            // With isDes set, the hitbox is removed after its first damaging contact.
            if (isDes)
            {
                Destroy(gameObject);
            }
        }
    }
}
