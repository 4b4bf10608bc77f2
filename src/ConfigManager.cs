/*
 * Lazily created singleton that parses tab-separated tables from Resources/Config into ConfigData
 * objects and looks up rows by their first-column ID. The player and enemy tables are parsed once,
 * in the private constructor, on first access to Instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 配置管理器  用于解析我们的文本
/// </summary>
public class ConfigManager
{

    private static ConfigManager _instance;

    public static ConfigManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ConfigManager();
            }
            return _instance;

        }
    }

    // 配置数据对象
    public ConfigData playersData;
    public ConfigData enemysData;
    public ConfigData bossData;
    public ConfigData npcData;
    public ConfigData scriptsData;

    /// <summary>
    /// Init does nothing itself; calling it through Instance makes the tables load at that point
    /// instead of on first lookup.
    /// </summary>
    public void Init() { }
    private ConfigManager()
    {
        //数据存储到,管理类生成时初始化
        TextAsset textAsset = Resources.Load<TextAsset>("Config/playersData");
        playersData = new ConfigData(textAsset.text);

        textAsset = Resources.Load<TextAsset>("Config/enemysData");
        enemysData = new ConfigData(textAsset.text);


    }

    /// <summary>
    /// 对外提供根据ID获取具体的角色数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetPlayerId(string id)
    {
        // Returns null when the ID has no row.
        return playersData.GetOneById(id);
    }

    /// <summary>
    /// 对外提供根据ID获取具体的敌人数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetEnemyById(string id)
    {
        return enemysData.GetOneById(id);
    }
}
