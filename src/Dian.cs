/*
 * Electric hazard that plays its dian animation on start and reacts to whatever enters its
 * trigger. An Enemy or Boss is moved to the fixed point (6.6, 4.5, 0). The player takes a hit of
 * one eighth of max health and is sent back to the room's playerpoint. Every case plays the same
 * clip.
 */
using UnityEngine;

public class Dian : MonoBehaviour
{
    Animator anim;
    ManagerFather roomManager;
    EnemyManager enemyManager;
    private BoxCollider2D boxColl;
    public AudioClip au;
    void Start()
    {
        boxColl = GetComponent<BoxCollider2D>();
        // The managers are looked up by object name, so objects called GameManager and
        // EnemyManager must exist when Start runs.
        roomManager = GameObject.Find("GameManager").GetComponent<ManagerFather>();
        enemyManager = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
        anim = GetComponent<Animator>();
        anim.Play("dian");
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Enemy"))
        {
            GameManager.instance.PlayAudio(au, 1.5f, false);
            collision.gameObject.transform.position = new Vector3(6.6f, 4.5f, 0);
        }
        else if (collision.gameObject.CompareTag("Boss"))
        {
            GameManager.instance.PlayAudio(au, 1.5f, false);
            collision.gameObject.transform.position = new Vector3(6.6f, 4.5f, 0);
        }


        else if (collision.gameObject.CompareTag("Player"))
        {
            GameManager.instance.PlayAudio(au, 1.5f, false);
            collision.gameObject.GetComponent<PlayerFather>().Hit(roomManager.player.health_max / 8, transform, 300, 0, false, true, true, true);
            collision.gameObject.transform.position = roomManager.playerpoint.position;
        }
    }
}
