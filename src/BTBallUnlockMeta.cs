/*
 * Each frame shows exactly one of UnlockPanel or LockPanel, chosen by DataCentre.unlockBall at
 * ballID.
 */
using UnityEngine;

public class BTBallUnlockMeta : MonoBehaviour {

    public int ballID;


    //Unlock Display
    public GameObject UnlockPanel;
    public GameObject LockPanel;

    void Update()
    {
        //Unlock or Lock
        UnlockPanel.SetActive(DataCentre.unlockBall[ballID]);
        LockPanel.SetActive(!DataCentre.unlockBall[ballID]);
    }

}
