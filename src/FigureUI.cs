/*
 * Character panel: each toggle stands for a character, only characters unlocked in the save can be
 * pressed, and selecting one fills the portrait, description and stats from the player config
 * table. On enable it reselects the saved character if that toggle is usable, and otherwise falls
 * back to the first. FigurePlayer records the selection and writes binary save data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FigureUI : BaseUI
{
    public Toggle[] btn_choose;

    MainUI mainUI;
    Image iconImage;
    Text infoText;
    Text dataText;
    Dictionary<string, string> playerData = new Dictionary<string, string>();


    public override void OnAwake()
    {
        bind.GetUI<Button>(0).onClick.AddListener(() => Close(false));
        mainUI = GameObject.Find("Canvas").GetComponent<MainUI>();
        // These child paths are fixed, so renaming informationPanel or its children breaks the
        // lookups.
        iconImage = transform.Find("informationPanel/playerImage").GetComponent<Image>();
        infoText = transform.Find("informationPanel/infoText").GetComponent<Text>();
        dataText = transform.Find("informationPanel/dataText").GetComponent<Text>();
    }

    private void OnEnable()
    {
        ChoosePlayer();
    }

    void ChoosePlayer()
    {
        // btn_choose and savePlayer.savePlayer are indexed together, so the save array needs at
        // least as many entries as there are toggles.
        for (int i = 0; i < btn_choose.Length; i++)
        {
            if (GameManager.instance.savePlayer.savePlayer[i] < 1)
                btn_choose[i].interactable = false;
            else
                btn_choose[i].interactable = true;
        }
        //记录点击任务来玩
        if (btn_choose[GameManager.instance.PlayerStringToInt(GameManager.instance.Save.choosename)].interactable == true)
        {
            btn_choose[GameManager.instance.PlayerStringToInt(GameManager.instance.Save.choosename)].isOn = true;
            FigurePlayer(GameManager.instance.PlayerStringToInt(GameManager.instance.Save.choosename));
        }
        else
        {
            btn_choose[0].isOn = true;
            FigurePlayer(0);
        }
    }

    public void FigurePlayer(int n)//n是角色的编号
    {
        // If toggle n is off, the method returns at once, so a call for a deselected toggle
        // changes nothing, including the save.
        if (!btn_choose[n].isOn) return;
        // Only a value of exactly 1 loads data, while the interactable check above accepts any
        // value of 1 or more.
        if (GameManager.instance.savePlayer.savePlayer[n] == 1)
        {
            GameManager.instance.Save.choosename = GameManager.instance.PlayerIntToString(n);
            // Config rows are keyed by the character number as a string, for example "0" for the
            // first character.
            playerData = ConfigManager.Instance.playersData.dataDic[n.ToString()];
            //各个变量的赋值
            iconImage.sprite = Resources.Load<Sprite>("Icon/PlayerIcon/" + playerData["icon"]);
            // Regex.Unescape turns escape sequences stored in the config text, such as \n, into
            // real characters.
            infoText.text = System.Text.RegularExpressions.Regex.Unescape(playerData["info"]);
            dataText.text = string.Format("角色：{0}" +
                "\n初始生命力：{1}" +
                "\n初始攻击力：{2}" +
                "\n生命成长：{3}" +
                "\n攻击成长：{4}", playerData["name"], playerData["startHP"], playerData["startPO"], playerData["upHP"], playerData["upPO"]);
        }
        // The save is written whenever the toggle is on, even if the character data was not
        // loaded.
        GameManager.instance.SaveDataByBin();
    }
}
