/*
 * Index lookups for a UI prefab, filled in the inspector. GetUI fetches a component from the
 * indexed GameObject and GetObj casts the indexed asset; both return null when the index is past
 * the end of the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBind : MonoBehaviour
{
    public List<GameObject> uiObjs;
    public List<Object> objs;

    public T GetUI<T>(int index) where T : Component
    {
        if (index >= uiObjs.Count)
        {
            return null;
        }
        return uiObjs[index].GetComponent<T>();
    }
    public T GetObj<T>(int index) where T : Object
    {
        if (index >= objs.Count)
        {
            return null;
        }
        return objs[index] as T;
    }
}
