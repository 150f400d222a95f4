/*
 * Holds empty virtual hooks for hurt, attack and range crossing, with or without an entry side,
 * for subclasses to override.
 */
using UnityEngine;

public class BTEnemy : MonoBehaviour
{

    public virtual void EnemyHurt()
    {
    }

    public virtual void EnemyRangeCrossed()
    {
    }
    public virtual void EnemyRangeCrossed(bool enterFromLeft)
    {
    }


    public virtual void EnemyAttack()
    {
    }




}
