/*
 * Reuses objects per prefab index: ReturnPool deactivates and queues an object, and GetFormPool
 * reactivates the oldest queued one or instantiates a new child.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池：1 飘字，2 受击粒子，3 死亡粒子，4 二段跳粒子
/// </summary>
public class PlayPool : MonoBehaviour
{
    public static PlayPool instance;
    public GameObject[] prefabs;
    Dictionary<int, Queue<GameObject>> pools = new Dictionary<int, Queue<GameObject>>();

    private void Awake()
    {
        instance = this;
    }

    public GameObject GetFormPool(int i)
    {
        // A queue exists only after the first return for that index, so the first requests always
        // instantiate.
        if (pools.TryGetValue(i, out Queue<GameObject> pool) && pool.Count > 0)
        {
            GameObject obj = pool.Dequeue();
            obj.SetActive(true);
            return obj;
        }
        // i must be a valid index into prefabs.
        return Instantiate(prefabs[i], transform);
    }

    public void ReturnPool(GameObject obj, int i)
    {
        obj.SetActive(false);
        // The caller's index picks the queue, so it must match the object's prefab.
        if (!pools.ContainsKey(i)) pools[i] = new Queue<GameObject>();
        pools[i].Enqueue(obj);
    }
}
