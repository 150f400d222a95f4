/*
 * Each frame shows On or Off to match DataCentre.Login_GameCentre_GooglePlay. Enabling hides both
 * until the first Update picks one.
 */
using UnityEngine;

public class BTGP_GC_Meta : MonoBehaviour {

    public GameObject On;
    public GameObject Off;

    void OnEnable()
    {
        On.SetActive(false);
        Off.SetActive(false);
    }

    void Update()
    {
        if (DataCentre.Login_GameCentre_GooglePlay == true)
        {
            On.SetActive(true);
            Off.SetActive(false);
        }
        else
        {
            On.SetActive(false);
            Off.SetActive(true);
        }
    }
}
