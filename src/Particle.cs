/*
 * Pooled effect that detaches from its parent on Awake and, after liveTime seconds, returns itself
 * to PlayPool under poolNum.
 */
using UnityEngine;

public class Particle : MonoBehaviour
{
    public int poolNum;
    public float liveTime = 1;
    private void Awake()
    {
        transform.parent = null;
    }
    void Update()
    {
        liveTime -= Time.deltaTime;
        if (liveTime <= 0)
            PlayPool.instance.ReturnPool(gameObject,poolNum);
    }
}
