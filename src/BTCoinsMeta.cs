/*
 * Animates a label that counts from zero toward DataCentre.Coins.
 */
using UnityEngine;

public class BTCoinsMeta : MonoBehaviour
{
    UILabel label;
    float val = 0;

    void Start()
    {
        label = GetComponent<UILabel>();
        label.text = val.ToString();
    }


    void Update()
    {
        // The speed is 200 per second plus the remaining gap divided by 1.25. A gap of 1000 starts
        // at 1000 per second and slows as it closes, and MoveTowards never overshoots.
        val = Mathf.MoveTowards(val, DataCentre.Coins, (200 + ((Mathf.Abs(DataCentre.Coins - val) / 1.25f))) * Time.deltaTime);

        label.text = ((int)val).ToString();
    }
}
