/*
 * Copies the save's gold and room values into two labels every frame, and offers two handlers that
 * call GameManager.Play and add 100 to one of those values.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldUI : MonoBehaviour
{
    Text goldtext;
    Text geartext;
    void Start()
    {
        goldtext = transform.Find("goldText").GetComponent<Text>();
        geartext = transform.Find("gearText").GetComponent<Text>();
    }
    private void Update()
    {
        goldtext.text = GameManager.instance.Save.gold.ToString();
        // The gear label shows Save.room, the same field that Gear() increases.
        geartext.text = GameManager.instance.Save.room.ToString();
    }
    public void Gold()
    {
        GameManager.instance.Play(0,0,1,false);
        GameManager.instance.Save.gold += 100;
    }
    public void Gear()
    {
        GameManager.instance.Play(0,0,1,false);
        GameManager.instance.Save.room += 100;
    }
}
