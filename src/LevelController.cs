/*
 * Base component that holds an array of Level components and offers empty virtual hooks for
 * subclasses to override.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {

    public Level[] Levels;

    protected virtual void OnEnable()
    {

    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void InitializeLevel()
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
