/*
 * Base for animated UI panels. Awake caches the UIBind and Animator before calling the subclass
 * hook OnAwake. Open shows the panel and triggers "in"; Close triggers "quit", then hides or
 * destroys the panel after half a second.
 */
using System.Collections;
using UnityEngine;

public class BaseUI : MonoBehaviour
{
    public UIBind bind;
    Animator anim;
    private void Awake()
    {
        bind = GetComponent<UIBind>();
        anim = GetComponent<Animator>();
        OnAwake();
    }
    public virtual void OnAwake() { }
    public virtual void Open()
    {
        gameObject.SetActive(true);
        anim.SetTrigger("in");
    }
    public virtual void Close(bool des=false)
    {
        anim.SetTrigger("quit");
        StartCoroutine(Anim(des));
    }

    private IEnumerator Anim(bool des)
    {
        // The wait uses real time, so a close still finishes while Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(0.5f);
        if (des) { Destroy(gameObject); }
        gameObject.SetActive(false);
    }
}
