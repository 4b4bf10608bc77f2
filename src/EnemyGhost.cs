/*
 * Floating enemy that never chases: every 4 to 7 s it takes a new random velocity, faces the
 * player, plays its attack and 0.25 s later fires a PointEnemyBall.
 */
using UnityEngine;

public class EnemyGhost : EnemyFather
{
    public Vector2 vector2;

    void Start()
    {
        StartEnemy();
        attackAnimTimer = (float)15 / 30;

        IDLE = "ghost_idle";
        MOVE = "ghost_idle";
        ATTACK = "ghost_attack";
        HURT = "ghost_hurt";
        DIE = "ghost_die";
        attackCountdown = Random.Range(4, 8);
        rb.velocity = new Vector2(Random.Range(-2, 3), Random.Range(-2, 2));
    }

    protected override void EnemyMoveAI()
    {
        if (isAttack || isHurt || isDie)
        {
            return;
        }
        attackCountdown -= Time.deltaTime;
        if (attackCountdown <= 0)
        {
            rb.velocity = new Vector2(Random.Range(-2, 3), Random.Range(-2, 2));
            ChangeAnim(ATTACK, 1);
            isAttack = true;
            Direction();
            StartCoroutine(StopTimer(1));
            Invoke("Shoot", 0.25f);
            attackCountdown = Random.Range(4, 8);
        }
    }
    private void Shoot()
    {
        PointEnemyBall a = Instantiate(enemyBall, transform).GetComponent<PointEnemyBall>();
        a.Power = power;
        // abs was set by Direction when the attack began, so the shot aims where the player was
        // then.
        a.vector2 = new Vector2(abs.x, abs.y).normalized;
        a.liveTime = 5;
        // The ball draws at its layer minus one, so this puts it on the ghost's own layer.
        a.layer = layer + 1;
    }
}
