/*
 * A ScriptableObject asset loaded from Resources by name, holding lists of prefabs, sprites and
 * audio clips that other code indexes by position.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源容器，保存在 Resources/ManagerVarsContainer
/// </summary>
public class ManagerVars : ScriptableObject
{
    public static ManagerVars GetManagerVars()
    {
        // Resources.Load returns null when no asset named "ManagerVarsContainer" exists.
        return Resources.Load<ManagerVars>("ManagerVarsContainer");
    }

    public List<GameObject> Particle = new List<GameObject>();
    public List<Sprite> drink = new List<Sprite>();
    public List<GameObject> Prop = new List<GameObject>();
    public List<Sprite> TreasureIcon = new List<Sprite>();
    public List<GameObject> Treasure = new List<GameObject>();
    public List<Sprite> spriteIcon = new List<Sprite>();
    public List<Sprite> player_icon = new List<Sprite>();
    /// <summary>
    /// PlayeBG indexes this list directly, so the index must be in range.
    /// </summary>
    public List<AudioClip> bgAudio = new List<AudioClip>();
    /// <summary>
    /// 音效组：0 界面，1 角色，2 小怪，3 BOSS，4 技能，5 其他，6 机关
    /// </summary>
    public List<List<AudioClip>> audioGroups = new List<List<AudioClip>>();
}
