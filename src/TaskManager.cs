using UnityEngine;

/// <summary>
/// Kill task: done when the given hero defeats the given boss while the task is active.
/// </summary>
public class TaskManager : MonoBehaviour
{


    public string information;
    public string t_player;
    public string t_boss;
    public int t_gold;

    /// <summary>
    /// 信息赋值
    /// </summary>
    /// <param name="t_p"></param>
    /// <param name="t_b"></param>
    /// <param name="t_g"></param>
    /// <param name="t_i"></param>
    public void TaskInformation(string t_p, string t_b, int t_g, string t_i)
    {
        t_player = t_p;
        t_boss = t_b;
        t_gold = t_g;
        information = t_i;
    }


    /// <summary>
    /// 添加监听函数
    /// </summary>
    public void TaskAddListener()
    {
        EventCenter.AddListener<string, string>(EventType.Task, Taskjudge);
    }
    /// <summary>
    /// 移动监听函数
    /// </summary>
    public void TaskRemoveListener()
    {
        EventCenter.RemoveListener<string, string>(EventType.Task, Taskjudge);
    }

    /// <summary>
    /// 监听函数
    /// </summary>
    /// <param name="p"></param>
    /// <param name="b"></param>
    public void Taskjudge(string p, string b)
    {
        // Instantiated objects carry "(Clone)", so it is removed before comparing with the plain
        // prefab names.
        p = p.Replace("(Clone)", "");
        b = b.Replace("(Clone)", "");
        // Only an active task (1) can complete; after success the listener is removed so it fires
        // once.
        if (p == t_player && b == t_boss && isSuccessTask == 1)//判断是否完成
        {
            isSuccessTask = 2;//修改为已完成但未领取
            TaskRemoveListener();//撤销监听
        }
    }

    public bool isOnce = true;
    /// <summary>
    /// -1 is not set, 1 is active, 2 is done but the reward is not yet claimed.
    /// </summary>
    public int isSuccessTask = -1;
}
