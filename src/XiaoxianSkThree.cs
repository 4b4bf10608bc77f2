/*
 * Stuns an enemy or boss it touches for dizzyTime, then deals damage through the
 * PlayerAttackFather on the same object.
 */
using UnityEngine;

public class XiaoxianSkThree : MonoBehaviour
{
  public PlayerAttackFather paf;
  public int dizzyTime;

  private void Start()
  {
    // Until this delayed lookup runs, paf is whatever the Inspector assigned.
    Invoke("Paf", 0.1f);
  }
  void Paf()
  {
    paf = GetComponent<PlayerAttackFather>();
  }

  private void OnTriggerEnter2D(Collider2D collision)
  {
    if (collision.gameObject.CompareTag("Enemy"))
    {
      collision.GetComponent<EnemyFather>().Dizzy(dizzyTime);
    }
    else if (collision.gameObject.CompareTag("Boss"))
    {
      collision.GetComponent<BossFather>().Dizzy(dizzyTime);
    }
    paf.Attack(collision, false);
  }
}
