/*
 * Runs a task board that rolls a random quest (a character, a boss, a gold reward and a story
 * line), stores it in the shared TaskManager and drives one button through its states.
 * TaskManager.isSuccessTask holds that state: 0 is offered, 1 is accepted and 2 is finished and
 * ready to claim. OnEnable redraws the stored task, and AcceptTask either accepts the task or pays
 * out and rolls a new one. BtnChooseText brings the button in line after each change.
 */
using UnityEngine;
using UnityEngine.UI;


public class TaskUI : BaseUI
{
    TaskManager taskManager;
    MainUI mainUI;
    public Text taskText;
    public Text acceptBtnText;
    public Button acceptBtn;

    /// <summary>
    /// These hold the identifier strings that GameManager returns; the shown names come from
    /// PlayerStringToName and BossStringToName.
    /// </summary>
    private string task_player = "";
    private string task_boss = "";
    private int task_gold;
    private string task_information = "";


    public override void OnAwake()
    {
        base.OnAwake();
        taskManager = GameObject.Find("StaticManager").GetComponent<TaskManager>();
        mainUI =transform.parent.GetComponent<MainUI>();
        bind.GetUI<Button>(0).onClick.AddListener(() =>
        {
            Close();
        });
    }

    private void OnEnable()
    {
        // An empty information string means no task is stored, so the text is left as it is.
        if (taskManager.information != "")
        {
            taskText.text = SetText(GameManager.instance.PlayerStringToName(taskManager.t_player),GameManager.instance.BossStringToName(taskManager.t_boss),taskManager.t_gold ,taskManager.information);
        }
        BtnChooseText();
    }

    /// <summary>
    /// 随机生成任务
    /// </summary>
    public void RefreshTask()
    {
        // Each refresh costs 10 gold; with less, the method returns before touching the current
        // task.
        if (GameManager.instance.Save.gold >= 10 )
        {
            GameManager.instance.Save.gold -= 10;
        }
        else
        {
            return;
        }

        // While isOnce is set, no earlier task listener is assumed, so only the flag is cleared;
        // otherwise the previous task's listener is removed before a new task is rolled.
        if (taskManager.isOnce)//是否有任务
        {
            taskManager.isOnce = false;
        }
        else//移除任务
        {
            taskManager.TaskRemoveListener();
        }

        task_player = GameManager.instance.PlayerIntToString(-1);//设置随机角色名
        task_boss = GameManager.instance.BossIntToString(-1);//设置随机boss名
        // The integer Random.Range excludes its upper bound, so the reward is 20 to 50.
        task_gold = Random.Range(20, 51);
        task_information = Information(GameManager.instance.PlayerStringToName(task_player), GameManager.instance.BossStringToName(task_boss));

        taskText.text = SetText(GameManager.instance.PlayerStringToName(task_player), GameManager.instance.BossStringToName(task_boss), task_gold, task_information);
        // A fresh task always starts offered (state 0), even if the previous one was accepted or
        // finished.
        taskManager.isSuccessTask = 0;
        taskManager.TaskInformation(task_player, task_boss, task_gold,task_information);

        BtnChooseText();
    }

    /// <summary>
    /// 接受任务
    /// </summary>
    public void AcceptTask()
    {
        // States 0 and 1 both subscribe the task listener and mark the task accepted; only state 2
        // pays the reward.
        if (taskManager.isSuccessTask != 2)
        {
            taskManager.TaskAddListener();
            taskManager.isSuccessTask = 1;
        }
        else
        {
            mainUI.GetPropPanel(GameManager.vars.spriteIcon[0],"领取成功",0);
            GameManager.instance.Save.gold += taskManager.t_gold;
            mainUI.MainSave();
            taskManager.isSuccessTask = 0;
            // Claiming rolls the next task at once, which also charges the 10 gold refresh fee.
            RefreshTask(); 
        }
        BtnChooseText();
    }

    private void BtnChooseText()
    {
        if (taskManager.isSuccessTask == 0)
        {
            acceptBtnText.text = "接受任务";
            acceptBtn.interactable = true;
        }
        else if (taskManager.isSuccessTask == 1)
        {
            acceptBtnText.text = "已接受";
            acceptBtn.interactable = false;
        }
        else if (taskManager.isSuccessTask == 2)
        {
            acceptBtnText.text = "领取奖励";
            acceptBtn.interactable = true;
        }
        else
        {
            acceptBtnText.text = "接受任务";
            acceptBtn.interactable = false;
        }
    }

    private string SetText(string player,string boss,int gold,string infor)
    {
        string task1 = string.Format("\n\n任务目标：使用{0}击败一次{1}", player, boss);
        string task2 = string.Format("\n奖励金币：{0}", gold);
        return infor + task1 + task2;
    }

    private string Information(string p,string b)
    {
        // The integer range gives 0 to 8, so the default branch is not reached. {0} is the
        // character and {1} the boss in most stories; case 3 passes the boss first, and case 2
        // uses only the character.
        switch (Random.Range(0, 9))
        {
            case 0:
                return string.Format("前天，公寓里许多东西莫名其妙地不见了，就连{0}的肥皂居然都被偷走了，几经查找之下，发现竟然是{1}干的，可恶，这可引起了众怒！",p,b);
            case 1:
                return string.Format("{0}在宁宁小店看上了一箱牛奶，他发现用了猪益达给的优惠卷后竟然只需要0.99元，立马就下单了，等回家打开时，却发现里面竟然是{1}。", p, b);
            case 2:
                return string.Format("最近里公寓总出现了一些奇怪的生物，非常凶狠，猪猪公寓下属委员会委托{0}进行清除，誓要还公寓一片安宁。", p);
            case 3:
                return string.Format("某天深夜，小小布突然大哭了起来，公寓里的猪猪都被吵醒了，赶到时发现{0}竟趴在他身上，作为守布者联盟一员的{1}大喝一声，出手将其赶走。", b, p);
            case 4:
                return string.Format("这天天气晴朗，{0}打算出门逛街，殊不知在路上突然被什么东西绊倒了，爬起来一看，竟然是{1}正摊在马路上晒太阳。", p,b);
            case 5:
                return string.Format("猪海棠在一次写诗的时候，将棠诗三百首放在了桌子上忘了拿走，回头却发现被{1}啃坏了，{0}挺身而出，决定替猪海棠报仇雪恨。", p, b);
            case 6:
                return string.Format("一天{0}在打扫卫生时突然听到了冰箱里有动静，打开后发现竟然是{1}在偷吃东西，看来这货是上厕所打灯，找屎！", p, b);
            case 7:
                return string.Format("编辑部里此时忙作一团，尼古拉斯张三竟被{1}绑走，为了让尼古拉斯张三按时交稿，猪大力委托{0}前去救出尼古拉斯张三。", p, b);
            case 8:
                return string.Format("忙了一天的{0}回到卧室，竟然发现{1}正躺在自己的床上吃生煎，还把汁溅得到处都是，此仇不报非君子呀！", p, b);
            default:
                return null;
        }
    }
}
