/*
 * Room-run controller that other managers build on. It shows the victory panel half a second after
 * the victory event and counts play time each frame. NextRoom saves progress, swaps in a random
 * room prefab and adds an EnemyManager to it. A short wait later, LastSet spawns the chosen
 * character or moves the existing one to the new spawn point. QuitSave writes the best floor and
 * the character's level and experience back through GameManager. BuffAdd and DrinkBuff change the
 * live player's stats and append a line to buffStr for each effect.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static UIManager;

public class ManagerFather : MonoBehaviour
{
    //玩家数据
    protected Dictionary<string, string> playerData = new Dictionary<string, string>();
    //玩家生出点
    public Transform playerpoint = null;
    /// <summary>
    /// Spawned character object; once created, it and player are reused for every later room.
    /// </summary>
    public GameObject player_obj = null;
    //玩家
    public PlayerFather player = null;
    /// <summary>
    /// Current room instance, destroyed and replaced by each NextRoom.
    /// </summary>
    public GameObject roomScene = null;
    public RoomUI roomUI = null;
    /// <summary>
    /// Stays null until assigned, which ChangeEnemyAttackTra checks before touching enemies.
    /// </summary>
    public EnemyManagerFather enemyManager = null;
    //房间层数
    public int roomLevel = 0;
    //游戏时间
    public float playTime = 0;
    //击杀数量
    public float killNum = 0;
    //当前地图总共生怪等级
    public int one = 0;
    public int two = 0;
    public int three = 0;
    //当前地图怪物数量
    public int enemyNum = 0;

    protected virtual void Awake()
    {
        Application.targetFrameRate = 60;
        // Needs an active object named Canvas carrying RoomUI, since GameObject.Find skips
        // inactive objects.
        roomUI = GameObject.Find("Canvas").GetComponent<RoomUI>();
        GameManager.instance.PlayeBG(2);
        // Paired with the removal in OnDestroy so the event center drops this handler once the
        // manager is gone.
        EventCenter.AddListener<bool, int[]>(EventType.Victory, Victory);
    }
    private void OnDestroy()
    {
        EventCenter.RemoveListener<bool, int[]>(EventType.Victory, Victory);
    }


    private void Victory(bool arg, int[] arg1)
    {
        // The handler only starts the coroutine, so the event sender returns at once and the panel
        // appears after the delay.
        StartCoroutine(Vic(arg, arg1));
    }
    IEnumerator Vic(bool arg, int[] arg1)
    {
        //延时显示，使得页面停顿在目标处
        yield return new WaitForSeconds(0.5f);
        UIManager.instance.ShowAndGetUI<VictoryPanel>("Room/VictoryPanel").SetVictoryPanel(arg, arg1);
    }
    public virtual void Update()
    {
        // Time.deltaTime is scaled time, so a timeScale of 0 stops this count.
        playTime += Time.deltaTime;
    }
    //切换下一个场景
    public void NextRoom()
    {
        // QuitSave runs before the old room is destroyed, while player still holds the finished
        // room's level and experience.
        enemyNum = 0;
        QuitSave();
        Destroy(roomScene);
        // Random.Range with int bounds excludes the maximum, so maxRoom 5 picks one of Room/room0
        // to Room/room4; the room is parented under this manager.
        roomScene = Instantiate(Resources.Load("Room/room" + Random.Range(0, GameManager.instance.maxRoom).ToString()) as GameObject, transform);
        // Every room prefab must have a direct child named EnemyManager for this lookup to
        // succeed.
        enemyManager = roomScene.transform.Find("EnemyManager").gameObject.AddComponent<EnemyManager>();
        // Destroy only takes effect at the end of the frame, so the 0.1 second wait lets the old
        // room disappear before LastSet finds playerPoint by name.
        StartCoroutine(Last());
    }

    IEnumerator Last()
    {
        yield return new WaitForSeconds(0.1f);
        LastSet();
    }

    /// <summary>
    /// 子类的进入下一个场景函数中必须调用它发送
    /// </summary>
    public void LastSet(bool Zhiding = false, string name = "")
    {
        playerpoint = GameObject.Find("playerPoint").transform;
        // The first call creates the character; later calls keep the same player, with its stats
        // and buffs, and only reposition it.
        if (player == null)
        {
            string str = "";
            // Zhiding lets a caller force a character by name; otherwise the saved choice is used.
            if (Zhiding)
            {
                str = name;
            }
            else
            {
                str = GameManager.instance.Save.choosename;
            }
            // The name builds the prefab path and also selects the component branch below, so
            // every prefab name must match one branch.
            player_obj = Instantiate(Resources.Load("Player/" + str) as GameObject, playerpoint);
            if (str == "Xiaobu")
            {
                player = player_obj.AddComponent<PlayerXiaobu>();
                player.level = GameManager.instance.savePlayerLevel.xiaobu_Level;
                player.exp = GameManager.instance.savePlayerLevel.xiaobu_Exp;
            }
            else if (str == "Dali")
            {
                player = player_obj.AddComponent<PlayerDali>();
                player.level = GameManager.instance.savePlayerLevel.dali_Level;
                player.exp = GameManager.instance.savePlayerLevel.dali_Exp;
            }
            else if (str == "Yida")
            {
                player = player_obj.AddComponent<PlayerYida>();
                player.level = GameManager.instance.savePlayerLevel.yida_Level;
                player.exp = GameManager.instance.savePlayerLevel.yida_Exp;
            }
            else if (str == "Diaochan")
            {
                player = player_obj.AddComponent<PlayerDiaochan>();
                player.level = GameManager.instance.savePlayerLevel.diaochan_Level;
                player.exp = GameManager.instance.savePlayerLevel.diaochan_Exp;
            }
            else if (str == "Gali")
            {
                player = player_obj.AddComponent<PlayerGali>();
                player.level = GameManager.instance.savePlayerLevel.gali_Level;
                player.exp = GameManager.instance.savePlayerLevel.gali_Exp;
            }
            else if (str == "Yifei")
            {
                player = player_obj.AddComponent<PlayerYifei>();
                player.level = GameManager.instance.savePlayerLevel.yifei_Level;
                player.exp = GameManager.instance.savePlayerLevel.yifei_Exp;
            }
            else if (str == "Xiaoxian")
            {
                player = player_obj.AddComponent<PlayerXiaoxian>();
                player.level = GameManager.instance.savePlayerLevel.xiaoxian_Level;
                player.exp = GameManager.instance.savePlayerLevel.xiaoxian_Exp;
            }
            else if (str == "Haitang")
            {
                player = player_obj.AddComponent<PlayerHaitang>();
                player.level = GameManager.instance.savePlayerLevel.haitang_Level;
                player.exp = GameManager.instance.savePlayerLevel.haitang_Exp;
            }
            else if (str == "Zhanbo")
            {
                player = player_obj.AddComponent<PlayerZhanbo>();
                player.level = GameManager.instance.savePlayerLevel.zhanbo_Level;
                player.exp = GameManager.instance.savePlayerLevel.zhanbo_Exp;
            }
            else if (str == "Shenqi")
            {
                player = player_obj.AddComponent<PlayerShenqi>();
                player.level = GameManager.instance.savePlayerLevel.shenqi_Level;
                player.exp = GameManager.instance.savePlayerLevel.shenqi_Exp;
            }
            else if (str == "Youyou")
            {
                player = player_obj.AddComponent<PlayerYouyou>();
                player.level = GameManager.instance.savePlayerLevel.youyou_Level;
                player.exp = GameManager.instance.savePlayerLevel.youyou_Exp;
            }
            else
            {
                Debug.Log("未找到玩家预制体");
                roomUI.SetTip("未找到玩家预制体");
            }
            // Config rows are keyed by the character's index as a string, so an index of 3 reads
            // dataDic["3"].
            player.playerData = ConfigManager.Instance.playersData.dataDic[GameManager.instance.PlayerStringToInt(str).ToString()];
            GameObject.Find("Main Camera").GetComponent<CameraFallow>().FindPlayer(player_obj);
        }
        else
        {
            // Only the world position jumps to the new spawn point; the parent is not changed.
            player_obj.transform.position = playerpoint.position;

            GameObject.Find("Main Camera").GetComponent<CameraFallow>().FindPlayer(player_obj);
        }
        Debug.Log("金币:" + GameManager.instance.Save.gold + "角色:" + GameManager.instance.Save.choosename + "等级:" + player.level + "经验:" + player.exp);
    }

    //随时调用，记录游戏数据
    public void QuitSave()
    {

        // The binary save is written first, then the best floor and per-character progress are
        // updated.
        GameManager.instance.SaveDataByBin();
        // A best floor is kept only in these three modes; a tie also rewrites it because the test
        // is >=.
        if (GameManager.SceneIndex == SceneIndex.普通无尽 || GameManager.SceneIndex == SceneIndex.地狱无尽 || GameManager.SceneIndex == SceneIndex.极限挑战)
        {
            if (roomLevel >= GameManager.instance.savePlayer.highLevel)
            {
                GameManager.instance.savePlayer.highLevel = roomLevel;
                GameManager.instance.ForeverSave("savePlayer");
            }
        }
        // Training mode stops here, so level and experience gained there are not copied back.
        if (GameManager.SceneIndex == SceneIndex.训练模式)
        {
            return;
        }
        //直接给
        if (GameManager.instance.Save.choosename == "Xiaobu")
        {
            // Each branch copies the live level and experience into the field pair for the saved
            // name; an unmatched name copies nothing.
            GameManager.instance.savePlayerLevel.xiaobu_Level = player.level;
            GameManager.instance.savePlayerLevel.xiaobu_Exp = player.exp;
        }
        else if (GameManager.instance.Save.choosename == "Dali")
        {
            GameManager.instance.savePlayerLevel.dali_Level = player.level;
            GameManager.instance.savePlayerLevel.dali_Exp = player.exp;
        }
        else if (GameManager.instance.Save.choosename == "Yida")
        {
            GameManager.instance.savePlayerLevel.yida_Level = player.level;
            GameManager.instance.savePlayerLevel.yida_Exp = player.exp;
        }
        else if (GameManager.instance.Save.choosename == "Diaochan")
        {
            GameManager.instance.savePlayerLevel.diaochan_Level = player.level;
            GameManager.instance.savePlayerLevel.diaochan_Exp = player.exp;
        }
        else if (GameManager.instance.Save.choosename == "Gali")
        {
            GameManager.instance.savePlayerLevel.gali_Level = player.level;
            GameManager.instance.savePlayerLevel.gali_Exp = player.exp;
        }
        else if (GameManager.instance.Save.choosename == "Yifei")
        {
            GameManager.instance.savePlayerLevel.yifei_Level = player.level;
            GameManager.instance.savePlayerLevel.yifei_Exp = player.exp;
        }
        else if (GameManager.instance.Save.choosename == "Xiaoxian")
        {
            GameManager.instance.savePlayerLevel.xiaoxian_Level = player.level;
            GameManager.instance.savePlayerLevel.xiaoxian_Exp = player.exp;
        }
        else if (GameManager.instance.Save.choosename == "Haitang")
        {
            GameManager.instance.savePlayerLevel.haitang_Level = player.level;
            GameManager.instance.savePlayerLevel.haitang_Exp = player.exp;
        }
        else if (GameManager.instance.Save.choosename == "Zhanbo")
        {
            GameManager.instance.savePlayerLevel.zhanbo_Level = player.level;
            GameManager.instance.savePlayerLevel.zhanbo_Exp = player.exp;
        }
        else if (GameManager.instance.Save.choosename == "Shenqi")
        {
            GameManager.instance.savePlayerLevel.shenqi_Level = player.level;
            GameManager.instance.savePlayerLevel.shenqi_Exp = player.exp;
        }
        else if (GameManager.instance.Save.choosename == "Youyou")
        {
            GameManager.instance.savePlayerLevel.youyou_Level = player.level;
            GameManager.instance.savePlayerLevel.youyou_Exp = player.exp;
        }
        // When the savePlayer entry at this character's index is 0, the choice resets to the
        // default name, and a later LastSet without Zhiding loads that prefab.
        if (GameManager.instance.savePlayer.savePlayer[GameManager.instance.PlayerStringToInt(GameManager.instance.Save.choosename)] == 0)
        {
            GameManager.instance.Save.choosename = "Xiaobu";
        }
        GameManager.instance.ForeverSave("savePlayerLevel");
        // Called a second time so it runs after the level, experience and choosename updates
        // above.
        GameManager.instance.SaveDataByBin();
    }
    //用于ui显示
    public void TipText(string text, Color colorNum, Transform tr)
    {
        // The pooled object from slot 1 must have a TextMesh on its first child and a Particle on
        // its root; it gets one second of life.
        GameObject gm = PlayPool.instance.GetFormPool(1);
        gm.transform.position = tr.position;
        gm.transform.GetChild(0).GetComponent<TextMesh>().text = text;
        gm.transform.GetChild(0).GetComponent<TextMesh>().color = colorNum;
        gm.GetComponent<Particle>().liveTime = 1;
    }

    //Buff
    public string buffStr = "";
    /// <summary>
    /// buff.x picks the effect and buff.y its amount. Percent kinds scale a current or maximum
    /// stat, flat kinds add buff.y truncated to int, and an unknown kind only logs. buff.y is a
    /// float, so buff.y / 100 is not integer division.
    /// </summary>
    public void BuffAdd(Vector2 buff)
    {
        if (buff.x == 0)
        {
            // With power 200 and buff (0, 15), power becomes 200 + (int)(200 * 0.15) = 230;
            // repeated attack buffs compound on the raised value.
            player.power += (int)(player.power * (buff.y / 100));
            buffStr += "【攻击力+" + ((int)buff.y).ToString() + "%】\n";
            return;
        }
        if (buff.x == 1)
        {
            // Heals by a share of the maximum: health_max 500 with buff.y 20 adds 100.
            player.health += (int)(player.health_max * (buff.y / 100));
            buffStr += "【恢复生命值" + ((int)buff.y).ToString() + "%】\n";
            return;
        }
        if (buff.x == 2)
        {
            // Raises the maximum only; current health stays as it is.
            player.health_max += (int)(player.health_max * (buff.y / 100));
            buffStr += "【生命上限+" + ((int)buff.y).ToString() + "%】\n";
            return;
        }
        if (buff.x == 3)
        {
            player.blue += (int)(player.blue_max * (buff.y / 100));
            buffStr += "【恢复蓝量" + ((int)buff.y).ToString() + "%】\n";
            return;
        }
        if (buff.x == 4)
        {
            // Flat kinds add buff.y itself, so (4, 5) adds 5 to roit, not 5 percent of it.
            player.roit += (int)(buff.y);
            buffStr += "【暴击率+" + ((int)buff.y).ToString() + "】\n";
            return;
        }
        if (buff.x == 5)
        {
            player.exp += (int)(buff.y);
            buffStr += "【经验+" + ((int)buff.y).ToString() + "】\n";
            return;
        }
        if (buff.x == 6)
        {
            GameManager.instance.Save.gold += (int)(buff.y);
            buffStr += "【金币+" + ((int)buff.y).ToString() + "】\n";
            return;
        }
        if (buff.x == 7)
        {
            // Lowers roomLevel by one; no player stat changes.
            roomLevel--;
            buffStr += "【下层怪物等级不变】\n";
            return;
        }
        if (buff.x == 8)
        {
            player.goard += (int)(buff.y);
            buffStr += "【防御力+" + ((int)buff.y).ToString() + "】\n";
            return;
        }
        if (buff.x == 9)
        {
            GameManager.instance.Save.room += (int)(buff.y);
            buffStr += "【零件+" + ((int)buff.y).ToString() + "】\n";
            return;
        }
        Debug.Log("meiyou");
    }

    //饮料 buff
    public void DrinkBuff()
    {
        // Drink values 1 to 4 each apply one effect; any other value applies nothing but still
        // passes through the reset and save below.
        int num = GameManager.instance.savePlayer.drink;
        if (num == 1)
        {
            player.blue_max += 30;
            player.blue += 30;
            buffStr += "【牛奶】\n";
        }
        else if (num == 2)
        {
            player.roit += 10;
            buffStr += "【葡萄酒】\n";

        }
        else if (num == 3)
        {
            player.moveSpeed += 1.2f;
            buffStr += "【快乐水】\n";
        }
        else if (num == 4)
        {
            player.Resurrection = true;
            buffStr += "【鸡尾酒】\n";
        }
        // Outside training mode the drink is used up; in training mode it stays, and the record is
        // saved either way.
        if (GameManager.SceneIndex != SceneIndex.训练模式)
        {
            GameManager.instance.savePlayer.drink = 0;
        }
        GameManager.instance.ForeverSave("savePlayer");
    }

    //设置所有怪物为盯住某个东西
    public void ChangeEnemyAttackTra(Transform target)
    {
        if (enemyManager == null)
        {
            return;
        }
        // Only enemies in the list at call time are retargeted; enemies added later keep their own
        // target.
        for (int i = 0; i < enemyManager.EnemyList.Count; i++)
        {
            enemyManager.EnemyList[i].killTra = target;
        }
    }

    public readonly float maxKill = 15;
    public int enemyMaxNum = 30;

}
