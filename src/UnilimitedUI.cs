/*
 * Runs the endless-mode menu. Buttons 1 to 3 set GameManager.SceneIndex to normal, hell or extreme
 * mode and then share one start routine, while button 0 closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnilimitedUI : BaseUI
{
    MainUI mainUI;
    public override void OnAwake()
    {
        base.OnAwake();
        bind.GetUI<Button>(0).onClick.AddListener(() =>
        {
            Close();
        });
        bind.GetUI<Button>(1).onClick.AddListener(EasyUnilimited);
        bind.GetUI<Button>(2).onClick.AddListener(DifficultyUnilimited);
        bind.GetUI<Button>(3).onClick.AddListener(MaxUnilimited);

        // Built once in OnAwake, so the highest floor shown does not update while the panel stays
        // alive.
        bind.GetUI<Text>(4).text = string.Format("开局层数=历史最高层数{0}\n通关掉落装备几率5%",GameManager.instance.savePlayer.highLevel);
        mainUI = transform.parent.GetComponent<MainUI>();
    }

    /// <summary>
    /// 开启普通无尽
    /// </summary>
    private void EasyUnilimited()
    {
        GameManager.SceneIndex = SceneIndex.普通无尽;
        StartUnilimited();
    }

    /// <summary>
    /// 开启地狱模式
    /// </summary>
    private void DifficultyUnilimited()
    {
        GameManager.SceneIndex = SceneIndex.地狱无尽;
        StartUnilimited();
    }

    /// <summary>
    /// 开启极限模式
    /// </summary>
    private void MaxUnilimited()
    {
        GameManager.SceneIndex = SceneIndex.极限挑战;
        StartUnilimited();
    }

    private void StartUnilimited()
    {
        // SceneIndex must be set before this runs; progress is then saved, and the Room scene is
        // loaded by a coroutine.
        GameManager.instance.Play(0, 0, 1);
        mainUI.MainSave();
        StartCoroutine(GameManager.instance.LoadLevel("Room"));
    }

}
