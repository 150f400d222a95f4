/*
 * Styles a level button each time it is enabled. If the unlocked count for the current episode
 * reaches LevelID, the sprite is opaque and the stars show; otherwise the sprite is translucent
 * and the lock icon shows.
 */
using UnityEngine;

public class BTLevelUnlockMeta : MonoBehaviour
{
    UISprite sprite;
    public GameObject LockObject;
    public GameObject StarsParent;

    public int LevelID;

	void OnEnable ()
    {
        sprite = GetComponent<UISprite>();
        // currentEpisode is one-based. For episode 2, UnlockLevels[1] is read, and a value of 5
        // shows levels 1 to 5 as unlocked.
        if (DataCentre.UnlockLevels[DataCentre.currentEpisode - 1] >= LevelID)
        {
            sprite.color = new Color32(145, 240, 76, 255);
            StarsParent.SetActive(true);
            LockObject.SetActive(false);
        }
        else
        {
            sprite.color = new Color32(145, 240, 76, 190);
            StarsParent.SetActive(false);
            LockObject.SetActive(true);
        }	
	}


    void OnDisable()
    {
        // Both children are hidden while disabled, and OnEnable picks the right one again.
        StarsParent.SetActive(false);
        LockObject.SetActive(false);
    }
	
}
