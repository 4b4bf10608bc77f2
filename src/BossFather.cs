/*
 * Shared boss behaviour built on Enemy: stats come from the enemy manager's boss fields, and a
 * coroutine loop drives the attacks. Idle plays the idle animation, waits idleTime, moves
 * attack_index on cyclically up to max_index and runs the matching BossIndex coroutine; the
 * subclasses override those and start Idle again at their end, so the loop keeps going. Dizzy
 * stops all running coroutines, then DizzyLive, which subclasses call every frame while isDizzy,
 * counts the stun down and restarts Idle. Hits taken while isAttack is set are resisted and show a
 * tip instead of damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossFather : Enemy
{
    [Header("BOSS特有")]
    protected bool isMove;
    [Header("组件")]
    public List<GameObject> bossBall = new List<GameObject>();

    protected int attack_index;
    protected float idleTime = 1;
    protected int max_index;


    /// <summary>
    /// 开始
    /// </summary>
    protected override void StartEnemy()
    {
        base.StartEnemy();
        // coll is replaced with this object's BoxCollider2D after the base setup; BossTiger later
        // overwrites it with a child collider.
        coll = GetComponent<BoxCollider2D>();
        health = enemyManager.bosshealth;
        power = enemyManager.bosspower;
        goard = enemyManager.bossgoard;
    }

    public void Hit(int num, Transform tra, int force, int high, int switch_on)
    {
        if (isDie)
        {
            return;
        }
        // The camera shakes even when the hit is then resisted; only a dead boss skips it.
        Camera.main.GetComponent<CameraShakeEffect>().Trigger(0.25f, new Vector3(0.15f,0.15f,0));

        // While isAttack is true the whole hit is absorbed and CountHurt is never reached.
        if (isAttack)
        {
            roomManager.TipText("抵抗",new Vector4(200,0,0,255),transform);
            return;
        }
        CountHurt(num,tra,force,high,switch_on);
    }

    /// <summary>
    /// 玩家使用技能能否造成眩晕
    /// </summary>
    /// <param name="time"></param>
    public override void Dizzy(float time)
    {
        // Clearing isAttack before stopping the skill lets hits land for the rest of the stun.
        isAttack = false;
        DizzyStopSkill();
        ChangeAnim(IDLE,-1);

        if (health <= 0)
        {
            StartCoroutine(StopTimer(3));
        }
        else
        {
            StartCoroutine(StopTimer(2));
        }


        // Only half the given time is used, both for the countdown and for the particle lifetime:
        // a time of 4 gives a 2-second stun.
        dizzyTime = time / 2;
        isDizzy = true;
        Destroy(Instantiate(GameManager.vars.Particle[0], transform), time/2);
    }

    protected override void DizzyLive()
    {
        // isHurt stays true for the whole stun and is cleared together with isDizzy.
        isHurt = true;
        if (dizzyTime <= 0)
        {
            isDizzy = false;//解除眩晕
            isHurt = false;
            // Idle must be restarted here because Dizzy stopped every coroutine, including the
            // attack loop.
            StartCoroutine(Idle());
            Debug.Log("眩晕恢复");
        }
        else
            dizzyTime -=Time.deltaTime;//人物每帧减少眩晕时间
    }

    protected virtual void DizzyStopSkill()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// 设置死亡
    /// </summary>
    protected override void DieTimer()
    {
        // Counts the kill, gives the player 2 blue and broadcasts the task event with the player's
        // and boss's object names before destroying the boss.
        roomManager.killNum++;
        roomManager.player.blue +=2;
        //触发任务
        EventCenter.Broadcast<string,string>(EventType.Task,roomManager.player_obj.name,gameObject.name);
        Destroy(gameObject);
    }

    #region idle
    protected IEnumerator Idle()
    {
        if (isDie)
        {
            yield break;
        }
        ChangeAnim(IDLE, -1);
        isAttack = false;

        yield return new WaitForSeconds(idleTime);

        // attack_index starts at 0, so the first attack is index 1; with max_index 2 it cycles 1,
        // 2, 1, 2.
        attack_index++;
        if (attack_index > max_index)
        {
            attack_index = 1;
        }
        switch (attack_index)
        {
            case 1:
                yield return StartCoroutine(BossIndexOne());
                break;
            case 2:
                yield return StartCoroutine(BossIndexTwo());
                break;
            case 3:
                yield return StartCoroutine(BossIndexThree());
                break;
            // Index 3 is only reached when max_index is at least 3, and index 4 only idles again.
            case 4:
                yield return StartCoroutine(Idle());
                break;
            default:
                Debug.Log("没有这个技能");
                break;
        }
    }


    /// <summary>
    /// 让BOSS去释放技能
    /// </summary>
    ///技能函数
    protected virtual IEnumerator BossIndexOne()
    {
        Debug.Log("技能一");
        yield return new WaitForSeconds(1);
    }

    protected virtual IEnumerator BossIndexTwo()
    {
        Debug.Log("技能二");
        yield return new WaitForSeconds(1);
    }

    protected virtual IEnumerator BossIndexThree()
    {
        Debug.Log("技能三");
        yield return new WaitForSeconds(1);
    }
    #endregion
}
