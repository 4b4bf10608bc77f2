/*
 * Boss that starts its Idle coroutine in Start and overrides two skill hooks, each of which yields
 * back into Idle: BossIndexOne lets the normal chase-and-attack AI run for 6 s, and BossIndexTwo
 * plays a second attack and lays three projectiles at point. Update plays a rotating voice line
 * and runs the AI only while attackBool is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPCqiye : BossFather
{
    public Transform point;
    public bool attackBool;
    public AudioClip[] SpeakAC;
    public AudioClip[] AttackAC;
    protected float st;
    protected int index;
    protected float speakTime = 1;
    private readonly string ATTACK2 = "qiye_attack2";
    void Start()
    {
        StartEnemy();
        coll = transform.GetChild(1).GetComponent<Collider2D>();
        fallowX = 2;
        attackX = 2;
        attackY = 2;
        idleTime = 2;
        max_index = 2;
        attackAnimTimer = 0.67f;
        IDLE = "qiye_idle";
        HURT = "qiye_hurt";
        DIE = "qiye_die";

        MOVE = "qiye_move";
        ATTACK = "qiye_attack1";
        StartCoroutine(Idle());
    }
    void Update()
    {
        // Runs before the dizzy check, so voice lines keep playing while dizzy.
        SpeakAudio();
        if (isDizzy) { DizzyLive(); return; }
        if (attackBool) { EnemyMoveAI(); }
    }
    protected override IEnumerator AttackTimer()
    {
        GameManager.instance.PlayAudio(AttackAC[0], 1.3f, false);
        yield return new WaitForSeconds(0.5f);
        coll.enabled = true;
        yield return new WaitForSeconds(0.16f);
        coll.enabled = false;
    }
    protected override IEnumerator BossIndexOne()
    {
        if (isDie) { yield break; }
        attackBool = true;
        ChangeAnim(MOVE);
        yield return new WaitForSeconds(6);
        attackBool = false;
        yield return StartCoroutine(Idle());
    }
    protected override IEnumerator BossIndexTwo()
    {
        if (isDie) { yield break; }
        ChangeAnim(ATTACK2, 1);
        isAttack = true;
        GameManager.instance.PlayAudio(AttackAC[1], 1.3f, false);
        yield return new WaitForSeconds(1.58f);
        // Each ball spawns at point, then point steps one unit left, giving offsets 0, -1 and -2,
        // and the +3 below restores it. Each ball records point as its parent and is removed if
        // point is destroyed.
        for (int i = 0; i < 3; i++)
        {
            EnemyBallFather a = Instantiate<GameObject>(bossBall[0], point).GetComponent<EnemyBallFather>();
            point.localPosition -= Vector3.right;
            a.Power = power;
            a.liveTime = 3 * 15;
        }
        point.localPosition += Vector3.right * 3;
        isAttack = false;
        yield return StartCoroutine(Idle());
    }
    protected override void DizzyStopSkill()
    {
        base.DizzyStopSkill();
        attackBool = false;
    }
    protected void SpeakAudio()
    {
        st += Time.deltaTime;
        // The first line plays after 1 s and later ones every 15 to 39 s, cycling through SpeakAC.
        if (st >= speakTime)
        {
            GameManager.instance.PlayAudio(SpeakAC[index], 15f, false);
            index++;
            if (index > SpeakAC.Length - 1)
            {
                index = 0;
            }
            st = 0;
            speakTime = Random.Range(15, 40);
        }
    }
}
