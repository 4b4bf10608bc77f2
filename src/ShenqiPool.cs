/*
 * Recycles afterimage objects: GetFormPool reuses a queued shadow or instantiates shadowPrefab,
 * and shows it at this object's position and scale. A coroutine on this component then hides the
 * shadow and requeues it after shadowTime seconds. instance points to whichever pool ran Awake
 * last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 猪神奇冲刺残影的对象池
/// </summary>
public class ShenqiPool : MonoBehaviour
{
    public static ShenqiPool instance;
    public GameObject shadowPrefab;
    public float shadowTime = 0.3f;
    Queue<GameObject> pool = new Queue<GameObject>();

    private void Awake()
    {
        instance = this;
    }

    public GameObject GetFormPool()
    {
        GameObject shadow = pool.Count > 0 ? pool.Dequeue() : Instantiate(shadowPrefab);
        shadow.SetActive(true);
        shadow.transform.position = transform.position;
        shadow.transform.localScale = transform.localScale;
        StartCoroutine(Back(shadow));
        return shadow;
    }

    IEnumerator Back(GameObject shadow)
    {
        yield return new WaitForSeconds(shadowTime);
        shadow.SetActive(false);
        pool.Enqueue(shadow);
    }
}
