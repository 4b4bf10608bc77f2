/*
 * Rat boss that alternates two attacks: a dash toward the player and a summon of small minions.
 * For the dash, the direction is set to the unit vector toward the player, and SetFly(true) turns
 * gravity off, sets the velocity and starts AttackTimer, which flickers the child attack collider.
 * SetFly(false) undoes all of this. It is reached after 2.5 seconds, when a stun hits, or when the
 * boss touches something on layer 15.
 */
using System.Collections;
using UnityEngine;

public class BossMouse : BossFather {
    private readonly string STOPFLY = "mouse_stopfly";
    private readonly string STARTFLY = "mouse_startfly";

    private Collider2D attackColl;//召唤出来的小怪碰撞器
    private Coroutine attackRoutine;

    private bool isFly = false;
    public GameObject partic_fly;
    public GameObject partic_attack;
    public GameObject smollMouse;


    void Start()
    {
        StartEnemy();

        // The second child must carry the collider that AttackTimer toggles.
        attackColl = transform.GetChild(1).GetComponent<Collider2D>();

        idleTime = 2f;//idle的等待时间
        max_index = 2;//当前带的最大攻击数
        attackAnimTimer = 0.83f;//设置伤害出现时间为动画10帧


        IDLE = "mouse_idle";
        HURT = "mouse_hurt";
        DIE = "mouse_die";
        MOVE = "mouse_move";
        ATTACK = "mouse_calling";

        StartCoroutine(Idle());
    }

    private void Update()
    {
        if (isDizzy)
        {
            DizzyLive();
        }
    }


    //开始冲刺  敌方
    protected override IEnumerator BossIndexOne()
    {
        if (isDie)
        {
            yield break;
        }
        // Direction runs first, and then abs is overwritten with the normalized vector to killTra,
        // so the dash speed is moveSpeed at any distance.
        Direction();

        //获取玩家的方向标准化
        abs = new Vector3(killTra.position.x - transform.position.x,
               killTra.position.y - transform.position.y, 0).normalized;
        //冲刺方向速度
        SetFly(true);
        GameManager.instance.Play(5, 3, 2);//噩测时的声音
        yield return new WaitForSeconds(2.5f);
        SetFly(false);
        Direction();
        yield return StartCoroutine(Idle());
    }
    private void SetFly(bool fly)
    {
        isFly = fly;
        if (fly)
        {
            // Velocity is set only once; with gravityScale 0 the boss keeps a straight line until
            // SetFly(false).
            rb.velocity = abs * moveSpeed;
            rb.gravityScale = 0;
            attackRoutine = StartCoroutine(AttackTimer());
            ChangeAnim(STARTFLY,1);
        }
        else
        {
            rb.gravityScale = 1;
            rb.velocity = Vector2.zero;
            if (attackRoutine != null)
            {
                StopCoroutine(attackRoutine);
                attackRoutine = null;
            }
            // A dash cut short can stop the toggling after an odd count, so the collider is put back off.
            attackColl.enabled = false;
            ChangeAnim(STOPFLY,-1);
        }
        // The body collider is a trigger only while flying, so the dash passes through solid
        // colliders.
        coll.isTrigger = fly;
        partic_fly.transform.localScale = transform.localScale;
        partic_fly.SetActive(isFly);
    }
    protected override IEnumerator AttackTimer()//反复开关碰撞器
    {
        yield return new WaitForSeconds(0.5f);

        // After 0.5 seconds the collider is toggled 10 times, 0.15 seconds apart. Ten is an even
        // count, so a full run leaves it in its starting state after 1.5 seconds.
        for (int i = 0; i < 10; i++)
        {
            attackColl.enabled = attackColl.enabled?false:true;//反复关开
            yield return new WaitForSeconds(0.15f);
        }
    }

    /// <summary>
    /// 召小怪
    /// 召2次小怪
    /// </summary>
    protected override IEnumerator BossIndexTwo()//召唤小怪
    {
        if (isDie)
        {
            yield break;
        }

        partic_attack.SetActive(true);
        ChangeAnim(ATTACK,1);
        // isAttack makes incoming hits resisted for the roughly 1.5 seconds of summoning.
        isAttack = true;

        GameManager.instance.Play(5, 3, 2);//噩测时的声音

        yield return new WaitForSeconds(0.5f);
        Calling();

        yield return new WaitForSeconds(0.5f);
        Calling();

        yield return new WaitForSeconds(0.5f);
        isAttack = false;

        partic_attack.SetActive(false);
        yield return StartCoroutine(Idle());
    }
    private void Calling()
    {
        Direction();
        // Each minion is spawned as a child of the boss and carries the boss's power; two are
        // spawned per attack.
        GameObject smallBall = Instantiate(smollMouse, transform);
        smallBall.GetComponent<EnemyBallFather>().Power = power;
    }

    protected override void DizzyStopSkill()
    {
        base.DizzyStopSkill();
        // A stun in mid-dash also restores gravity, stops the boss and switches the attack
        // collider off.
        SetFly(false);
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 15)
        {
            // Touching layer 15 ends the dash early, even while the dash coroutine is still
            // waiting.
            SetFly(false);
        }
    }
}
