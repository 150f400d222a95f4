/*
 * When a 2D collider whose tag is listed in Tags enters this trigger, takes a screenshot through
 * Util and destroys this object one second later.
 */
using UnityEngine;

public class CaptureScreenShotOnTrigger : MonoBehaviour {

    public string[] Tags;

	public void OnTriggerEnter2D(Collider2D col)
    {
        if (TagExist(col.tag))
        {
            Util.CaptureScreenShot();
            Destroy(this.gameObject, 1);
        }
         
    }

    /// <summary>
    /// Exact, case-sensitive comparison; an empty Tags array never matches.
    /// </summary>
    private bool TagExist(string tag)
    {
        for (int i = 0; i < Tags.Length; i++)
        {
            if (Tags[i].Equals(tag))
                return true;
        }
        return false;
    }
}
