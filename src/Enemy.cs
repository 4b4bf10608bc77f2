/*
 * Shared enemy logic run from Update in the subclasses: StartEnemy finds the GameManager, the
 * player and the EnemyManager, then EnemyMoveAI or EnemyJumpAI reads the offset abs and picks
 * patrol, chase or attack. An attack plays ATTACK, sets isAttack and starts AttackTimer, which
 * subclasses override to time hitboxes or projectiles, plus StopTimer(1) to end it. CountHurt
 * applies damage and knockback and moves to hurt or die, and death ends in DieTimer through
 * StopTimer(3). The isAttack, isHurt and isDie flags block both the AI and ChangeAnim.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
public class Enemy : MonoBehaviour
{
    [Header("组件")]
    protected Collider2D coll;
    protected Rigidbody2D rb;
    protected UnityArmatureComponent anim;
    protected EnemyManagerFather enemyManager;
    public ManagerFather roomManager;

    [Header("怪物属性")]
    public int health;
    public int power;//攻击
    public int goard;//防御
    public int health_max;

    [Header("追踪目标及伤害对象")]
    public Transform killTra;
    protected Vector3 abs;

    [Header("状态标签")]
    protected bool isInvincible;//不能被击打并免疫伤害
    protected bool isDie;//死亡
    protected bool isHurt;//受伤
    protected bool isAttack;//攻击状态
    protected bool isDizzy;//眩晕
    protected float dizzyTime;

    [Header("私有数据")]
    protected float attackCD = 2;//攻击CD
    /// <summary>
    /// Counts down only while the player is in the attack window and resets to attackCD after each
    /// attack, so with the defaults the first attack comes after 2 s spent in range.
    /// </summary>
    protected float attackCountdown = 2;
    protected int diaoluo = 1;//掉落次数
    /// <summary>
    /// 1 while a jump is allowed; EnemyJump takes it to 0 and JumpTimer restores it 5 s later.
    /// </summary>
    protected int canJump = 1;
    protected int jumpForce = 100;//跳跃力
    public float moveSpeed;//移动速度
    /// <summary>
    /// Copied from EnemyManager and used as the armature's sorting order; projectiles draw at their
    /// layer value minus one.
    /// </summary>
    public int layer;
    protected float delayTime;//随机时间

    [Header("跟随范围及攻击范围")]
    protected float fallowX = 1.5f;//x轴跟随
    protected float attackX = 1.5f;//x轴攻击
    protected float attackY = 1.2f;//y轴攻击

    [Header("怪物动画名称及时长数据")]
    protected string IDLE = "";
    protected string MOVE = "";
    protected string ATTACK = "";
    protected string HURT = "";
    protected string DIE = "";
    protected float attackAnimTimer;
    protected float hurtAnimTimer = 0.42f;
    protected float dieAnimTimer = 0.45f;

    /// <summary>
    /// Needs scene objects named GameManager and EnemyManager, a Player-tagged object and an
    /// armature among the children, which is sorted by the manager's layer.
    /// </summary>
    protected virtual void StartEnemy()
    {
        roomManager = GameObject.Find("GameManager").GetComponent<ManagerFather>();
        killTra = GameObject.FindWithTag("Player").transform;
        anim = transform.GetComponentInChildren<UnityArmatureComponent>();
        rb = GetComponent<Rigidbody2D>();

        enemyManager = GameObject.Find("EnemyManager").GetComponent<EnemyManagerFather>();
        layer = enemyManager.layer;
        anim.sortingOrder = layer;
    }
    public void ChangeAnim(string animIndex, int count = -1)
    {
        // Repeated calls with the same name don't restart the animation. During an attack every
        // change is blocked, so StopTimer must clear isAttack before it can return to IDLE. After
        // death nothing replaces the die animation.
        if (animIndex == anim.animation.lastAnimationName || isAttack || isDie)
        {
            return;
        }
        anim.animation.Play(animIndex, count);
    }

    protected virtual void EnemyMoveAI()
    {
        if (isAttack || isHurt || isDie)
        {
            return;
        }
        // abs is shared state. MoveAndAttack reads the value computed here, and the ghost's Shoot
        // reads whatever Direction last stored.
        abs = new Vector3(killTra.position.x - transform.position.x, killTra.position.y - transform.position.y, 1);
        // The choice rests on the vertical band alone: with attackY 1.2, a player 1.0 above goes
        // to MoveAndAttack, while one 2.0 above or below leaves the enemy patrolling.
        if (abs.y <= attackY && abs.y >= -attackY)
        {
            MoveAndAttack();
        }
        else
        {
            PatrolMove();
        }
    }
    /// <summary>
    /// Moves only by jumping. A player no more than 2 units above gets a hop with beilv 3 toward
    /// them when more than 1.5 away horizontally, or an attack countdown when closer and no more
    /// than 1.5 below.
    /// </summary>
    public void EnemyJumpAI()
    {
        if (isAttack || isHurt || isDie)
        {
            return;
        }
        abs = new Vector3(killTra.position.x - transform.position.x, killTra.position.y - transform.position.y, 1);
        if (abs.y <= 2)
        {
            if (abs.x > 1.5f)
            {
                ChangeAnim(MOVE);
                EnemyJump(3, 1, 1);
            }
            else if (abs.x < -1.5f)
            {
                ChangeAnim(MOVE);
                EnemyJump(3, -1, -1);
            }
            else if (abs.x <= 1.5 && abs.x >= -1.5 && abs.y >= -1.5)
            {
                // The countdown pauses, not resets, while the player is outside this window.
                attackCountdown -= Time.deltaTime;

                if (attackCountdown <= 0)
                {
                    // ChangeAnim has to run before isAttack is set, because ChangeAnim ignores
                    // every call while isAttack is true.
                    ChangeAnim(ATTACK);
                    StartCoroutine(AttackTimer());
                    StartCoroutine(StopTimer(1));
                    isAttack = true;
                    attackCountdown = attackCD;
                }
            }
        }
        else if (abs.y > 2)
        {
            // A higher player gets a jump whose force grows with the height gap, unless they are
            // within 0.2 horizontally.
            if (abs.x >= 0.2f)
            {
                EnemyJump(abs.y, 1, 1);
            }
            else if (abs.x < -0.2f)
            {
                EnemyJump(abs.y, -1, -1);
            }
        }
    }
    /// <summary>
    /// Within attackX the enemy stands in IDLE and counts down; beyond fallowX it walks toward the
    /// player at moveSpeed. With 1.5 for both, it is always doing one or the other.
    /// </summary>
    protected void MoveAndAttack()
    {
        if (abs.x <= attackX && abs.x >= -attackX)
        {
            ChangeAnim(IDLE);
            if (abs.y <= attackY && abs.y >= -attackY)
            {

                attackCountdown -= Time.deltaTime;

                if (attackCountdown <= 0)
                {
                    Direction();
                    ChangeAnim(ATTACK, 1);
                    isAttack = true;
                    StartCoroutine(StopTimer(1));
                    StartCoroutine(AttackTimer());
                    attackCountdown = attackCD;
                }
            }
        }

        if (abs.x > fallowX)
        {
            ChangeAnim(MOVE);
            transform.position += Vector3.right * Time.deltaTime * moveSpeed;
            transform.localScale = new Vector3(1, 1, 1);
        }
        else if (abs.x < -fallowX)
        {
            ChangeAnim(MOVE);
            transform.position += Vector3.left * Time.deltaTime * moveSpeed;
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }
    private void PatrolMove()
    {
        delayTime -= Time.deltaTime;
        if (delayTime <= 0)
        {
            // Integer Random.Range excludes the upper bound, so the enemy turns around every 2 to
            // 5 s.
            delayTime = Random.Range(2, 6);
            Vector2 temp = transform.localScale;
            temp.x *= -1;
            transform.localScale = temp;
        }
        transform.position += Vector3.right * Time.deltaTime * moveSpeed * transform.localScale.x;
        ChangeAnim(MOVE);
    }
    /// <summary>
    /// beilv scales the vertical force, yidong gives the sign of the horizontal push and fangxiang
    /// becomes the facing scale; beilv 3 with jumpForce 100 adds an upward force of 300.
    /// </summary>
    protected void EnemyJump(float beilv, int fangxiang, int yidong)
    {
        if (canJump == 1)
        {
            rb.velocity = new Vector2(moveSpeed * yidong, rb.velocity.y);
            rb.AddForce(new Vector3(moveSpeed * yidong, jumpForce * beilv, 0));
            transform.localScale = new Vector3(fangxiang, 1, 1);
            canJump--;
            StartCoroutine(JumpTimer());
        }
    }
    protected IEnumerator JumpTimer()
    {
        yield return new WaitForSeconds(5);
        canJump = 1;
    }

    /// <summary>
    /// Cancels any attack and shows Particle[0] under the enemy for time seconds; the Update
    /// methods shown call DizzyLive instead of the AI while isDizzy is set.
    /// </summary>
    public virtual void Dizzy(float time)
    {
        dizzyTime = time;
        isDizzy = true;
        isAttack = false;
        ChangeAnim(IDLE);
        Destroy(Instantiate(GameManager.vars.Particle[0], transform), time);
    }
    protected virtual void DizzyLive()
    {
        // Set again each frame because StopTimer(2), started by a hit taken while dizzy, clears
        // isHurt.
        isHurt = true;
        dizzyTime -= Time.deltaTime;
        if (dizzyTime <= 0)
        {
            isDizzy = false;
            isHurt = false;
            ChangeAnim(IDLE);
        }
    }
    /// <summary>
    /// type 1 ends an attack, 2 ends a hurt reaction and 3 finishes a death through DieTimer; any
    /// other value does nothing.
    /// </summary>
    protected IEnumerator StopTimer(int type)
    {
        switch (type)
        {
            case 1:
                yield return new WaitForSeconds(attackAnimTimer);
                isAttack = false;
                ChangeAnim(IDLE);
                break;
            case 2:
                yield return new WaitForSeconds(hurtAnimTimer);
                isHurt = false;
                ChangeAnim(IDLE);
                break;
            case 3:
                yield return new WaitForSeconds(dieAnimTimer);
                DieTimer();
                break;
            default:
                break;
        }
    }
    protected virtual void DieTimer()
    {
        enemyManager.EnemyList.Remove(this);
    }
    protected virtual void CountHurt(int num, Transform tra, int force, int high, int switch_on)
    {
        int hurt;//防御后的值
        // goard cuts damage by goard percent up to 80, and by a flat 80 percent above that: num 40
        // with goard 50 gives 20, and with goard 90 gives 8.
        if (goard <= 80)
        {
            hurt = (int)((1 - goard * 0.01f) * num);
        }
        else
        {
            hurt = (int)(0.2f * num);
        }
        // switch_on 0 is a normal hit, 1 a critical at 1.5 times (20 becomes 30), 2 ignores goard;
        // in cases 0 and 1 any reduced value of 5 or less deals exactly 5.
        switch (switch_on)
        {
            case 0:
                if (hurt > 5)
                {
                    health -= hurt;
                    roomManager.TipText(hurt.ToString(), new Vector4(200, 0, 0, 255), transform);
                }
                else
                {
                    health -= 5;
                    roomManager.TipText("5", new Vector4(200, 0, 0, 255), transform);
                }
                break;
            case 1:
                if (hurt > 5)
                {
                    int critHurt = (int)(hurt * 1.5f);
                    health -= critHurt;
                    roomManager.TipText("暴击" + critHurt.ToString(), new Vector4(200, 0, 0, 255), transform);
                }
                else
                {
                    health -= 5;
                    roomManager.TipText("5", new Vector4(200, 0, 0, 255), transform);
                }
                break;
            case 2:
                health -= num;
                roomManager.TipText("穿透" + num.ToString(), new Vector4(200, 0, 0, 255), transform);
                break;
        }
        if (tra.position.x - transform.position.x > 0)
        {
            rb.AddForce(new Vector3(-force, high, 0));
        }
        else
        {
            rb.AddForce(new Vector3(force, high, 0));
        }
        GameManager.instance.Play(0, 2, 1f, false);
        GameObject a = PlayPool.instance.GetFormPool(2);
        a.transform.position = transform.position;
        a.GetComponent<Particle>().liveTime = 0.5f;
        // A hit breaks off an attack, so the hurt or die animation can play.
        isAttack = false;
        // On death DIE plays once and StopTimer(3) calls DieTimer after dieAnimTimer; otherwise
        // HURT plays and StopTimer(2) clears isHurt after hurtAnimTimer.
        if (health <= 0)
        {
            ChangeAnim(DIE, 1);
            isDie = true;
            StartCoroutine(StopTimer(3));
            GameObject b = PlayPool.instance.GetFormPool(3);
            b.transform.position = transform.position;
            b.GetComponent<Particle>().liveTime = 1f;
        }
        else
        {
            ChangeAnim(HURT, 1);
            isHurt = true;
            StartCoroutine(StopTimer(2));
        }
    }

    public void Direction()//切换方向
    {
        abs = new Vector3(killTra.position.x - transform.position.x, killTra.position.y - transform.position.y, 1);
        if (abs.x > 0.5f)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else if (abs.x < -0.5f)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }
    protected virtual IEnumerator AttackTimer()
    {
        yield return new WaitForSeconds(1);
    }
}
