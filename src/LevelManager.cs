/*
 * Room setup for a level. On Awake it loads the room prefab chosen on GameManager and attaches a
 * LevelEnemyManager to that room's EnemyManager child. It then copies the boss and enemy settings
 * from GameManager into both itself and that component. base.Awake runs before GetLevel, and
 * roomLevel is taken from player after the drink buff.
 */
using UnityEngine;

public class LevelManager : ManagerFather
{
    //玩家number index以及用于判断生成boss和小兵的bool值
    [Header("房间编号")]
    public int roomNum;
    [Header("能否生成boss")]
    public bool canBoss;
    [Header("能否生成小怪")]
    public bool canEnemy;

    [Header("小怪类型")]
    public int enemyIndex;
    [Header("BOSS类型")]
    public int bossIndex;


    //2021.7.10 出生时获取等级
    protected override void Awake()
    {
        base.Awake();
        GetLevel();
        LastSet(false, "");
        DrinkBuff();
        roomLevel = player.level;
    }

    //2021.8.3 获取场景
    public void GetLevel()
    {
        roomNum = GameManager.instance.RoomIndex;
        // The prefab path is built from the room number, so room 3 loads Resources/Room/room3. The
        // prefab needs a child named EnemyManager.
        roomScene = Instantiate(Resources.Load("Room/room" + roomNum) as GameObject, transform);
        enemyManager = roomScene.transform.Find("EnemyManager").gameObject.AddComponent<LevelEnemyManager>();
        LevelEnemyManager levelEnemy = enemyManager as LevelEnemyManager;
        canBoss = GameManager.instance.CanBoss;
        canEnemy = GameManager.instance.CanEnemy;
        bossIndex = GameManager.instance.BossIndex;
        enemyIndex = GameManager.instance.EnemyIndex;
        enemyMaxNum = GameManager.instance.EnemyMaxNum;

        levelEnemy.canBoss = canBoss;
        levelEnemy.canEnemy = canEnemy;
        levelEnemy.enemyNum = enemyIndex;
        levelEnemy.bossNum = bossIndex;

    }

}
