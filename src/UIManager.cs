/*
 * Singleton that loads UI prefabs by name from Resources/UI under its own transform and caches one
 * BaseUI per name in uiDic, so later shows reuse the cached panel. Show and close calls first call
 * GameManager.instance.Play(0, 0). A close either hides the panel and keeps it cached, or runs its
 * animated destroying close and drops the entry; CloseAllUI destroys every cached panel at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;
    Transform canvasTf;
    public Dictionary<string, BaseUI> uiDic;

    private void Awake()
    {
        // The last UIManager to wake becomes instance. Awake must run before any show call,
        // because uiDic is created here.
        instance = this;
        canvasTf = this.transform;
        uiDic = new Dictionary<string, BaseUI>();
    }
    public void ShowUI<T>(string uiname) where T : BaseUI
    {
        GameManager.instance.Play(0, 0);
        if (uiDic.ContainsKey(uiname))
        {
            uiDic[uiname].Open();
        }
        else
        {
            // The path is relative to a Resources folder, so "Main" loads Resources/UI/Main. The
            // same name becomes the object's name and the cache key.
            GameObject ui = Instantiate(Resources.Load("UI/" + uiname) as GameObject, this.transform);
            ui.name = uiname;
            T t = null;
            // T is added when the prefab lacks it, and the new component's Awake then caches the
            // prefab's Animator.
            if (ui.GetComponent<T>() == null)
                t = ui.AddComponent<T>();
            else
                t = ui.GetComponent<T>();
            // The first show plays "in" here; later shows go through BaseUI.Open.
            ui.GetComponent<Animator>().SetTrigger("in");
            uiDic.Add(uiname, t);
        }
    }

    public T ShowAndGetUI<T>(string uiname) where T : BaseUI
    {
        GameManager.instance.Play(0, 0);
        if (uiDic.ContainsKey(uiname))
        {
            uiDic[uiname].Open();
            // A panel that is already cached returns null, so callers get the instance only on
            // first creation and must use GetUI after that.
            return null;
        }
        else
        {
            GameObject ui = Instantiate(Resources.Load("UI/" + uiname) as GameObject, this.transform);
            ui.name = uiname;
            T t = null;
            if (ui.GetComponent<T>() == null)
                t = ui.AddComponent<T>();
            else
                t = ui.GetComponent<T>();
            ui.GetComponent<Animator>().SetTrigger("in");
            uiDic.Add(uiname, t);
            return t;
        }
    }
    public T GetUI<T>(string uiname) where T : BaseUI
    {
        if (uiDic.ContainsKey(uiname))
        {
            // This returns null when the cached panel holds a different BaseUI type.
            return uiDic[uiname].GetComponent<T>();
        }
        return null;
    }
    public void CloseUI(string uiname, bool isDestory = false)
    {
        GameManager.instance.Play(0, 0);
        if (uiDic.ContainsKey(uiname))
        {
            // Without isDestory the panel is only hidden, with no "quit" animation, and stays
            // cached for a later Open.
            if (isDestory)
            {
                // Close(true) destroys the panel after 0.5 s, but the entry is removed at once, so
                // a ShowUI in that window loads a fresh copy.
                uiDic[uiname].Close(true);
                uiDic.Remove(uiname);
            }
            else
                uiDic[uiname].gameObject.SetActive(false);
        }
    }

    public void CloseAllUI()
    {
        foreach (KeyValuePair<string, BaseUI> ui in uiDic)
        {
            // Destroys at once, with no close animation.
            Destroy(ui.Value.gameObject);
        }
        uiDic.Clear();
    }
}
