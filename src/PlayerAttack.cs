/*
 * Passes every trigger entry to the inherited Attack, without self-destroying.
 */
using UnityEngine;

public class PlayerAttack : PlayerAttackFather
{
    public override void Start()
    {
        base.Start();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Attack(collision);
    }
}
