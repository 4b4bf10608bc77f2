using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The result panel: a win pays the rewards and saves; in endless and training it leads on to the
/// buff panel.
/// </summary>
public class VictoryPanel : BaseUI
{
    /// <summary>
    /// rewards: [0] gold, [1] hero exp, [2] parts, optional [3] an equipment id (100 for none).
    /// </summary>
    public void SetVictoryPanel(bool win, int[] rewards)
    {
        ManagerFather roomManager = GameObject.Find("GameManager").GetComponent<ManagerFather>();
        string text = win ? "胜利" : "失败";
        if (win)
        {
            GameManager.instance.Save.gold += rewards[0];
            roomManager.player.exp += rewards[1];
            GameManager.instance.Save.room += rewards[2];
            text += string.Format("\n金币+{0}\n经验+{1}\n零件+{2}", rewards[0], rewards[1], rewards[2]);
            if (rewards.Length > 3 && rewards[3] != 100)
            {
                int[] equip = GameManager.instance.savePlayer.saveEquip;
                equip[rewards[3]] = Mathf.Max(equip[rewards[3]], 1);
                GameManager.instance.ForeverSave("savePlayer");
                text += "\n获得装备" + rewards[3];
            }
            roomManager.QuitSave();
        }
        bind.GetUI<Text>(0).text = text;
        Debug.Log(text);
        bind.GetUI<Button>(1).onClick.AddListener(() => StartCoroutine(GameManager.instance.LoadLevel("MainScene")));
        bool next = win && GameManager.SceneIndex >= SceneIndex.普通无尽 && GameManager.SceneIndex <= SceneIndex.训练模式;
        bind.GetUI<Button>(2).gameObject.SetActive(next);
        bind.GetUI<Button>(2).onClick.AddListener(() =>
        {
            UIManager.instance.CloseUI("Room/VictoryPanel", true);
            UIManager.instance.ShowUI<BuffPanel>("Room/BuffPanel");
        });
    }
}
