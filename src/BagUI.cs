/*
 * Bag screen that shows the equipped armor and weapon slots, a description panel for the picked
 * item, and buttons to equip or enhance that item. Both buttons act on PickItem, which other code
 * must set before either is pressed. Equipping writes the item into GameManager's bag and into the
 * save record. Enhancing spends 50 room points, makes an even roll for one extra level, and then
 * persists the save.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagUI : BaseUI
{
    MainUI mainUI;
    Text itemInfo;
    public Item PickItem;

    public override void OnAwake()
    {
        bind.GetUI<Button>(0).onClick.AddListener(() => Close(false));
        itemInfo = bind.GetUI<Text>(1);
        bind.GetUI<Button>(2).onClick.AddListener(Zhuangbei);
        bind.GetUI<Button>(3).onClick.AddListener(Qianghua);

        // MainUI is read from the parent transform, so this panel must sit directly under the
        // object that carries MainUI.
        mainUI = transform.parent.GetComponent<MainUI>();
    }
    void OnEnable()
    {
        BagManager.RefreshItem();//打开时自动刷新背包
        itemInfo.text = "";//介绍信息默认反馈
        itemInfo.transform.parent.gameObject.SetActive(false);//介绍面板默认关闭

        // Image 4 is the armor slot and image 5 is the weapon slot. An empty slot hides its image
        // so that no old sprite stays visible.
        if (GameManager.instance.Bag.Armor != null)
        {
            bind.GetUI<Image>(4).gameObject.SetActive(true);
            bind.GetUI<Image>(4).sprite = GameManager.instance.Bag.Armor.itemImage;
        }
        else
        {
            bind.GetUI<Image>(4).gameObject.SetActive(false);
        }
        if (GameManager.instance.Bag.Weapon != null)
        {
            bind.GetUI<Image>(5).gameObject.SetActive(true);
            bind.GetUI<Image>(5).sprite = GameManager.instance.Bag.Weapon.itemImage;
        }
        else
        {
            bind.GetUI<Image>(5).gameObject.SetActive(false);
        }
    }
    public void UpdateItemInfo(string itemDescription)
    {
        itemInfo.transform.parent.gameObject.SetActive(true);
        //更新介绍的UI的面板显示
        itemInfo.text = itemDescription;
    }

    void Qianghua()
    {
        //换零件了
        if (GameManager.instance.Save.room >= 50)
        {
            // The enhancement level is capped at 10. A level of 9 can still rise to 10, but at 10
            // the else branch shows the limit tip and nothing is spent.
            if (GameManager.instance.savePlayer.saveEquip[PickItem.id] < 10)
            {
                // Random.Range with int arguments excludes its upper bound, so this returns only 0
                // or 1, an even chance of failure or success.
                switch (Random.Range(0, 2))
                {
                    case 0: GameManager.instance.SetTip("强化失败"); break;
                    case 1:
                        GameManager.instance.savePlayer.saveEquip[PickItem.id] += 1;
                        itemInfo.text = BagManager.RefreshInfo(PickItem);
                        GameManager.instance.SetTip("强化成功");
                        mainUI.GetPropPanel(PickItem.itemImage, "恭喜你！强化成功，等级+1", 0);
                        break;
                }
                // The 50 points are taken whether the roll failed or succeeded. Then the player
                // record is saved and MainUI's save routine is called with null.
                GameManager.instance.Save.room -= 50;
                GameManager.instance.ForeverSave("savePlayer");
                mainUI.MainSave(null);
            }
            else GameManager.instance.SetTip("等级已达上限");

        }
        else GameManager.instance.SetTip("零件不足");
    }

    /// <summary>
    /// Any item whose bagType is not armor goes into the weapon slot. This method stores the chosen
    /// id in the save record but does not call ForeverSave.
    /// </summary>
    void Zhuangbei()
    {
        if (PickItem.bagType == BagType.防具)
        {
            bind.GetUI<Image>(4).gameObject.SetActive(true);
            bind.GetUI<Image>(4).sprite = PickItem.itemImage;
            GameManager.instance.Bag.Armor = PickItem;
            GameManager.instance.savePlayer.chooseArmor = PickItem.id;
        }
        else
        {
            bind.GetUI<Image>(5).gameObject.SetActive(true);
            bind.GetUI<Image>(5).sprite = PickItem.itemImage;
            GameManager.instance.Bag.Weapon = PickItem;
            GameManager.instance.savePlayer.chooseWeapon = PickItem.id;
        }
    }
}
