/*
 * Holds a level and an experience count for each of fifteen named characters as public fields,
 * with no methods; every character starts at level 1 with 0 experience.
 */
using UnityEngine;

/// <summary>
/// Not a MonoBehaviour, so instances are made with new rather than added to a GameObject.
/// </summary>
public class SavePlayerLevel
{
    /// <summary>
    /// Fields come in pairs, a Level then its Exp, one pair per character.
    /// </summary>
    public int xiaobu_Level = 1;
    public int xiaobu_Exp = 0;
    public int dali_Level = 1;
    public int dali_Exp = 0;
    public int yida_Level = 1;
    public int yida_Exp = 0;
    public int diaochan_Level = 1;
    public int diaochan_Exp = 0;
    public int gali_Level = 1;
    public int gali_Exp = 0;
    public int xiaoxian_Level = 1;
    public int xiaoxian_Exp = 0;
    public int yifei_Level = 1;
    public int yifei_Exp = 0;
    public int haitang_Level = 1;
    public int haitang_Exp = 0;
    public int shenqi_Level = 1;
    public int shenqi_Exp = 0;
    public int youyou_Level = 1;
    public int youyou_Exp = 0;
    public int zhanbo_Level = 1;
    public int zhanbo_Exp = 0;
    public int wanyu_Level = 1;
    public int wanyu_Exp = 0;
    public int yumo_Level = 1;
    public int yumo_Exp = 0;
    public int xiaohei_Level = 1;
    public int xiaohei_Exp = 0;
    public int yueyue_Level = 1;
    public int yueyue_Exp = 0;
}
