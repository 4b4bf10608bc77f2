/*
 * Red shows the overlay Image for 0.2 s; calling it again during a flash restarts the 0.2 s.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 受伤时闪一下的红色遮罩
/// </summary>
public class RedStar : MonoBehaviour
{
    Image image;
    float t;

    private void Awake()
    {
        image = GetComponent<Image>();
        // Hidden until the first Red call.
        image.enabled = false;
    }

    public void Red()
    {
        image.enabled = true;
        t = 0.2f;
    }

    private void Update()
    {
        if (t > 0)
        {
            t -= Time.deltaTime;
            if (t <= 0) image.enabled = false;
        }
    }
}
