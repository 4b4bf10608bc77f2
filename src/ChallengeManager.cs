/*
 * Sets up a challenge room: it takes the level from GameManager, instantiates the room prefab
 * chosen by RoomIndex under this object, and attaches a ChallengeEnemyManager to the room's
 * EnemyManager child.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挑战关卡管理类
/// </summary>
public class ChallengeManager : ManagerFather
{
    protected override void Awake()
    {
        base.Awake();

        roomLevel = GameManager.instance.challengeLevel;
        roomScene = Instantiate(Resources.Load("Room/room" + GameManager.instance.RoomIndex) as GameObject, transform);
        //添加管理器后关联
        enemyManager = roomScene.transform.Find("EnemyManager").gameObject.AddComponent<ChallengeEnemyManager>(); 

        //设置最后一关的信息
        LastSet(false,"");

        //如果有喝酒坏处
        DrinkBuff();

    }
}
