/*
 * Common state read by treasure subclasses: the player they act on, their level lv and their
 * cooldown cd.
 */
using UnityEngine;

public class TreasureFather : MonoBehaviour
{
    public PlayerFather player;
    public float lv;
    public float cd;
}
