/*
 * Settings panel. Two sliders write sound and music values straight into the save, button 2 saves,
 * button 0 closes, and button 1 resets the save on its third press and then quits.
 */
using UnityEngine;
using UnityEngine.UI;
public class SetPanelUI : BaseUI
{
    MainUI mainUI;
    int Cnum = 3;
    void Start()
    {
        mainUI = transform.parent.GetComponent<MainUI>();
        bind.GetUI<Slider>(3).onValueChanged.AddListener(delegate (float value)
         {
             GameManager.instance.Save.isAudio = value;
         });
        bind.GetUI<Slider>(4).onValueChanged.AddListener(delegate (float value)
         {
             GameManager.instance.Save.isMusic = value;
         });

        bind.GetUI<Button>(2).onClick.AddListener(GameManager.instance.SaveDataByBin);
        bind.GetUI<Button>(1).onClick.AddListener(OnResetClick);
        bind.GetUI<Button>(0).onClick.AddListener(delegate ()
         {
             UIManager.instance.CloseUI("SetPanelUI", true); ;
         });
        // The listeners are attached before these assignments, so setting the sliders from the
        // save fires them with the saved values themselves.
        bind.GetUI<Slider>(3).value = GameManager.instance.Save.isAudio;
        bind.GetUI<Slider>(4).value = GameManager.instance.Save.isMusic;
    }
   public void OnResetClick()
    {
        GameManager.instance.Play(0,0,1,false);
        // Cnum starts at 3. The first two presses show how many presses remain; the third brings
        // it to 0, resets the save data and calls Application.Quit.
        Cnum--;
        if (Cnum>0)
        {
            GameManager.instance.SetTip("请重复点击" + Cnum.ToString() + "次进行存档重置");
            return;
        }
        GameManager.instance.ResetSaveData();
        Application.Quit();
    }
}
