/*
 * Guide sizes the highlight and either snaps it onto the target or starts an animation; Update
 * then runs two independent timers, one easing the scale from the given scale back to 1 and one
 * moving from the old position to the target.
 */
using UnityEngine;

public enum GuideType
{
    Rect,
    Circle,
}

public enum TranslateType
{
    Direct,
    Slow,
}

/// <summary>
/// The tutorial's mask: moves and scales the highlight onto each step's target.
/// </summary>
public class GuideController : MonoBehaviour
{
    public RectTransform highlight;
    Vector3 fromPos;
    Vector3 toPos;
    float scale = 1;
    float scaleTime;
    float scaleTimer;
    float transTime;
    float transTimer;

    public void Guide(Canvas canvas, RectTransform target, GuideType guideType, float scale, float scaleTime, TranslateType translateType, float transTime)
    {
        Vector2 size = target.sizeDelta;
        // 圆形高亮取目标的最长边
        if (guideType == GuideType.Circle) size = Vector2.one * Mathf.Max(size.x, size.y);
        highlight.sizeDelta = size;
        this.scale = scale;
        this.scaleTime = scaleTimer = scaleTime;
        highlight.localScale = Vector3.one * scale;
        fromPos = highlight.position;
        toPos = target.position;
        // Direct forces the timer to 0, so the position jumps at once on the next line and Update
        // never moves it.
        this.transTime = transTimer = translateType == TranslateType.Direct ? 0 : transTime;
        if (this.transTime == 0) highlight.position = toPos;
    }

    private void Update()
    {
        if (scaleTimer > 0)
        {
            scaleTimer -= Time.deltaTime;
            // t runs from 1 down to 0, so the scale goes from scale to 1; with scale 2, halfway
            // gives 1.5.
            highlight.localScale = Vector3.one * Mathf.Lerp(1, scale, scaleTimer / scaleTime);
        }
        if (transTimer > 0)
        {
            transTimer -= Time.deltaTime;
            // Same pattern: fromPos when the timer starts, toPos when it ends.
            highlight.position = Vector3.Lerp(toPos, fromPos, transTimer / transTime);
        }
    }
}
