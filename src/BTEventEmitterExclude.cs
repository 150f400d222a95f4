/*
 * Fires one configured event through the shared events controller when an object touches this one,
 * by trigger or collision, in 3D or 2D. The object's tag must be a ball tag not listed in
 * ExcludePlayerTags. OnEnable rebuilds the inherited PlayerTags list from DataCentre.Balls minus
 * the excluded tags, and subscribes to level events. A failed or completed level mutes the emitter
 * and a revive unmutes it. OnDisable removes the same three subscriptions.
 */
using UnityEngine;
using EnumUtil;

public class BTEventEmitterExclude : EventEmmiter
{
    public string[] ExcludePlayerTags;

    public EventTye eventType;
    public string eventName;

    /// <summary>
    /// True after a level fails or completes, so contacts after that point fire nothing until a
    /// revive.
    /// </summary>
    private bool DisableTrigger;

    void OnEnable()
    {
        DisableTrigger = false;
        GameManager.Instance.EventsController.Subscribe(EventTye.Level,"LevelFailed",OnLevelFailed);
        GameManager.Instance.EventsController.Subscribe(EventTye.Level, "LevelRevive", OnLevelRevive);
        GameManager.Instance.EventsController.Subscribe(EventTye.Level, "LevelComplete", OnLevelComplete);

        // With 4 ball tags and 1 excluded tag, the array has length 4 but only 3 slots are filled,
        // so the last slot stays null.
        PlayerTags = new string[DataCentre.Balls.Length + 1 - ExcludePlayerTags.Length];
        int p = 0;
        for (int i = 0; i < DataCentre.Balls.Length; ++i)
        {
            if (!IsInExclude(DataCentre.Balls[i]))
            {
                PlayerTags[p++] = DataCentre.Balls[i];
            }
        }
    }

    void OnDisable()
    {
        GameManager.Instance.EventsController.UnSubscribe(EventTye.Level, "LevelFailed", OnLevelFailed);
        GameManager.Instance.EventsController.UnSubscribe(EventTye.Level, "LevelRevive", OnLevelRevive);
        GameManager.Instance.EventsController.UnSubscribe(EventTye.Level, "LevelComplete", OnLevelComplete);
    }

    /// <summary>
    /// Exact string comparison against each excluded tag; an empty exclude list excludes nothing.
    /// </summary>
    bool IsInExclude(string tag)
    {
        foreach (string str in ExcludePlayerTags)
        {
            if (str.Equals(tag))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// None of these overrides call the base handler, so the tag filter here replaces the base
    /// handling entirely.
    /// </summary>
    protected override void OnTriggerEnter(Collider collider)
    {
        if (TagExist(collider.tag))
        {
            TriggerEvent();
        }
    }

    protected override void OnTriggerEnter2D(Collider2D collider)
    {
        if (TagExist(collider.tag))
        {
            TriggerEvent();
        }
    }

    protected override void OnCollisionEnter(Collision collision)
    {
        if (TagExist(collision.gameObject.tag))
        {
            TriggerEvent();
        }
    }

    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        if (TagExist(collision.gameObject.tag))
        {
            TriggerEvent();
        }
    }

    /// <summary>
    /// Null slots left over by OnEnable never match, because string.Equals with a null argument
    /// returns false.
    /// </summary>
    bool TagExist(string _Tag)
    {
        foreach (string tag in PlayerTags)
        {
            if (_Tag.Equals(tag))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Public, so it can also be called directly; it still respects the mute flag.
    /// </summary>
    public void TriggerEvent()
    {
        if (!DisableTrigger)
        {
            GameManager.Instance.EventsController.Trigger(eventType, eventName);
        }
    }

    void OnLevelFailed()
    {
        DisableTrigger = true;
    }

    void OnLevelRevive()
    {
        DisableTrigger = false;
    }

    void OnLevelComplete()
    {
        DisableTrigger = true;
    }
}
