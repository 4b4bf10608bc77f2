/*
 * Switches this object's Animator to unscaled time, so its animation keeps playing when
 * Time.timeScale is 0.
 */
using UnityEngine;

public class NotTimeScale : MonoBehaviour
{
    Animator anim;
    void Start()
    {
        anim = GetComponent<Animator>();
        anim.updateMode = AnimatorUpdateMode.UnscaledTime;
    }
}
