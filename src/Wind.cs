/*
 * Updraft: on each physics step that the player stays inside its trigger, the player's vertical
 * moveVec is set to 10.
 */
using UnityEngine;

public class Wind : MonoBehaviour
{
    PlayerFather player;
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (player == null)
                player = collision.gameObject.GetComponent<PlayerFather>();
            player.moveVec.y = 10;
        }
    }
}
