/*
 * Title-screen controller that starts menu music, plays a click sound with the daily panel's open
 * and close animations, and loads MainScene behind a progress slider.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OpenUI : MonoBehaviour
{
    private Animator anim;
    public GameObject loadPanel;
    public Slider loadSlider;
    private void Awake()
    {
        Application.targetFrameRate = 60;
    }
    public void Start()
    {
        // The Animator comes from an object named DailyPenal, which must be active when Start
        // runs.
        anim = GameObject.Find("DailyPenal").GetComponent<Animator>();
        GameManager.instance.PlayeBG(0);
    }
    public void Go()
    {
        GameManager.instance.Play(0, 0, 1, false);
        StartCoroutine(LoadLevel("MainScene"));
    }
    //日常界面
    //打开
    public void OpenDaily()
    {
        GameManager.instance.Play(0, 0, 1, false);
        anim.Play("daily_appear");
    }
    //关闭
    public void QuitDaily()
    {
        GameManager.instance.Play(0, 0, 1, false);
        anim.Play("daily_quit");
    }

    public IEnumerator LoadLevel(string name)
    {
        //异步加载
        loadPanel.SetActive(true);
        AsyncOperation operation = SceneManager.LoadSceneAsync(name);
        //默认加载完不跳转
        operation.allowSceneActivation = false;
        while (!operation.isDone)
        {
            loadSlider.value = operation.progress;
            if (operation.progress >= 0.9f)
            {
                loadSlider.value = 1;
                // Progress halts at 0.9 while activation is off, so this branch fills the slider,
                // allows the switch and forces a garbage collection on each frame until isDone.
                operation.allowSceneActivation = true;
                //回收资源
                System.GC.Collect();
            }
            yield return null;
        }
    }
}
