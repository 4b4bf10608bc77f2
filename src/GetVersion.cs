using UnityEngine;
using UnityEngine.UI;

public class GetVersion : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Needs a Text component on this object, otherwise GetComponent returns null and this line
        // throws.
        this.GetComponent<Text>().text = string.Format("当前版本：{0}",Application.version);
    }
}
