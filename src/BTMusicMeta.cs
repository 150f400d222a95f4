/*
 * Each frame shows MusicOn or MusicOff to mirror DataCentre.MusicOn. Enabling hides both until the
 * next Update picks one.
 */
using UnityEngine;

public class BTMusicMeta : MonoBehaviour {

    public GameObject MusicOn;
    public GameObject MusicOff;

    void OnEnable()
    {
        MusicOn.SetActive(false);
        MusicOff.SetActive(false);
    }

    void Update()
    {
        if (DataCentre.MusicOn == true)
        {
            MusicOn.SetActive(true);
            MusicOff.SetActive(false);
        }
        else
        {
            MusicOn.SetActive(false);
            MusicOff.SetActive(true);
        }
    }
}
