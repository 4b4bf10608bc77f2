/*
 * Shows one of three panels at a time, chosen by three toggles, and closes itself through the UI
 * manager. Start takes the panels and controls from the binder by index, so those indices must
 * match the binder's order. Each toggle handler shows its own panel and hides the other two.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActiveUI : BaseUI
{
    //游戏介绍的UI界面
    GameObject active;
    GameObject question;
    GameObject sign;


    void Start()
    {
        active = bind.GetObj<GameObject>(0);
        sign = bind.GetObj<GameObject>(1);
        question = bind.GetObj<GameObject>(2);
        // Each lambda discards the toggle's bool, so its handler runs whether the toggle turns on
        // or off.
        bind.GetUI<Toggle>(0).onValueChanged.AddListener(value => ActiveTog());
        bind.GetUI<Toggle>(1).onValueChanged.AddListener(value => SignTog());
        bind.GetUI<Toggle>(2).onValueChanged.AddListener(value => QuestionTog());
        bind.GetUI<Button>(3).onClick.AddListener(Des);
    }

    void Des()
    {
        UIManager.instance.CloseUI("ActiveUI", true);
    }

    public void ActiveTog()
    {
        active.SetActive(true);
        question.SetActive(false);
        sign.SetActive(false);
    }
    public void QuestionTog()
    {
        active.SetActive(false);
        question.SetActive(true);
        sign.SetActive(false);
    }
    public void SignTog()
    {
        active.SetActive(false);
        question.SetActive(false);
        sign.SetActive(true);
    }
}
