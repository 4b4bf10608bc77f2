/*
 * Challenge setup panel: a dropdown picks the difficulty, a toggle picks the opponent, and the
 * start button loads the Challenge scene. Each choice is stored on GameManager. OnEnable resets
 * the panel to the first level and opponent 5 each time it opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeUI : BaseUI
{
    MainUI mainUI;

    public override void OnAwake()
    {
        mainUI = GameObject.Find("Canvas").GetComponent<MainUI>();
        bind.GetUI<Button>(0).onClick.AddListener(() => Close(false));
        bind.GetUI<Dropdown>(1).onValueChanged.AddListener(value => ChooseLevel(value));
        bind.GetUI<Button>(2).onClick.AddListener(StartBtn);
        bind.GetUI<Toggle>(4).onValueChanged.AddListener(value => ChooseNPC(5,10));
    }
    void OnEnable()
    {
        bind.GetUI<Dropdown>(1).value = 0;
        ChooseLevel(0);
        ChooseNPC(5,10);
    }

    public void ChooseNPC(int name,int room)
    {
        GameManager.instance.challengeNPC = name;
        GameManager.instance.RoomIndex = room;
        bind.GetUI<Text>(3).text= NPCtext(name);
    }

    void ChooseLevel(int lv)
    {
        // Dropdown index 0 gives level 10 and index 2 gives level 30. The shown drop rate is 6
        // plus the index, so 6% and 8% for those two.
        GameManager.instance.challengeLevel = (lv+1) * 10;
        bind.GetUI<Text>(5).text = string.Format("专属掉落装备：短裤、大花扇" +
                "\n装备掉落几率：{0}%", 6 + lv);
    }

    void StartBtn()
    {
        GameManager.SceneIndex = SceneIndex.挑战七爷;
        StartCoroutine(GameManager.instance.LoadLevel("Challenge"));
    }

    string NPCtext(int name)
    {
        // Only opponent 5 has text, and any other number sets the label to null.
        if(name==5)
        {
            return "猪七爷：\n三百六十行，行行出状元，恰巧七爷捡了几行，作为全能机场员工，背地里其实还有爱玩火的小毛病。";
        }
        return null;
    }
}
