/*
 * Runs a daily sign-in panel. When the panel is shown, it compares now with the last sign-in time
 * kept in PlayerPrefs. On a new calendar day it enables the claim button; otherwise it counts down
 * to the next midnight every frame. Claiming stores the time, adds 40 gold and asks the canvas
 * MainUI to save.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SignPanelUI : MonoBehaviour
{
    public const string SignNumPrefs = "SignNum";
    public const string SignDataPrefs = "lastDay";
    private DateTime today;
    private DateTime lastDay;
    private TimeSpan Interval;
    private Button reviceButton;
    private Text reviceText;
    private Text goldText;
    private bool isShowTime;
    MainUI mainUI;
    private void Awake()
    {
        reviceButton = transform.Find("signButton").GetComponent<Button>();
        reviceButton.onClick.AddListener(OnSignClick);
        reviceText = reviceButton.transform.GetChild(0).GetComponent<Text>();
        goldText = gameObject.transform.GetChild(0).GetComponent<Text>();


    }

    private void Start()
    {
        mainUI =GameObject.Find("Canvas").GetComponent<MainUI>();
    }
    private void OnEnable()
    {
        today = DateTime.Now;
        // With no saved value the default is DateTime.MinValue, so a first run counts as a new
        // day. The value is written with ToString and read back with Parse, both in the current
        // culture.
        lastDay = DateTime.Parse(PlayerPrefs.GetString(SignDataPrefs, DateTime.MinValue.ToString()));
        if (IsOneDay())
        {
            Debug.Log("可以领取！");
            reviceText.fontSize = 40;
            reviceText.text = "领取";
            reviceButton.interactable = true;
            isShowTime = false;
        }
        else
        {
            isShowTime = true;
            reviceButton.interactable = false;
            reviceText.fontSize = 40;
        }

    } 

    private void Update()
    {
        if (isShowTime)
        {
            // Counts down to the midnight after the last sign-in and shows only the hours, minutes
            // and seconds. For example, a sign-in at 10:00 with the clock now at 22:30:15 shows
            // 01:29:45.
            Interval = lastDay.AddDays(1).Date - DateTime.Now;
            reviceText.text=string.Format("{0:D2}:{1:D2}:{2:D2}",Interval.Hours,Interval.Minutes,Interval.Seconds);
        }
    }


    /// <summary>
    /// 领取
    /// </summary>
    public void OnSignClick()
    {
        isShowTime = true;
        reviceButton.interactable = false;
        reviceText.fontSize = 25;
        // today was captured in OnEnable, so the stored time is when the panel opened, not when
        // the button was clicked.
        lastDay = today;
        PlayerPrefs.SetString(SignDataPrefs, today.ToString());
        goldText.text = "签到成功，金币+40";
        GameManager.instance.Save.gold += 40;
        mainUI.MainSave();
    }

    /// <summary>
    /// 检测是否为不同一天
    /// </summary>
    /// <returns></returns>
    private bool IsOneDay()
    {
        //年月日均相同
        if (lastDay.Year == today.Year && lastDay.Month == today.Month && lastDay.Day == today.Day)
            return false;
        //判断上一次和当前时间 -1<0不同一天  0=0同一天  1>0置0
        if (DateTime.Compare(lastDay, today) < 0)
            return true;
        //以上两种情况排除，则说明时间是倒挂的  今天<上一次,置0
        return false;
    }

}
