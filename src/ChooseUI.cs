/*
 * Story chapter selection. Each of the six button handlers calls MainUI.MainSave with a character
 * name, configures the level on GameManager, and then tries to enter chapter c. The scene loads
 * only if the save marks that chapter as unlocked; otherwise a tip is shown. The MainSave and
 * SetLevel calls have already run by that point.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseUI : BaseUI
{
    MainUI mainUI;

    private void Start()
    {
        bind.GetUI<Button>(0).onClick.AddListener(() => Close(false));
        // MainUI must be on the parent transform, and it is fetched in Start before any chapter
        // button can use it.
        mainUI = transform.parent.GetComponent<MainUI>();
    }

    void ChooseBt(int c)
    {
        GameManager.instance.Play(0, 0, 1, false);
        // A nonzero ChooseLevel entry means the chapter is unlocked. The chapter index is cast
        // straight to SceneIndex, so the order of the button handlers must match that enum.
        if (GameManager.instance.savePlayer.ChooseLevel[c]!=0)
        {
            GameManager.SceneIndex = (SceneIndex)c;
            StartCoroutine(GameManager.instance.LoadLevel("Level"));
        }
        else
        {
            GameManager.instance.SetTip("尚未解锁该剧情");
        }
    }

    public void Bt1()
    {
        mainUI.MainSave("Dali");
        GameManager.instance.SetLevel(0, new int[] { 1, 11, 12 },true,true,1,0,5);
        ChooseBt(0);
    }

    public void Bt2()
    {
        mainUI.MainSave("Gali");
        GameManager.instance.SetLevel(6, new int[] { 2, 10, 16 },false,true,1,5,10);
        ChooseBt(1);
    }

    public void Bt3()
    {
        mainUI.MainSave("Xiaobu");
        GameManager.instance.SetLevel(5, new int[] { 3, 11, 14 },true,true,0,2,10);
        ChooseBt(2);
    }

    public void Bt4()
    {
        mainUI.MainSave("Xiaoxian");
        GameManager.instance.SetLevel(3, new int[] { 4, 13, 16 },true,true,2,7,10);
        ChooseBt(3);
    }

    public void Bt5()
    {
        mainUI.MainSave("Diaochan");
        GameManager.instance.SetLevel(2, new int[] { 5, 13, 16 },true,true,3,5,3);
        ChooseBt(4);
    }

    public void Bt6()
    {
        mainUI.MainSave("Shenqi");
        GameManager.instance.SetLevel(4, new int[] { 6, 13, 19 },true,true,4,6,6);
        ChooseBt(5);
    }
}
