/*
 * Enemy spawner for challenge rooms: it spawns enemies on a 30-second cooldown, loads boss data
 * for the chosen challenge NPC, and broadcasts a single Victory with reward values once the boss
 * is gone.
 */
using UnityEngine;

public class ChallengeEnemyManager : EnemyManagerFather
{
    private void Awake()
    {
        FindPoint();
    }

    public override void Start()
    {
        base.Start();
        //生成CD
        GenerateCD = 30f;
        LoadBossData(GameManager.instance.challengeNPC);
    }

    private void Update()
    {
        GenerateEnemy();
        //当BOSS死亡后
        if (Boss == null)
        {
            // Rewards scale with roomLevel: level 50 gives 30 and 15, plus a random 3 to 8 and a
            // last entry of 100.
            int[] Levelup = new int[] { (int)(roomManager.roomLevel*0.6f),
                                        (int)(roomManager.roomLevel*0.3f),
                                        Random.Range(3,9),100 };
            // In that scene only, the chance is 5 + roomLevel/10 percent (10% at level 50), and
            // the last entry then becomes 5 or 19.
            if(Random.Range(0,100) < 5+roomManager.roomLevel/10 && GameManager.SceneIndex==SceneIndex.挑战七爷)
            {
                if (Random.Range(0, 2) == 0)
                {
                    Levelup[3] = 5;
                }
                else
                {
                    Levelup[3] =19;
                }
            }
            EventCenter.Broadcast(EventType.Victory, true, Levelup);
            // Boss points to this object afterward, so the null check fails and Victory is
            // broadcast only once.
            Boss = gameObject;//防止多次调用
        }
    }
}
