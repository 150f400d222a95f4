/*
 * Marks ball UnlockBallID unlocked in DataCentre when a collider tagged with any DataCentre.Balls
 * name enters this trigger.
 */
using UnityEngine;

public class BTUnlockBall : MonoBehaviour
{
    public int UnlockBallID;

    private void OnTriggerEnter2D(Collider2D col)
    {
        foreach (string ball in DataCentre.Balls)
        {
            if (col.gameObject.CompareTag(ball))
            {
                DataCentre.unlockBall[UnlockBallID] = true;
            }
        }
    }
}
