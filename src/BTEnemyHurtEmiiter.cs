/*
 * When a ball-tagged object enters this 2D trigger, runs the base emitter handling and then tells
 * the linked enemy it was hurt.
 */
using UnityEngine;
using EnumUtil;

public class BTEnemyHurtEmiiter : EventEmmiter
{
    public BTEnemy enemy;

    protected override void OnTriggerEnter2D(Collider2D collider)
    {
        base.OnTriggerEnter2D(collider);
        foreach (string tag in DataCentre.Balls)
        {
            if (collider.gameObject.CompareTag(tag))
            {
                TriggerEnemyHurt();
                // Stops at the first matching tag, so the enemy is hurt at most once per entry.
                break;
            }
        }
    }

    void TriggerEnemyHurt()
    {
        enemy.EnemyHurt();
    }

}
