/// <summary>
/// The lasting save: which heroes, stages, treasures and equipment are owned. A new object is a fresh
/// save: nothing owned, stage 0 open, no armor or weapon chosen.
/// </summary>
public class SavePlayer
{
    public int highLevel = 0;
    public int drink = 0;
    public int luckyNum = 0;
    public int cutButton = 0;
    public int chooseArmor = -1;
    public int chooseWeapon = -1;
    /// <summary>
    /// 1 means the hero is owned; slot 0 also marks the tutorial as seen.
    /// </summary>
    public int[] savePlayer = new int[11];
    /// <summary>
    /// 0 locked, 1 open, 2 cleared; one slot more than the stages so the last clear can open it.
    /// </summary>
    public int[] ChooseLevel = new int[] { 1, 0, 0, 0, 0, 0, 0 };
    public int[] saveTreasure = new int[6];
    public int[] saveEquip = new int[25];
}
