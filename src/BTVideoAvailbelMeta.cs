/*
 * Polls AdsManager each frame and shows Available or NotAvailable, depending on whether a rewarded
 * video ad can currently be shown.
 */
using UnityEngine;

public class BTVideoAvailbelMeta : MonoBehaviour {

    public GameObject Available;
    public GameObject NotAvailable;

	void Update ()
    {
        if (AdsManager.Instance.IsAdAvailable(AdsManager.AdType.REWARDED_VIDEO))
        {
            Available.SetActive(true);
            NotAvailable.SetActive(false);
        }
        else
        {
            Available.SetActive(false);
            NotAvailable.SetActive(true);
        }
	}
}
