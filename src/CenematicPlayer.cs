/*
 * When a collider with a ball tag enters, activates the cinematics object, hooks the start and end
 * handlers, and plays the cinematic. On start it removes its own box collider so the trigger
 * cannot fire again, and it announces CameraCinematic. On end it raises LevelResume, unhooks both
 * handlers and hides the cinematics object.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class CenematicPlayer : MonoBehaviour
{


    public ProCamera2DCinematics cenmatics;


    void OnTriggerEnter2D(Collider2D col)
    {
        foreach (string ballName in DataCentre.Balls)
        {
            if (col.gameObject.CompareTag(ballName))
                Play();
        }
    }

    void Play()
    {
        cenmatics.gameObject.SetActive(true);
        cenmatics.CinematicEnded += OnEnded;
        cenmatics.CinematicStarted += OnStarted;
        cenmatics.Play();
    }


    void OnEnded()
    {
        Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Game, "LevelResume");
        cenmatics.CinematicEnded -= OnEnded;
        cenmatics.CinematicStarted -= OnStarted;
        cenmatics.gameObject.SetActive(false);
    }

    void OnStarted()
    {
        Destroy(GetComponent<BoxCollider2D>());
        Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.System, "CameraCinematic");
    }
}
