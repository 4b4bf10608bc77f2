/*
 * Adds the per-frame driver, stats taken from EnemyManager, the public Hit entry and a death step
 * that counts the kill, gives blue and exp and may drop a prop.
 */
using UnityEngine;
public class EnemyFather : Enemy
{
    [Header("组件")]
    public GameObject enemyBall;
    public GameObject sliderHp;

    public virtual void Update()
    {
        if (isDizzy) { DizzyLive(); return; }
        EnemyMoveAI();
    }
    protected override void StartEnemy()
    {
        base.StartEnemy();
        // The second child's collider is the attack hitbox that subclasses switch on and off.
        coll = transform.GetChild(1).GetComponent<Collider2D>();
        health = enemyManager.enemyhealth; health_max = health;
        power = enemyManager.enemypower;
        goard = enemyManager.enemygoard;

        // First patrol turn after 2 to 4 s, as integer Random.Range excludes 5.
        delayTime = Random.Range(2, 5);
    }
    public virtual void Hit(int num, Transform tra, int force, int high, int switch_on)
    {
        if (isInvincible || isDie) { return; }
        Camera.main.GetComponent<CameraShakeEffect>().Trigger(0.25f, new Vector3(0.15f, 0.15f, 0));
        CountHurt(num, tra, force, high, switch_on);
        if (sliderHp != null) { sliderHp.SetActive(true); }
        if (health <= 0)
        {
            GameManager.instance.Play(1, 2, 1f, false);
        }
    }
    protected override void DieTimer()
    {
        roomManager.killNum++;
        roomManager.player.blue += 2;
        int index = Random.Range(0, GameManager.vars.Prop.Count);
        // diaoluo starts at 1, so at most one prop drops, pushed up with a sideways force from -30
        // to 30.
        if (diaoluo > 0)
        {
            diaoluo--;
            GameObject a = Instantiate(GameManager.vars.Prop[index], transform.position, Quaternion.identity);
            a.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-30, 31), 150));
            Destroy(a, 20);
            roomManager.player.exp++;
        }
        Destroy(gameObject);
    }
}
