/*
 * Reports an achievement when a ball-tagged object enters this 2D trigger. The completion callback
 * raises the shared reward-ready flag only when it reports ready and a reward has been loaded.
 */
using UnityEngine;

public class BTAcheivmentComplete : MonoBehaviour 
{
    public string AcheivmentID;

    public bool Rewardable = true;
    
    private bool rewardLoaded = false;

    void OnEnable()
    {
        // Cleared on every enable, so a loaded state from an earlier activation never carries
        // over.
        rewardLoaded = false;
        if (Rewardable)
        {
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        
        foreach (string tag in DataCentre.Balls)
        {
            if (col.gameObject.CompareTag(tag))
            {
                SocialManager.Instance.CompleteAcheivment(AcheivmentID,delegate(bool ready) {
                    if (ready && rewardLoaded)
                    {
                       DataCentre.AcheivmentRewardReady = true;
                    }
                });
            }
        }
   
    }

}
