/*
 * Decoy that redirects enemy attacks to itself on Start and lives for timer seconds. When
 * destroyed, it points enemies back at the player and spawns a BigBoom whose hurt comes from the
 * player's AttackHurt(2f). roomManager must be set before Start runs.
 */
using UnityEngine;

public class YouyouSkOne : MonoBehaviour
{
  public ManagerFather roomManager;
  public float timer = 5;
  public YouyouSkOne(ManagerFather roomManager)
  {
    this.roomManager = roomManager;
  }
  private void Start()
  {
    roomManager.ChangeEnemyAttackTra(transform);
  }
  private void Update()
  {
    timer -= Time.deltaTime;
    if (timer <= 0)
    {
      Destroy(gameObject);
    }
  }
  private void OnDestroy()
  {
    roomManager.ChangeEnemyAttackTra(roomManager.player.transform);
    GameObject a = Instantiate(Resources.Load("Particel/BigBoom") as GameObject, transform);
    a.transform.parent = null;
    a.GetComponent<Boom>().hurt = roomManager.player.AttackHurt(2f);
  }
}
