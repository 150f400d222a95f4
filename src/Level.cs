/*
 * Base component for a level, holding its checkpoint transforms and starting point, with empty
 * virtual hooks for subclasses to override.
 */
using UnityEngine;

public class Level : MonoBehaviour {

    public Transform[] CheckPoints;
    public Transform StartingPoint;

    protected virtual void OnEnable()
    {

    }
    protected virtual void OnDisable()
    {

    }

    protected virtual void OnLevelStart()
    {

    } 

    protected virtual void OnLevelRevive()
    {

    }

    protected virtual void OnLevelFail()
    {

    }

    protected virtual void OnLevelComplete()
    {

    }

    protected virtual void OnCheckPointCrossed()
    {

    }
}
