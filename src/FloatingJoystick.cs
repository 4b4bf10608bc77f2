using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The joystick: the drag from where the pointer went down, scaled by handleRange and clamped to length 1.
/// </summary>
public class FloatingJoystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    //0 浮动摇杆 1 固定摇杆 2 按钮
    public int cutNum;
    public float handleRange = 100;
    Vector2 startPos;
    Vector2 input;

    public float Horizontal { get { return input.x; } }
    public float Vertical { get { return input.y; } }

    public void OnPointerDown(PointerEventData eventData)
    {
        startPos = eventData.position;
        input = Vector2.zero;
    }

    public void OnDrag(PointerEventData eventData)
    {
        input = (eventData.position - startPos) / handleRange;
        if (input.magnitude > 1) input = input.normalized;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        input = Vector2.zero;
    }
}
