/*
 * When any collision happens after the linked donut reports it was attacked, spawns the blast
 * effect, shakes the camera, fails the level if a ball-tagged object was hit, and removes the
 * parent object.
 */
using UnityEngine;

public class BTBombMainBody : MonoBehaviour
{

    public GameObject BlastEffect;
    public BT_DonutBomb donut;

    private CameraManager cam;

    void OnEnable()
    {
        cam = FindObjectOfType<CameraManager>();
    }


    void OnCollisionEnter2D(Collision2D col)
    {
        if (donut.getAttacked())
        {
            Instantiate(BlastEffect, transform.position, Quaternion.identity);
            cam.ShakeCamera();
            foreach (string ballName in DataCentre.Balls)
            {
                if (col.gameObject.CompareTag(ballName))
                {
                    Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Game, "LevelFailed");
                }
            }
            // Destroying the parent also takes this body with it.
            Destroy(transform.parent.gameObject, 0.05f);
        }
    }
}
