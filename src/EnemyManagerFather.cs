/*
 * Sets minion and boss stats from the room manager's roomLevel, scaled by the scene mode, and
 * spawns prefabs loaded from Resources under three child points. Start must run before the stats
 * are read, and a subclass calls FindPoint in its Awake so the points exist before Spawn runs.
 * GenerateEnemy and FixedEnemy share one countdown g, so calling both in the same frame spends one
 * timer. Each spawned minion's Enemy is appended to EnemyList, and nothing here removes entries,
 * so destroyed enemies remain as null items.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base enemy manager: on the room's "EnemyManager", sets the enemy stats from the floor and spawns
/// minions and the boss at its points.
/// </summary>
public class EnemyManagerFather : MonoBehaviour
{
    public ManagerFather roomManager;
    public List<Enemy> EnemyList = new List<Enemy>();
    //敌人图层
    public int layer = 10;

    [Header("怪物属性")]
    public int enemyhealth;
    public int enemypower;
    public int enemygoard;
    public int bosshealth;
    public int bosspower;
    public int bossgoard;

    [Header("生成点")]
    public Transform point1;
    public Transform point2;
    public Transform point3;

    //生成间隔与倒计时
    public float GenerateCD = 5;
    public float g = 5;
    public GameObject Boss;
    public bool loadBoss = true;

    public virtual void Start()
    {
        // The stats below depend on this manager's roomLevel, so it is found on the object named
        // "GameManager" before they are computed.
        roomManager = GameObject.Find("GameManager").GetComponent<ManagerFather>();
        // 地狱无尽和极限挑战的怪物更强
        float mult = 1;
        if (GameManager.SceneIndex == SceneIndex.地狱无尽) mult = 2;
        if (GameManager.SceneIndex == SceneIndex.极限挑战) mult = 3;
        int lv = roomManager.roomLevel;
        // Example: roomLevel 4 in 地狱无尽 (mult 2) gives enemyhealth (100+80)*2 = 360 and enemypower
        // (10+8)*2 = 36; the goard values are not multiplied and are capped at 60 and 70.
        enemyhealth = (int)((100 + lv * 20) * mult);
        enemypower = (int)((10 + lv * 2) * mult);
        enemygoard = Mathf.Min(5 + lv, 60);
        bosshealth = (int)((1000 + lv * 100) * mult);
        bosspower = (int)((20 + lv * 3) * mult);
        bossgoard = Mathf.Min(10 + lv, 70);
    }

    protected void FindPoint()
    {
        point1 = transform.Find("point1");
        point2 = transform.Find("point2");
        point3 = transform.Find("point3");
    }

    /// <summary>
    /// 生成一次 BOSS
    /// </summary>
    public void LoadBossData(int i)
    {
        // The loadBoss latch makes every call after the first do nothing, and the boss is parented
        // under point2.
        if (!loadBoss) return;
        loadBoss = false;
        Boss = Instantiate(Resources.Load("Boss/" + GameManager.instance.BossIntToString(i)) as GameObject, point2);
    }

    /// <summary>
    /// 每隔 GenerateCD 生成一个随机小怪
    /// </summary>
    public void GenerateEnemy()
    {
        // Random.Range with ints excludes the upper bound, so prefabs enemy0 to enemy8 can be
        // chosen.
        if (CountDown()) Spawn(Random.Range(0, 9));
    }

    /// <summary>
    /// 每隔 GenerateCD 生成指定小怪
    /// </summary>
    public void FixedEnemy(int i)
    {
        if (CountDown())
        {
            Spawn(i);
            // Only fixed spawns are counted into roomManager.enemyNum; random spawns are not.
            roomManager.enemyNum++;
        }
    }

    bool CountDown()
    {
        // Returns true once per GenerateCD seconds; g is reset to GenerateCD rather than topped
        // up, so any overshoot (g = -0.01 with GenerateCD 2 becomes 2) is dropped.
        g -= Time.deltaTime;
        if (g > 0) return false;
        g = GenerateCD;
        return true;
    }

    void Spawn(int i)
    {
        Transform[] points = { point1, point2, point3 };
        // One of the three points is picked uniformly (0 to 2), and the enemy becomes its child.
        GameObject enemy = Instantiate(Resources.Load("Enemy/enemy" + i) as GameObject, points[Random.Range(0, 3)]);
        EnemyList.Add(enemy.GetComponent<Enemy>());
    }
}
