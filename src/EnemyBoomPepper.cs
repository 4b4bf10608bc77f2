using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Suicide enemy. It jumps at the player and blows up on its first attack.
/// </summary>
public class EnemyBoomPepper : EnemyFather
{
    public AudioClip au;
    void Start()
    {
        StartEnemy();
        // The first attack comes after 0.5s instead of the default 2s.
        attackCountdown = 0.5f;
        dieAnimTimer = 0.5f;
        hurtAnimTimer = 0.33f;
        attackAnimTimer = 1;

        IDLE = "BoomPapper_idle";
        MOVE = "BoomPapper_idle";
        ATTACK = "BoomPapper_attack";
        HURT = "BoomPapper_hurt";
        DIE = "BoomPapper_die";
    }
    public override void Update()
    {
        if (isDizzy) { DizzyLive(); return; }
        EnemyJumpAI();
    }
    protected override IEnumerator AttackTimer()
    {
        yield return new WaitForSeconds(attackAnimTimer);
        GameObject g = Instantiate<GameObject>(Resources.Load("Particel/Boom") as GameObject, transform);
        // The explosion is detached so it survives this object's destruction. DieTimer is skipped,
        // so no loot is given, but the pepper counts as a kill.
        g.transform.parent = null;
        g.GetComponent<Boom>().hurt = power;
        roomManager.killNum++;
        Destroy(gameObject);
    }
}
