/*
 * Runs the same counting animation as the coin label, driven by DataCentre.Gems.
 */
using UnityEngine;

public class BTGemsMeta : MonoBehaviour {
    UILabel label;
    float val = 0;

    void Start()
    {
        label = GetComponent<UILabel>();
        label.text = val.ToString();
    }


    void Update()
    {
        // The rate is 200 per second plus the gap divided by 1.25, so a gap of 50 starts at 200 +
        // 40 = 240 per second.
        val = Mathf.MoveTowards(val, DataCentre.Gems, (200 + ((Mathf.Abs(DataCentre.Gems - val) / 1.25f))) * Time.deltaTime);

        label.text =((int)val).ToString();
    }
}
