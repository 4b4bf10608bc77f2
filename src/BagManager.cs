using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bag's manager: on the bag panel, fills its slot grid with the owned equipment.
/// </summary>
public class BagManager : MonoBehaviour
{
    static BagManager instance;
    static ConfigData equipData;
    public Transform slotGrid;
    public GameObject slotPrefab;
    static readonly string[] dataNames = { "power", "roit", "health", "goard" };

    private void Awake()
    {
        instance = this;
    }

    static Dictionary<string, string> Row(int id)
    {
        if (equipData == null)
        {
            equipData = new ConfigData(Resources.Load<TextAsset>("Config/equipData").text);
        }
        return equipData.GetOneById(id.ToString());
    }

    static readonly Dictionary<int, Item> items = new Dictionary<int, Item>();

    /// <summary>
    /// One Item per id, so the equipped item and the one picked in the bag are the same object.
    /// </summary>
    public static Item GetItem(int id)
    {
        if (!items.TryGetValue(id, out Item item))
        {
            item = new Item();
            item.id = id;
            item.itemImage = Resources.Load<Sprite>("Icon/Equip/" + Row(id)["icon"]);
            item.bagType = (BagType)int.Parse(Row(id)["type"]);
            items[id] = item;
        }
        RefreshInfo(item);
        return item;
    }

    /// <summary>
    /// Refreshes the bag: one slot per owned item; a click picks it and shows its text.
    /// </summary>
    public static void RefreshItem()
    {
        for (int i = instance.slotGrid.childCount - 1; i >= 0; i--)
        {
            Destroy(instance.slotGrid.GetChild(i).gameObject);
        }
        BagUI bagUI = instance.GetComponent<BagUI>();
        for (int id = 0; id < GameManager.instance.savePlayer.saveEquip.Length; id++)
        {
            if (GameManager.instance.savePlayer.saveEquip[id] == 0) continue;
            Item item = GetItem(id);
            GameObject slot = Instantiate(instance.slotPrefab, instance.slotGrid);
            slot.name = "slot" + id;
            slot.GetComponent<Image>().sprite = item.itemImage;
            slot.GetComponent<Button>().onClick.AddListener(() =>
            {
                bagUI.PickItem = item;
                bagUI.UpdateItemInfo(RefreshInfo(item));
            });
        }
    }

    /// <summary>
    /// Sets the item's Data for its saved level (base plus growth per level) and returns its text.
    /// </summary>
    public static string RefreshInfo(Item item)
    {
        Dictionary<string, string> row = Row(item.id);
        int lv = Mathf.Max(GameManager.instance.savePlayer.saveEquip[item.id], 1) - 1;
        item.Data = new float[4];
        for (int i = 0; i < 4; i++)
        {
            item.Data[i] = float.Parse(row[dataNames[i]]) + float.Parse(row["up_" + dataNames[i]]) * lv;
        }
        return string.Format("【{0}】\n{1}\n\n等级：{2}\n攻击力+{3}%\n暴击率+{4}\n生命上限+{5}%\n格挡+{6}",
            row["name"], row["info"], lv + 1, item.Data[0], item.Data[1], item.Data[2], item.Data[3]);
    }
}
