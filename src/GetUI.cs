/*
 * Closes the "GetPanel" UI through UIManager on the first key press after one second of frame time
 * has passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetUI : BaseUI
{
    float t = 1;
    private void Update()
    {
        if (t > 0)
        {
            t -= Time.deltaTime;
        }
        else if (Input.anyKeyDown)
        {
            UIManager.instance.CloseUI("GetPanel", true);
        }
    }

}
