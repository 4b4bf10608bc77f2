using UnityEngine;

/// <summary>
/// Enemies of the endless and training floors: minions come until maxKill have spawned; when all are
/// dead the floor is won.
/// </summary>
public class EnemyManager : EnemyManagerFather
{
    bool win;

    private void Awake()
    {
        FindPoint();
    }

    public override void Start()
    {
        base.Start();
        GenerateCD = 2;
        g = 2;
    }

    private void Update()
    {
        if (EnemyList.Count < roomManager.maxKill)
        {
            GenerateEnemy();
        }
        else if (!win && EnemyList.TrueForAll(e => e == null))
        {
            win = true;
            // 5% 几率掉落装备，100 表示没有
            int[] rewards = new int[] { 5 + roomManager.roomLevel / 2, 10 + roomManager.roomLevel, Random.Range(1, 4),
                                        Random.Range(0, 100) < 5 ? Random.Range(0, 25) : 100 };
            EventCenter.Broadcast(EventType.Victory, true, rewards);
        }
    }
}
