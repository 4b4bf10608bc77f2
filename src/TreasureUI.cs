/*
 * Runs a relic panel. Toggle 0 means no relic, and toggle i stands for relic i-1, which is
 * unlocked once its saved level in savePlayer.saveTreasure is 1 or more. The field n holds the
 * current relic index and ties together selection, the description text and both upgrade buttons.
 * An upgrade costs 50 parts or 100 gold, succeeds half the time and stops at level 10.
 */
using UnityEngine;
using UnityEngine.UI;


public class TreasureUI : BaseUI
{
    MainUI mainUI;

    public Toggle[] btn;
    Text treasureInformationText;
    /// <summary>
    /// Relic index counted from 0; it is set from the saved choice on enable and from ButtonClick,
    /// and read by Information and Strengthen.
    /// </summary>
    int n;
    public override void OnAwake()
    {
        bind.GetUI<Button>(0).onClick.AddListener(() =>
        {
            Close();
        });
        mainUI = GameObject.Find("Canvas").GetComponent<MainUI>();
        treasureInformationText = transform.Find("informationPanel/TreasureInformationText").GetComponent<Text>();
    }

    private void OnEnable()
    {
        ChooseTreasure();
    }

    private void ChooseTreasure()
    {
        for (int i = 1; i < btn.Length; i++)
        {
            if (GameManager.instance.savePlayer.saveTreasure[i - 1] < 1)
            {
                btn[i].interactable = false;
            }
            else
            {
                btn[i].interactable = true;
            }
        } //显示遗物是否解锁



        n = GameManager.instance.Save.chooseTreasure;
        // A saved choice of -1, or a relic whose toggle is locked, falls back to the no-relic
        // toggle.
        if (n == -1)
        {
            btn[0].isOn = true; 
        }
        else if(btn[n+1].interactable == false)
        {
            btn[0].isOn = true;
        }
        else
        {
            btn[n + 1].isOn = true;
        }
    }

    /// <summary>
    /// 设置随身道具的内容
    /// </summary>
    public void FigureTreasure()
    {
        treasureInformationText.text = Information(GameManager.instance.savePlayer.saveTreasure[n]);
        GameManager.instance.Save.chooseTreasure = n;
        GameManager.instance.SaveDataByBin();
    }

    /// <summary>
    /// The field n picks which text is built, not lv; lv only fills in the numbers. An index
    /// outside 0 to 5 gives an empty string.
    /// </summary>
    private string Information(int lv)
    {
        if (n == 0)//菲尔普斯山寨防水机
        {
            // This is integer math: at level 7 the attack rate is 60 + 28 = 88% and the sow count
            // is 3 + 7/5 = 4.
            return string.Format("【菲尔普斯山寨防水机】\n" +
                                 "人在江湖飘，哪能不挨刀，俺是猪小布，保命用小号！猪小布的备用手机，可召唤一群母猪发起冲锋。\n\n" +
                                 "等级：{0}\n" +
                                 "攻击倍率：{1} %\n" +
                                 "召唤母猪个数：{2}\n" +
                                 "冷却时间：30秒", lv, 60 + lv * 4, 3 + lv / 5);
        }
        else if (n == 1)//爱情椅
        {
            // lv / 2 is integer division but lv / 2.5f is float, so level 3 gives 3 + 1 = 4% mana
            // per tick and a duration of 3 + 1.2 = 4.2 seconds.
            return string.Format("【爱情椅】\n" +
                                 "猪大力为猪益达亲手做的椅子，相传两人坐在椅子上可以迅速拉近距离。在椅子附近可持续恢复蓝量\n\n" +
                                 "等级：{0}\n" +
                                 "每次回蓝：{1}%\n" +
                                 "持续时间：{2}秒\n" +
                                 "冷却时间：35秒", lv, 3 + lv / 2, 3 + lv / 2.5f);
        }
        else if (n == 2)//口香糖
        {
            return string.Format("【口香糖】\n" +
                                 "清新口气你我更亲近，猪益达代言的口香糖，味道正宗，粘力惊人，被口香糖黏住的敌人将会陷入眩晕（对boss效果减半）\n\n" +
                                 "等级：{0}\n" +
                                 "攻击倍率：{1} %\n" +
                                 "眩晕时间：{2}\n" +
                                 "冷却时间：12秒", lv, 100 + lv * 3, 1 + lv / 2.5f);
            
        }
        else if(n == 3)//幸运星手链
        {
            return string.Format("【幸运星手链】\n" +
                                 "猪小布和猪貂蝉的定情手链，能证实的是，只有猪小布可以欺负猪貂蝉，其他人？没门！使用后将召唤猪小布灵魂，持续时间内，抵挡飞行子弹伤害\n\n" +
                                 "等级：{0}\n" +
                                 "持续时间：{1}秒\n" +
                                 "冷却时间：30秒", lv, 3 + lv / 2.5f);
        }
        else if(n == 4)//美少女魔法棒
        {
            return string.Format("【美少女魔法棒】\n" +
                                 "猪咖喱的隐藏身份，用最甜美的声音打败最强大的魔王，使用魔法棒后的一段时间内将持续提升自身暴击率\n\n" +
                                 "等级：{0}\n" +
                                 "提升暴击率：{1}%\n" +
                                 "持续时间：{2}秒\n" +
                                 "冷却时间：35秒", lv, 10 + lv * 1.5f, 5 + lv);
        }
        else if (n == 5)//豪华手抓饼
        {
            return string.Format("【豪华手抓饼】\n" +
                                 "猪小咸的专属奢华版手抓饼，特制培根加蛋 ，DoubleCheese变态辣！饱腹神器，使用后持续恢复一定的血量。\n\n" +
                                 "等级：{0}\n" +
                                 "回血量：{1}%\n" +
                                 "持续时间：3秒\n" +
                                 "冷却时间：90秒", lv, 10 + lv * 5);
        }
        return "";
    }

