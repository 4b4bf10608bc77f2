/*
 * Drains the player's blue by deleteBlue whenever the Player-tagged object enters this trigger,
 * then shows a tip text at the player through the scene's ManagerFather.
 */
using UnityEngine;

public class DeleteBlue : MonoBehaviour
{
    ManagerFather roomManager;
    public int deleteBlue;
    void Start()
    {
        roomManager = GameObject.Find("GameManager").GetComponent<ManagerFather>();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Clamped at zero: blue 15 with deleteBlue 20 ends at 0, not -5.
            if (roomManager.player.blue >= deleteBlue)
            {
                roomManager.player.blue -= deleteBlue;
            }
            else
            {
                roomManager.player.blue = 0;
            }
            roomManager.TipText("战栗，能量-20", new Vector4(0, 175 / 255f, 200 / 255f, 1), collision.gameObject.transform);
        }
    }
}
