/*
 * Each frame shows SoundOn or SoundOff to mirror DataCentre.SoundOn. Enabling hides both until the
 * next Update picks one.
 */
using UnityEngine;

public class BTSoundMeta : MonoBehaviour {

    public GameObject SoundOn;
    public GameObject SoundOff;

    void OnEnable()
    {
        SoundOn.SetActive(false);
        SoundOff.SetActive(false);
    }

    void Update()
    {
        if (DataCentre.SoundOn == true)
        {
            SoundOn.SetActive(true);
            SoundOff.SetActive(false);
        }
        else
        {
            SoundOn.SetActive(false);
            SoundOff.SetActive(true);
        }
    }
}