    /// <summary>
    /// 强化
    /// </summary>
    public void StrengthenByGearButton()
    {
        // A choice of -1 means no relic is selected, so nothing is spent.
        if (GameManager.instance.Save.chooseTreasure == -1)
        {
            GameManager.instance.SetTip("强化了个寂寞");
        }
        else
        {
            if (GameManager.instance.Save.room >= 50)
            {
                if (GameManager.instance.savePlayer.saveTreasure[n] < 10)
                {
                    Strengthen();
                    // The 50 parts are taken whether Strengthen succeeds or fails, and both saves
                    // run after it.
                    GameManager.instance.Save.room -= 50;
                    GameManager.instance.ForeverSave("savePlayer");
                    mainUI.MainSave();
                }
                else
                {
                    GameManager.instance.SetTip("等级已达上限");
                }
            } 	
            else
            {
                GameManager.instance.SetTip("零件不足");
            }
        }
    }

    /// <summary>
    /// 强化
    /// </summary>
    public void StrengthenByGoldButton()
    {
        if (GameManager.instance.Save.chooseTreasure == -1)
        {
            GameManager.instance.SetTip("强化了个寂寞");
        }
        else
        {
            if (GameManager.instance.Save.gold >= 100)
            {
                if (GameManager.instance.savePlayer.saveTreasure[n] < 10)
                {
                    Strengthen();
                    // As with parts, the 100 gold is spent even when the upgrade fails.
                    GameManager.instance.Save.gold -= 100;
                    GameManager.instance.ForeverSave("savePlayer");
                    mainUI.MainSave();
                }
                else
                {
                    GameManager.instance.SetTip("等级已达上限");
                }
            } 	
            else
            {
                GameManager.instance.SetTip("金币不足");
            }
        }
    }

    private void Strengthen()
    {
        // The integer range gives 0 or 1, an even chance that the level stays or rises by one.
        switch (Random.Range(0, 2))
        {
            case 0:
                GameManager.instance.SetTip("强化失败");
                break;
            case 1:
                GameManager.instance.savePlayer.saveTreasure[n]++;
                treasureInformationText.text = Information(GameManager.instance.savePlayer.saveTreasure[n]);
                GameManager.instance.SetTip("强化成功");
                mainUI.GetPropPanel(GameManager.vars.TreasureIcon[n], "恭喜你！强化成功，等级+1");
                break;
        }
    }

    public void NullButtonClick()
    {
        treasureInformationText.text = "真正的勇士，不屑于使用道具";
        // Only the choice held in Save is cleared here; n keeps its last value.
        GameManager.instance.Save.chooseTreasure = -1;
    }
    public void ButtonClick(int a)
    {
        // a is a relic index from 0, on the same scale as n, which ChooseTreasure maps to toggle a
        // + 1.
        n = a;
        FigureTreasure();
    }
}
