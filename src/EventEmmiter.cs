/*
 * Base component with empty virtual trigger and collision handlers for subclasses to override;
 * PlayerTags lists the tags they can match.
 */
using UnityEngine;

public class EventEmmiter : MonoBehaviour {

    public string[] PlayerTags;

    protected virtual void OnTriggerEnter(Collider collider)
    {
    }
    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {

    }
    protected virtual void OnCollisionEnter(Collision collision)
    {
    }
    protected virtual void OnCollisionEnter2D(Collision2D collision)
    {

    }
}
