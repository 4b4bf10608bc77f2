using UnityEngine;

/// <summary>
/// Manager of the endless and training modes: starts at the best floor; each cleared floor goes on
/// through NextRoom.
/// </summary>
public class UnilimitedManager : ManagerFather
{
    protected override void Awake()
    {
        base.Awake();
        //开局层数=历史最高层数
        roomLevel = GameManager.instance.savePlayer.highLevel;
        roomScene = Instantiate(Resources.Load("Room/room" + Random.Range(0, GameManager.instance.maxRoom)) as GameObject, transform);
        enemyManager = roomScene.transform.Find("EnemyManager").gameObject.AddComponent<EnemyManager>();
        LastSet();
        DrinkBuff();
    }
}
