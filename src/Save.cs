/*
 * Serializable record of currency, character choice, treasure index and two sound settings, each
 * with a default.
 */
using LitJson;
using UnityEngine;


/// <summary>
/// 存储用人物选择和 关卡通关数据
/// </summary>
[System.Serializable]
public class Save

{
    public int gold = 0;
    public int room = 0;
    public string choosename = "Xiaobu";
    public int chooseTreasure = -1;
    public float isMusic = 1;
    public float isAudio = 1;

}
