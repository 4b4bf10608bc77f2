/*
 * Startup loader: half a second after Start, it shows a loading panel and loads OpenScene
 * asynchronously. A slider and percent label follow the load progress, and the scene is allowed to
 * activate once progress reaches 0.9.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Open : MonoBehaviour
{
    public GameObject loadPanel;
    public Slider loadSlider;
    public Text num;
    private void Awake()
    {
        Application.targetFrameRate = 30;
    }
    private void Start()
    {
        Invoke("Go",0.5f);
    }
    public void Go()
    {
        StartCoroutine(LoadLevel("OpenScene"));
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
            num.text = ((int)(operation.progress * 100)).ToString() + "%";
            // With activation held off, progress stops at 0.9 and isDone stays false, so this
            // branch is what lets the loop end; the label never shows 100.
            if (operation.progress>=0.9f)
            {
                loadSlider.value = 1;
                num.text = ((int)(operation.progress * 100)).ToString() + "%";
                operation.allowSceneActivation = true;
            }
            yield return null;
        }
    }

}
