/*
 * Shows a reward popup: a tip line plus one icon per received item, each built from the
 * "Item/GetPropIcon" prefab under the first child panel. Callers activate the object and then call
 * SetGetProp or SetGetProps. Once one second has passed, any key press destroys the icons, hides
 * the popup and restarts the delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetPropUI : MonoBehaviour
{
    Transform panel;
    void Awake()
    {
        panel = transform.GetChild(0);
    }
    public void SetGetProps(Sprite[] icon,int[] number, string tip = "")
    {
        transform.GetComponentInChildren<Text>().text = tip;
        // Icons and counts are paired by index, so number must hold at least as many entries as
        // icon.
        for (int i = 0; i < icon.Length; i++)
        {
            GameObject propIcon = Instantiate(Resources.Load("Item/GetPropIcon") as GameObject, panel);
            propIcon.GetComponentInChildren<Text>().text = number[i].ToString();
            propIcon.GetComponent<Image>().sprite = icon[i];
        }
    }
    public void SetGetProp(Sprite icon, string tip = "",int number = 0)
    {
        transform.GetComponentInChildren<Text>().text = tip;
        GameObject propIcon = Instantiate(Resources.Load("Item/GetPropIcon") as GameObject, panel);
        // A count of zero clears the label, so only the icon is shown.
        if (number != 0)
        {
            propIcon.GetComponentInChildren<Text>().text = number.ToString();
        }
        else
        {
            propIcon.GetComponentInChildren<Text>().text = null;
        }
        propIcon.GetComponent<Image>().sprite = icon;
    }
    float t= 1;
    private void Update()
    {
        // t counts down one second of scaled frame time before input is read, so the popup can't
        // be dismissed the instant it opens.
        if (t > 0)
        {
            t -= Time.deltaTime ;
        }
        else if(Input.anyKeyDown)
        {
            for(int i = panel.childCount -1 ; i>=0;i--)
            {
                Destroy(panel.GetChild(i).gameObject);
            }
            gameObject.SetActive(false);
            // Resetting t gives the next opening the same one-second delay.
            t=1;
        }
    }
}
