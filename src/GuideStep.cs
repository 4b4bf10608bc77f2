/*
 * Holds one tutorial step's target rectangle and display settings; Excute activates the step's
 * object and passes those settings, with the given canvas, to GuideController.Guide.
 */
using UnityEngine;
public class GuideStep : MonoBehaviour
{
    public RectTransform target;
    public GuideType guideType;
    public TranslateType translateType;
    public float scale = 1;
    public float scaleTime = 1;
    public float transTime = 1;
    private RectTransform targetPos;
    public void Excute(GuideController guideController, Canvas canvas)
    {
        gameObject.SetActive(true);
        guideController.Guide(canvas, target, guideType,scale, scaleTime,translateType,transTime);
    }
}
