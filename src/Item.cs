using UnityEngine;

public enum BagType
{
    防具,
    武器,
}

/// <summary>
/// 一件装备，数据来自 Config/equipData
/// </summary>
public class Item
{
    public int id;
    public Sprite itemImage;
    public BagType bagType;
    /// <summary>
    /// Power %, knockback, max health %, block, at the item's current level (see UseBagData).
    /// </summary>
    public float[] Data;
}

/// <summary>
/// 当前穿戴的防具和武器
/// </summary>
public class Bag
{
    public Item Armor;
    public Item Weapon;
}
