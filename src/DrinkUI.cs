/*
 * Drink shop: each button handler pays a gold price and sets the player's single active drink,
 * whose text and sprite are shown and saved. Start restores a saved drink by calling DrinkChoose
 * with a price of 0, which shows the drink again without charging.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrinkUI : BaseUI
{
    public Text drinkText;
    public Image drinkImage;
    MainUI mainUI;

    private void Start()
    {
        bind.GetUI<Button>(0).onClick.AddListener( () => Close(false));
        mainUI = GameObject.Find("Canvas").GetComponent<MainUI>();
        // A drink value of 0 means none has been bought, and slot 0 of the sprite array is the
        // picture shown for that case.
        if (GameManager.instance.savePlayer.drink == 0)
        {
            drinkImage.sprite = GameManager.vars.drink[0];
            drinkText.text = "";
        }
        else
        {
            DrinkChoose(GameManager.instance.savePlayer.drink, 0);
        }
    }

    void DrinkChoose(int a,int g)
    {
        // Gold must be at least the price. With 10 gold a 15-gold drink is refused, while exactly
        // 15 gold succeeds and leaves 0.
        if(GameManager.instance.Save.gold < g)
        {
            GameManager.instance.SetTip("金币不足");
            return;
        }
        GameManager.instance.Save.gold -= g;
        if (a==1) drinkText.text = "牛奶\n蓝量上限+30";
        else if (a == 2) drinkText.text = "葡萄酒\n暴击率+10%";
        else if (a == 3) drinkText.text = "快乐水\n移速增加";
        else if (a == 4) drinkText.text = "鸡尾酒\n复活一次";
        // Start reuses this path, so opening the panel with a saved drink also shows the purchase
        // tip and writes the save again.
        GameManager.instance.SetTip("购买成功");
        drinkImage.sprite = GameManager.vars.drink[a];
        GameManager.instance.savePlayer.drink = a;
        GameManager.instance.ForeverSave("savePlayer");
    }

    public void Drink()
    {
        GameManager.instance.Play(0, 0, 1, false);
        DrinkChoose(1, 15);
    }
    public void Drink2()
    {
        GameManager.instance.Play(0, 0, 1, false);
        DrinkChoose(2, 10);
    }
    public void Drink3()
    {
        GameManager.instance.Play(0, 0, 1, false);
        DrinkChoose(3, 15);
    }
    public void Drink4()
    {
        GameManager.instance.Play(0, 0, 1, false);
        DrinkChoose(4, 30);
    }
}
