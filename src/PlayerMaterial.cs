/*
 * Per-character asset holder that the player scripts index by position: skill images, clips and
 * projectiles.
 */
using UnityEngine;
using System.Collections.Generic;
public class PlayerMaterial : MonoBehaviour
{
    public Sprite SkillThreeBG;
    public Sprite[] skIcon;
    public List<AudioClip> skillAC = new List<AudioClip>();
    public List<AudioClip> speakAC = new List<AudioClip>();
    
    public List<GameObject> PlayerBall = new List<GameObject>();
}
