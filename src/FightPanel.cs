/*
 * On-screen combat controls whose buttons and joystick forward input to roomManager.player. Start
 * caches children by path and picks joystick or button movement from the saved cutButton setting.
 * 0.1 s later it fills the skill icons, energy costs and treasure button from the player and save
 * data. Each frame Update drains the treasure cooldown image, polls the joystick unless button
 * mode is on, and shows the combo count. TreasureCD spawns the chosen treasure and starts its
 * cooldown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 战斗界面
/// </summary>
public class FightPanel : MonoBehaviour
{
    ManagerFather roomManager;
    private GameObject btn_skillOne;
    private GameObject btn_skillTwo;
    private GameObject btn_skillThree;
    private Image btn_treasure;
    private Image cd_treasure;

    private FloatingJoystick joystick;
    private GameObject moveBtnPanel;
    Text sk1text, sk2text, sk3text;
    Text comboText;
    float cdCount;//cd计时
    void Start()
    {
        roomManager = GameObject.Find("GameManager").GetComponent<ManagerFather>();
        // Child 0 must be the joystick and child 1 the move-button panel.
        joystick = transform.GetChild(0).GetComponent<FloatingJoystick>();
        moveBtnPanel = transform.GetChild(1).gameObject;
        btn_skillOne = transform.Find("SkillOneButton").gameObject;
        btn_skillTwo = transform.Find("SkillTwoButton").gameObject;
        btn_skillThree = transform.Find("SkillThreeButton").gameObject;
        sk1text = transform.Find("SkillOneButton/Text1").GetComponent<Text>();
        sk2text = transform.Find("SkillTwoButton/Text2").GetComponent<Text>();
        sk3text = transform.Find("SkillThreeButton/Text3").GetComponent<Text>();
        btn_treasure = transform.Find("TreasureButton").GetComponent<Image>();
        cd_treasure = transform.Find("TreasureButton/cdImage").GetComponent<Image>();
        comboText = transform.Find("ComboText").GetComponent<Text>();
        //摇杆设置
        switch (GameManager.instance.savePlayer.cutButton)
        {
            case 0: joystick.gameObject.SetActive(true); joystick.cutNum = 0; break;
            case 1: joystick.gameObject.SetActive(true); joystick.cutNum = 1; break;
            case 2: moveBtnPanel.SetActive(true); joystick.cutNum = 2; break;
        }
        Invoke("OnceUI", 0.1f);
    }
    public void OnceUI()
    {
        // -1 means no treasure is chosen, so the button is hidden instead of indexing
        // TreasureIcon.
        if (GameManager.instance.Save.chooseTreasure != -1)
            btn_treasure.sprite = GameManager.vars.TreasureIcon[GameManager.instance.Save.chooseTreasure];
        else
            btn_treasure.gameObject.SetActive(false);
        btn_skillOne.GetComponent<Image>().sprite = roomManager.player.Pmaterial.skIcon[0];
        btn_skillTwo.GetComponent<Image>().sprite = roomManager.player.Pmaterial.skIcon[1];
        btn_skillThree.GetComponent<Image>().sprite = roomManager.player.Pmaterial.skIcon[2];

        sk1text.text = roomManager.player.skillOneBlue.ToString();
        sk2text.text = roomManager.player.skillTwoBlue.ToString();
        sk3text.text = roomManager.player.skillThreeBlue.ToString();
    }


    private void Update()
    {
        if (cdCount > 0)
        {
            cdCount -= Time.deltaTime;
            // Subtracting deltaTime / cd empties the image over cd seconds: with cd 4 it loses
            // 0.25 per second, starting from 1.
            cd_treasure.fillAmount -= Time.deltaTime / cd;
        }

        if (joystick.cutNum != 2) { Joystick(); }


        // Counts below beginCombo clear the text, so small combos are not shown.
        if (roomManager.player.comboNum >= roomManager.player.beginCombo)
        {
            comboText.text = roomManager.player.comboNum.ToString() + "连击";
        }
        else comboText.text = null;
    }

    public void UpButton()
    {
        roomManager.player.Jump();
    }

    public void AttackButton()
    {
        roomManager.player.Attack();
    }

    public void Joystick()
    {
        if (joystick != null && roomManager.player_obj != null)
        {
            // Horizontal input within ±0.5 counts as no movement; beyond that, h becomes -1 or 1.
            if (joystick.Horizontal < -0.5f)
            {
                roomManager.player.h = -1;
            }
            else if (joystick.Horizontal > 0.5f)
            {
                roomManager.player.h = 1;
            }
            else
            {
                roomManager.player.h = 0;
            }

            // Pulling down to -0.8 or lower calls Fall on every frame it is held.
            if (joystick.Vertical <= -0.8f)
            {
                FallBtn();
            }
        }
    }

    public void FallBtn()
    {
        roomManager.player.Fall();
    }

    /// <summary>
    /// 按下
    /// </summary>
    /// <param name="dir"></param>
    public void MoveBtn(int dir)
    {
        // h takes the button's dir directly, and MoveBtnUp resets it to 0 on release.
        roomManager.player.h = dir;
    }
    /// <summary>
    /// 离开
    /// </summary>
    public void MoveBtnUp()
    {
        roomManager.player.h = 0;
    }
    /// <summary>
    ///技能1
    /// </summary>
    public void SkillOneButton()
    {
        roomManager.player.SkillOne();
    }
    /// <summary>
    /// 技能2
    /// </summary>
    public void SkillTwoButton()
    {
        roomManager.player.SkillTwo();
    }
    /// <summary>
    ///技能3
    /// </summary>
    public void SkillThreeButton()
    {
        roomManager.player.SkillThree();
    }

    /// <summary>
    /// Divisor for the drain. It holds 4 until the first treasure use, then that treasure's
    /// cooldown.
    /// </summary>
    float cd = 4;
    /// <summary>
    /// 宝物按钮
    /// </summary>
    public void TreasureCD()
    {
        if (cdCount <= 0)
        {
            cd_treasure.fillAmount = 1;
            // The treasure is spawned as a child of the player and takes its level from
            // saveTreasure at the same chooseTreasure index.
            GameObject treasure = Instantiate(GameManager.vars.Treasure[GameManager.instance.Save.chooseTreasure], roomManager.player_obj.transform);
            treasure.GetComponent<TreasureFather>().lv = GameManager.instance.savePlayer.saveTreasure[GameManager.instance.Save.chooseTreasure];
            treasure.GetComponent<TreasureFather>().player = roomManager.player;
            cdCount = treasure.GetComponent<TreasureFather>().cd;
            // Timer and divisor both take the treasure's cd, so the fill runs from 1 to 0 in
            // exactly that time. A new press is refused until cdCount reaches 0.
            cd = cdCount;
        }
    }
}
