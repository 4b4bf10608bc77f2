/*
 * Reward screen that offers three random buffs. Each offer is a Vector2 of (type 0–9, amount),
 * built by BuffRenovate through the shared liveBuff and liveText fields. Picking an offer passes
 * it to ManagerFather.BuffAdd and counts it against a cap of ten. The panel then closes and the
 * next game starts. The fourth button rerolls all three offers for 10 gold.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffPanel : BaseUI
{

    ManagerFather roomManager;
    private int buffCount;//buff进入数量
    private int maxBuffCount = 10;//最大进入数
    private Text buff1text;
    private Text buff2text;
    private Text buff3text;
    Vector2 buff1;
    Vector2 buff2;
    Vector2 buff3;

    Vector2 liveBuff;//实时Buff
    string liveText;//实时text
    public override void OnAwake()
    {
        roomManager = GameObject.Find("GameManager").GetComponent<ManagerFather>();
        buff1text = transform.Find("buff1/Text").GetComponent<Text>();
        buff2text = transform.Find("buff2/Text").GetComponent<Text>();
        buff3text = transform.Find("buff3/Text").GetComponent<Text>();
        // The lambdas read buff1–buff3 at click time, so a reroll changes what each button grants
        // without registering the listeners again.
        bind.GetUI<Button>(0).onClick.AddListener(() => { ChooseBuff(buff1); });
        bind.GetUI<Button>(1).onClick.AddListener(() => { ChooseBuff(buff2); });
        bind.GetUI<Button>(2).onClick.AddListener(() => { ChooseBuff(buff3); });
        bind.GetUI<Button>(3).onClick.AddListener(AgainBuff);
    }
    private void OnEnable()
    {
        NewBuff();
        // Pauses the game while the panel is open. ChooseBuff sets timeScale back to 1.
        Time.timeScale = 0;
    }
    void NewBuff()
    {
        // BuffRenovate overwrites liveBuff and liveText on every call, so each offer must be
        // copied out before the next roll.
        BuffRenovate();
        buff1 = liveBuff;
        buff1text.text = liveText;
        BuffRenovate();
        buff2 = liveBuff;
        buff2text.text = liveText;
        BuffRenovate();
        buff3 = liveBuff;
        buff3text.text = liveText;
    }
    /// <summary>
    /// 刷新buff 获得Vector2 返回
    /// </summary>
    /// <returns></returns>
    Vector2 BuffRenovate()
    {
        // Random.Range with ints excludes the upper bound, so the type is 0–9; for example, type 0
        // then rolls an amount of 10–15.
        int buffLen = Random.Range(0, 10);
        int num = 0;
        if (buffLen == 0)
        {
            num = Random.Range(10, 16);
            liveText = "攻击力+" + num.ToString() + "%";
        }
        else if (buffLen == 1)
        {
            num = Random.Range(30, 101);
            liveText = "恢复生命值" + num.ToString() + "%";
        }
        else if (buffLen == 2)
        {
            num = Random.Range(10, 26);
            liveText = "生命上限+" + num.ToString() + "%";
        }
        else if (buffLen == 3)
        {
            num = Random.Range(50, 101);
            liveText = "恢复蓝量" + num.ToString() + "%";
        }
        else if (buffLen == 4)
        {
            num = Random.Range(3, 11);
            liveText = "暴击率+" + num.ToString();
        }
        else if (buffLen == 5)
        {
            num = Random.Range(5, 11);
            liveText = "经验+" + num.ToString();
        }
        else if (buffLen == 6)
        {
            num = Random.Range(5, 16);
            liveText = "金币+" + num.ToString();
        }
        else if (buffLen == 7)
        {
            liveText = "下层怪物等级不变";
        }
        else if (buffLen == 8)
        {
            num = Random.Range(3, 7);
            liveText = "防御力+" + num.ToString();
        }
        else if (buffLen == 9)//零件数量
        {
            num = Random.Range(3, 10);
            liveText = "零件+" + num.ToString();
        }
        // x holds the type and y the amount. Type 7 rolls no amount, so its y stays 0.
        return liveBuff = new Vector2(buffLen, num);
    }

    /// <summary>
    /// 重新刷新buff
    /// </summary>
    public void AgainBuff()
    {
        // A reroll costs 10 gold: with 25 gold it leaves 15 and rolls three new offers. Below 10
        // gold a tip is shown instead.
        if (GameManager.instance.Save.gold >= 10)
        {
            GameManager.instance.Save.gold -= 10;
            NewBuff();
        }
        else
            transform.parent.GetComponent<RoomUI>().SetTip("金币不足");

        Debug.Log("sss");
    }
    private void ChooseBuff(Vector2 buff)
    {
        Time.timeScale = 1f;
        // After ten accepted buffs the choice is dropped with a tip, but the panel still closes
        // and the next game still starts.
        if (buffCount < maxBuffCount)
        {
            buffCount++;
            GameObject.Find("GameManager").GetComponent<ManagerFather>().BuffAdd(buff);
        }
        else
            transform.parent.GetComponent<RoomUI>().SetTip("BUFF已达上限");
        Close(false);//关闭UI
        Time.timeScale = 1f;
        roomManager.roomUI.NextGame();
    }
}
