/*
 * Each frame fills the label with the SessionManager ticker time, or blanks it while lives are
 * unlimited.
 */
using UnityEngine;

public class BTLifeReviveMeta : MonoBehaviour {

    UILabel label;

    void OnEnable()
    {
        label = GetComponent<UILabel>();
    }

    void Update()
    {
        if (label != null)
        {
            if (DataCentre.LiveForever == true)
            {
                    label.text = "";
            }
            else
            {
                label.text = SessionManager.Instance.GetTickerTime();
            }
        }
        else
        {
            // If no label was found on enable, the lookup is retried each frame, and nothing is
            // written during that frame.
            label = GetComponent<UILabel>();
        }
    }
}
