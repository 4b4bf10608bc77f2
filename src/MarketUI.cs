/*
 * Shop panel where gold buys one wheel spin for 30, ten for 270, or a character outright. Each
 * spin raises a persisted luck counter; at 100 or on a roll above 96 the spin draws from a rare
 * pool of gold, characters and treasures, and every rare result resets the counter. Rewards are
 * granted and saved at once, then a coroutine shows image 1 for 1.66 seconds before passing the
 * results to MainUI's reward popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MarketUI : BaseUI
{
    MainUI mainUI;
    public Text luckyText;
    /// <summary>
    /// luckynum mirrors savePlayer.luckyNum; every change is copied back and saved with
    /// ForeverSave("savePlayer").
    /// </summary>
    public int luckynum;
    int roll;
    private void Start()
    {
        // The panel must be a direct child of the object that holds MainUI.
        mainUI = transform.parent.GetComponent<MainUI>();
        luckyText = transform.Find("turntablePanel/luckyText").GetComponent<Text>();
        bind.GetUI<Button>(0).onClick.AddListener(delegate ()
          {
              Close(false);
          });
        luckynum = GameManager.instance.savePlayer.luckyNum;
    }
    private void Update()
    {
        luckyText.text = "幸运值：" + luckynum.ToString();
    }
    public void TenTurnTable()
    {
        if (GameManager.instance.Save.gold >= 270)
        {
            GameManager.instance.Save.gold -= 270;
        }
        else
        {
            GameManager.instance.SetTip("金币不足");
            return;
        }
        // All ten spins are drawn before the animation starts, so every reward and save happens
        // immediately.
        int[] numbers = new int[10];
        Sprite[] sps = new Sprite[10];
        string str = null;
        for (int i = 0; i < 10; i++)
        {
            TurnTable(out sps[i],out numbers[i],out  str);
        }
        // Each spin's own message is overwritten, and the ten-spin popup always shows this fixed
        // banner.
        str = "哇，金色传说！";
        
        StartCoroutine(Anims(sps, numbers, str));
    }
    public void OneTurnTable()
    {
        if (GameManager.instance.Save.gold >= 30)
        {
            GameManager.instance.Save.gold -= 30;
        }
        else
        {
            GameManager.instance.SetTip("金币不足");
            return ;
        }
        Sprite sp;
        int numbers;
        string str;
        TurnTable(out sp,out numbers,out  str);
        StartCoroutine(Anim(sp, numbers, str));
    }

    IEnumerator Anim(Sprite sp, int number, string str)
    {
        bind.GetUI<Image>(1).gameObject.SetActive(true);
        // The reward is already granted; the wait only delays the popup while image 1 is shown.
        yield return new WaitForSeconds(1.66f);
        bind.GetUI<Image>(1).gameObject.SetActive(false);
        mainUI.GetPropPanel(sp, str, number);
    }

    IEnumerator Anims(Sprite[] sps,int[] numbers,string str)
    {
        bind.GetUI<Image>(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(1.66f);
        bind.GetUI<Image>(1).gameObject.SetActive(false);
        mainUI.GetPropsPanel(sps, numbers, str);
    }
    public void TurnTable(out Sprite sp, out int number,out  string str)
    {
        GameManager.instance.Play(0,0,1,false);
         // roll is kept in a field so that Jilv can read it; the integer upper bound is exclusive,
         // giving 1 to 100.
         roll = Random.Range(1, 101);
        // The counter is raised and saved before the draw. Counting up from 0, the 100th spin
        // reaches 100 and goes straight to LuckyJilv, which sets the counter back to 0.
        luckynum++;
        GameManager.instance.savePlayer.luckyNum = luckynum;
        GameManager.instance.ForeverSave("savePlayer");

        if (luckynum >= 100)
        {
            LuckyJilv(out sp,out number,out str);
        }
        else
        {
            Jilv(out sp,out number,out  str);
        }
        // The save is written after every spin, so gold and parts rewards persist even if the
        // popup is never seen.
        mainUI.MainSave();
    }
    public void Jilv(out Sprite sp, out int number, out string str)
    {
        // Rolls 1–70 (70%) give 5–15 gold, 71–96 (26%) give 3–10 parts, and 97–100 (4%) fall
        // through to the rare pool.
        if (roll >= 1 && roll <= 70)
        {
            sp = GameManager.vars.spriteIcon[0];
            number = Random.Range(5, 16);
            GameManager.instance.Save.gold += number;
            str = string.Format("小小金币，不成敬意");
        }
        else if (roll > 70 && roll <= 96)
        {
            sp = GameManager.vars.spriteIcon[2];
            number = Random.Range(3, 11);
            GameManager.instance.Save.room += number;
            str = string.Format("一些散落的零件");
        }
        else
        {
            LuckyJilv(out sp, out number, out str);
        }
    }
    public void LuckyJilv(out Sprite sp, out int number, out string str)
    {
        // The range is 0 to 13, so each of the fourteen listed rewards has a 1 in 14 chance.
        switch (Random.Range(0, 14))
        {
            case 0:
                // The gold prize resets and saves the counter itself; the other cases do this
                // inside RandomPlayer or RandomTreasure.
                GameManager.instance.Save.gold += 200;
                luckynum = 0;
                sp = GameManager.vars.spriteIcon[1];
                number = 200;
                str = string.Format("恭喜获得200金币大礼包");
                GameManager.instance.savePlayer.luckyNum = luckynum;
                GameManager.instance.ForeverSave("savePlayer");
                break;
            case 1:
                RandomPlayer(4, "猪咖喱", out sp, out number, out str);
                break;
            case 2:
                RandomPlayer(5, "猪一飞", out sp, out number, out str);
                break;
            case 3:
                RandomPlayer(6, "猪小咸", out sp, out number, out str);
                break;
            case 4:
                RandomPlayer(7, "猪海棠", out sp, out number, out str);
                break;
            case 5:
                RandomTreasure(0,"菲尔普斯防水机", out sp, out number, out str);
                break;
            case 6:
                RandomTreasure(1,"爱情椅", out sp, out number, out str);
                break;
            case 7:
                RandomTreasure(2, "口香糖", out sp, out number, out str);
                break;
            case 8:
                RandomTreasure(3, "幸运星手链", out sp, out number, out str);
                break;
            case 9:
                RandomPlayer(8, "猪展博", out sp, out number, out str);
                break;
            case 10:
                RandomPlayer(9, "猪神奇", out sp, out number, out str);
                break;
            case 11:
                RandomTreasure( 4, "美少女魔法棒", out sp, out number, out str);
                break;
            case 12:
                RandomPlayer(10, "猪悠悠", out sp, out number, out str);
                break;
            case 13:
                RandomTreasure( 5, "豪华手抓饼", out sp, out number, out str);
                break;
            default:
                sp = null;
                number = 0;
                str = null;
                break;
        }
    }
    /// <summary>
    /// Grants character n if savePlayer[n] is 0. If it is already owned, the method draws again
    /// through LuckyJilv and keeps recursing until the draw lands on the gold prize or on something
    /// not yet owned.
    /// </summary>
    void RandomPlayer(int n,string str,out Sprite sp,out int number,out  string _str)
    {
        luckynum = 0;
        GameManager.instance.savePlayer.luckyNum = luckynum;
        if (GameManager.instance.savePlayer.savePlayer[n] == 0)
        {
            GameManager.instance.savePlayer.savePlayer[n] = 1;
            sp = GameManager.vars.player_icon[n];
            number = 1;
            _str = string.Format("恭喜获得角色{0}", str);
        }
        else
        {
            LuckyJilv( out sp, out number, out  _str);
        }
        // This runs after any nested redraw returns, so the counter reset above is saved on both
        // paths.
        GameManager.instance.ForeverSave("savePlayer");
    }
  
    /// <summary>
    /// Works like RandomPlayer, but for treasure n in saveTreasure and TreasureIcon.
    /// </summary>
    void RandomTreasure(int n, string str, out Sprite sp, out int number, out string _str)
    {
        luckynum = 0;
        GameManager.instance.savePlayer.luckyNum = luckynum;
        if (GameManager.instance.savePlayer.saveTreasure[n] == 0)
        {
            GameManager.instance.savePlayer.saveTreasure[n] = 1;
            sp = GameManager.vars.TreasureIcon[n];
            number = 1;
            _str = string.Format("恭喜获得道具{0}", str);
        }
        else
        {
            LuckyJilv( out sp, out number, out _str);
        }
        GameManager.instance.ForeverSave("savePlayer");
    }
  
    /// <summary>
    /// Refuses when character n is already owned or gold is below num, returning before MainSave.
    /// For example, Cargo4 with 600 gold leaves 100 and sets savePlayer[4] to 1.
    /// </summary>
    public void Market(int n, int num)
    {
        if (GameManager.instance.savePlayer.savePlayer[n] == 1)
        {
            GameManager.instance.SetTip("已拥有该角色");
            return;
        }
        if (GameManager.instance.Save.gold >= num)
        {
            GameManager.instance.Save.gold -= num;
            GameManager.instance.savePlayer.savePlayer[n] = 1;
            mainUI.GetPropPanel(GameManager.vars.player_icon[n], "角色购买成功");
            GameManager.instance.ForeverSave("savePlayer");
        }
        else
        {
            GameManager.instance.SetTip("金币不足");
            return;
        }
        mainUI.MainSave();
    }
    public void Cargo1()
    {
        Market(1, 50);
        // The sound call runs even when Market refused the purchase.
        GameManager.instance.Play(0,0,1,false);
    }
    public void Cargo2()
    {
        Market(2, 100);
        GameManager.instance.Play(0,0,1,false);
    }
    public void Cargo3()
    {
        Market(3, 200);
        GameManager.instance.Play(0,0,1,false);
    }
    public void Cargo4()
    {
        Market(4, 500);
        GameManager.instance.Play(0,0,1,false);
    }
    public void Cargo5()
    {
        Market(5, 500);
        GameManager.instance.Play(0,0,1,false);
    }
    public void Cargo6()
    {
        Market(6, 500);
        GameManager.instance.Play(0,0,1,false);
    }
    public void Cargo7()
    {
        Market(7, 500);
        GameManager.instance.Play(0,0,1,false);
    }
    public void Cargo8()
    {
        Market(8, 500);
        GameManager.instance.Play(0,0,1,false);
    }
    public void Cargo9()
    {
        Market(9, 500);
        GameManager.instance.Play(0,0,1,false);
    }
    public void Cargo10()
    {
        Market(10, 500);
        GameManager.instance.Play(0,0,1,false);
    }
}
