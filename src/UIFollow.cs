/*
 * Each frame puts recTransform at this object's world position plus offset, which is two units up
 * by default.
 */
using UnityEngine;

/// <summary>
/// 让界面元素跟随这个物体
/// </summary>
public class UIFollow : MonoBehaviour
{
    public RectTransform recTransform;
    public Vector3 offset = new Vector3(0, 2, 0);

    private void Update()
    {
        recTransform.position = transform.position + offset;
    }
}
