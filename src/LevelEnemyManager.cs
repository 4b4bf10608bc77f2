/*
 * Enemy spawner for a level. Once the dialogue has reached its trigger line, it spawns the boss
 * and regular enemies, and it reopens the dialogue when the win condition is met. WinChoose fixes
 * the condition in Start: 1 needs the boss gone and 2 needs every enemy killed. A condition of 0
 * matches at once because winNum starts at 0.
 */
using UnityEngine;

public class LevelEnemyManager : EnemyManagerFather
{
    protected int win;
    protected int winNum;//胜利标准 0无条件 1杀boss 2杀小怪 1对应canBoss 2对应canEnemy

    //设置生成数量
    public bool canBoss;
    public bool canEnemy;
    public int enemyNum;
    public int bossNum; 

    private void Awake()
    {
        FindPoint();
    }

    public override void Start()
    {
        base.Start();
        g = GenerateCD;
        // Boss is set to this object so that it stays non-null until it is replaced or destroyed.
        // A null Boss sets winNum to 1.
        Boss = gameObject;
        GenerateCD = 2;
        win = WinChoose();
    }

    private void Update()
    {
        if (roomManager.roomUI.speakUI.sdNum >= roomManager.roomUI.speakUI.sd1)
        {
            if (loadBoss && canBoss)
            {
                LoadBossData(bossNum);
                
            }
            if (canEnemy && roomManager.enemyNum < roomManager.enemyMaxNum)
            {
                FixedEnemy(enemyNum);
            }
        }
        if (Boss == null) winNum = 1;
        if (roomManager.killNum == roomManager.enemyMaxNum)
        {
            // A kill count equal to the maximum counts as a win only when no boss is expected.
            if(!canBoss)winNum = 2;
        }

        if (win == winNum&& roomManager.roomUI.speakUI != null)
        {
            roomManager.roomUI.speakUI.Active();
        }
    }

    public int WinChoose()
    {
        if (canBoss) return 1;
        if (canEnemy && !canBoss) return 2;
        return 0;
    }

}
