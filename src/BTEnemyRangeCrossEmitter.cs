/*
 * Tells the linked enemy when a ball enters its 2D trigger range. While the ball stays inside, it
 * also reports on every physics step which side of the emitter the ball is on.
 */
using UnityEngine;
using EnumUtil;

public class BTEnemyRangeCrossEmitter : EventEmmiter
{
    public BTEnemy enemy;

    void Start()
    {
    }

    protected override void OnTriggerEnter2D(Collider2D collider)
    {
        base.OnTriggerEnter2D(collider);
        foreach (string tag in DataCentre.Balls)
        {
            if (collider.gameObject.CompareTag(tag))
            {
                TriggerEnemyRangeCross();
                break;
            }
        }
    }

    /// <summary>
    /// Unity calls this each physics step while the colliders overlap. A ball at x 3 with the
    /// emitter at x 5 passes true, meaning the ball is on the left.
    /// </summary>
    public void OnTriggerStay2D(Collider2D collider)
    {
        foreach (string tag in DataCentre.Balls)
        {
            if (collider.gameObject.CompareTag(tag))
            {


                if (collider.gameObject.transform.position.x < transform.position.x)
                {
                    enemy.EnemyRangeCrossed(true);
                }
                else
                {
                    enemy.EnemyRangeCrossed(false);
                }
                // Only the first matching tag reports, so the enemy gets one side update per step.
                break;
            }
        }
    }

    void TriggerEnemyRangeCross()
    {
        // The parameterless overload is used only on entry; side updates go through
        // OnTriggerStay2D.
        enemy.EnemyRangeCrossed();
    }

}
