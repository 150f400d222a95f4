/*
 * Acts as a one-shot trigger zone. When a collider whose tag equals one of the DataCentre.Balls
 * names enters, it publishes its RequiredBallIds into DataCentre.RequiredBalls, unless the current
 * ball is already one of them, and then destroys itself. BTHudBallPanel reads that list to make
 * the matching HUD buttons flash.
 */
using UnityEngine;

public class BTBallRequiredBroadCaster : MonoBehaviour {

	public int[] RequiredBallIds;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (IsExist(col.gameObject.tag) == true)
        {
            bool currentBallNotRequired = true;

            // The loop only needs to know whether any id equals the current ball, so it keeps
            // scanning after a match.
            for (int i = 0; i < RequiredBallIds.Length; i++)
            {
                if (RequiredBallIds[i] == DataCentre.currentBallID)
                {
                    currentBallNotRequired = false;
                }
            }

            if (currentBallNotRequired == true)
            {
                // A new array is filled element by element, so the published list does not share
                // storage with this component's field.
                DataCentre.RequiredBalls = new int[RequiredBallIds.Length];

                for(int i = 0; i < RequiredBallIds.Length; i++)
                {
                    DataCentre.RequiredBalls[i] = RequiredBallIds[i];
                }
            }

            // This runs whether or not the list was published, so each broadcaster reacts to at
            // most one matching entry.
            Destroy(gameObject);
        }
    }


    /// <summary>
    /// Each ball name is compared with the tag by exact, case-sensitive equality, and the method
    /// returns false when none match.
    /// </summary>
    bool IsExist(string ball)
    {
        foreach (string id in DataCentre.Balls)
        {
            if (ball.Equals(id) == true)
            {
                return true;
            }
        }

        return false;
    }
}
