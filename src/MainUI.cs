/*
 * Main-menu controller. On Awake it forces a garbage collection, sets timeScale to 1 and targets
 * 60 frames per second; on Start it calls PlayeBG(1), wires thirteen buttons to panel openers and
 * spawns the guide panel on first run. Other scripts use its helpers: GetPropPanel and
 * GetPropsPanel bring the shared getPanel to the front and fill it through GetPropUI, and MainSave
 * writes the save with SaveDataByBin.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class MainUI : MonoBehaviour
{
    public GameObject getPanel;

    public Button[] Buttons;
    public Button peopleBtn;
    private void Awake()
    {
        GC.Collect();
        // timeScale is global and persists across scenes, so it is restored here; a leftover value
        // of zero would freeze scaled timers such as GetPropUI's one-second delay.
        Time.timeScale = 1;
        Application.targetFrameRate = 60;
    }
    void Start()
    {
        GameManager.instance.PlayeBG(1);
        ButtonList();
        GuideRectArr();
    }
    void ButtonList()
    {
        // Buttons must hold at least 13 entries.
        Buttons[0].onClick.AddListener(delegate { SetPanel(); });
        // Each index is bound to one panel opener, so the order of the Buttons array in the
        // Inspector decides which button opens which panel.
        Buttons[1].onClick.AddListener(delegate { ActivePanel(); });
        //图鉴与记录
        Buttons[2].onClick.AddListener(delegate { RankingPanel(); });
        //商店
        Buttons[3].onClick.AddListener(delegate { MarketPanel(); });
        //装备
        Buttons[4].onClick.AddListener(delegate { FigurePanel(); });
        //酒
        Buttons[5].onClick.AddListener(delegate { DrinkPanel(); });
        //工坊
        Buttons[6].onClick.AddListener(delegate { TreasurePanel(); });
        //任务
        Buttons[7].onClick.AddListener(delegate { TaskPanel(); });
        //角色
        Buttons[8].onClick.AddListener(delegate { ChoosePanel(); });
        //无限
        Buttons[9].onClick.AddListener(delegate { UnilimitedPanel(); });
        //训练
        Buttons[10].onClick.AddListener(delegate { TrainPanel(); });
        //挑战
        Buttons[11].onClick.AddListener(delegate { ChallengePanel(); });
        //背包
        Buttons[12].onClick.AddListener(delegate { BagPanel(); });
    }
    /// <summary>
    /// A non-null str is stored as Save.choosename before the whole save is written; null keeps the
    /// current name.
    /// </summary>
    public void MainSave(string str = null)
    {
        if (str != null)
        {
            GameManager.instance.Save.choosename = str;
        }
        GameManager.instance.SaveDataByBin();
    }
    public void GetPropPanel(Sprite icon, string tip = "", int number = 0)
    {
        // Moving the popup to the last sibling draws it above every panel already open under the
        // same parent.
        getPanel.transform.SetAsLastSibling();
        getPanel.SetActive(true);
        getPanel.GetComponent<GetPropUI>().SetGetProp(icon, tip, number);
    }
    public void GetPropsPanel(Sprite[] icon, int[] number, string tip = "")
    {
        getPanel.transform.SetAsLastSibling();
        getPanel.SetActive(true);
        getPanel.GetComponent<GetPropUI>().SetGetProps(icon,number, tip);
    }
    /// <summary>
    /// Adds one gold and disables peopleBtn, so one click gives one gold until other code makes the
    /// button interactable again.
    /// </summary>
    public void AddgoldBtn()
    {
        GameManager.instance.Save.gold++;
        peopleBtn.interactable = false;
        GameManager.instance.Play(1,0,1,false);
    }
    void GuideRectArr()
    {
        // savePlayer[0] acts as a first-run flag: any non-zero value skips the guide.
        if (GameManager.instance.savePlayer.savePlayer[0] != 0)
        {
            return;
        }
        // The flag is set and saved before the guide is spawned, so the guide appears at most once
        // even if the game closes partway through it.
        GameManager.instance.savePlayer.savePlayer[0] = 1;
        GameManager.instance.ForeverSave("savePlayer");
        Instantiate(Resources.Load("UI/GuidePanel") as GameObject, transform);
    }
    void ActivePanel()
    {
        UIManager.instance.ShowUI<ActiveUI>("ActiveUI");
    }
    void UnilimitedPanel()
    {
        UIManager.instance.ShowUI<UnilimitedUI>("UnilimitedUI");
    }
    void TrainPanel()
    {
        GameManager.instance.Play(0,0,1,false);
        // The mode and the current save are written before "Train" starts loading, so both are in
        // place when the new scene begins.
        GameManager.SceneIndex = SceneIndex.训练模式;
        MainSave();
        StartCoroutine(GameManager.instance.LoadLevel("Train"));
    }
    void SetPanel()
    {
        UIManager.instance.ShowUI<SetPanelUI>("SetPanelUI");
    }
    void RankingPanel()
    {
        UIManager.instance.ShowUI<RankingUI>("RankingUI");
    }
    void MarketPanel()
    {
        UIManager.instance.ShowUI<MarketUI>("MarketUI");
    }
    void DrinkPanel()
    {
        UIManager.instance.ShowUI<DrinkUI>("DrinkUI");
    }
    void TreasurePanel()
    {
        UIManager.instance.ShowUI<TreasureUI>("TreasureUI");
    }
    void TaskPanel()
    {
        UIManager.instance.ShowUI<TaskUI>("TaskUI");
    }
    void FigurePanel()
    {
        UIManager.instance.ShowUI<FigureUI>("FigureUI");
    }
    void ChoosePanel()
    {
        UIManager.instance.ShowUI<ChooseUI>("ChooseUI");
    }
    void ChallengePanel()
    {
        UIManager.instance.ShowUI<ChallengeUI>("ChallengeUI");
    }
    void BagPanel()
    {
        UIManager.instance.ShowUI<BagUI>("BagUI");
    }
}
