/*
 * Counts a label up from zero to DataCentre.LevelCompleteCoins each time it is enabled.
 */
using UnityEngine;

public class LevelCompleteCoinsMeta : MonoBehaviour
{
    UILabel label;
    float val = 0;

    void OnEnable()
    {
        val = 0;
        label = GetComponent<UILabel>();
        label.text = val.ToString();
    }


    void Update()
    {
        // The rate is 100 per second plus the gap divided by 1.35, so a gap of 270 starts at 100 +
        // 200 = 300 per second.
        val = Mathf.MoveTowards(val, DataCentre.LevelCompleteCoins, (100 + ((Mathf.Abs(DataCentre.LevelCompleteCoins - val) / 1.35f))) * Time.deltaTime);

        label.text = ((int)val).ToString();
    }
}
