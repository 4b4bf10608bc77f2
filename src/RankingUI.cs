/*
 * Shows enemy entries and the best endless-mode level. OnAwake finds MainUI on "Canvas", finds the
 * record label and wires button 0 to close the panel. Start adds one AtlasItem under slot 1 for
 * each entry in enemysData.dataDic, and OnEnable refreshes the best-level text each time the panel
 * is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingUI : BaseUI
{
    MainUI mainUI;
    Text unilimiteText;
    public override void OnAwake()
    {
        mainUI = GameObject.Find("Canvas").GetComponent<MainUI>();
        unilimiteText = transform.Find("UnilimiteText").GetComponent<Text>();
        bind.GetUI<Button>(0).onClick.AddListener(delegate ()
         {
             Close(false);
         });
    }
    private void Start()
    {
        // Start runs only once, so the list is built once and not rebuilt when the panel is
        // reopened.
        foreach (var item in ConfigManager.Instance.enemysData.dataDic)
        {
            GameObject rank = Instantiate(Resources.Load("Item/AtlasItem") as GameObject, bind.GetUI<Transform>(1));
            rank.AddComponent<AtlasItem>().data = ConfigManager.Instance.enemysData.dataDic[item.Key];
       
        }
    }
    private void OnEnable()
    {
        unilimiteText.text = "无尽模式最高通关层数：" + GameManager.instance.savePlayer.highLevel.ToString();
    }
}
