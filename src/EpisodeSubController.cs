/*
 * Animates an episode panel. FixedUpdate eases its scale toward one when activated or zero when
 * deactivated, and eases its position toward the last target. Activating schedules the Effects
 * object to appear 1.5 seconds later. Deactivating cancels that and hides the effects at once.
 */
using UnityEngine;

public class EpisodeSubController : MonoBehaviour {

    bool Activate = false;
    Vector3 target;

    public GameObject Effects;

    void FixedUpdate()
    {
        // Lerp with a factor of 0.036 covers 3.6% of the remaining gap per fixed step, so the
        // scale approaches its target without landing exactly on it. At 50 steps per second, about
        // 84% of the gap closes in one second.
        if (Activate == true)
            gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, Vector3.one, 0.036f);
        else
            gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, Vector3.zero, 0.036f);

        // The position closes 16.25% of the gap each step. target is zero until one of the
        // activate calls sets it, so the panel first drifts toward its local origin.
        gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, target, 0.1625f);
    }

    public void ActivateAtPostion(Vector3 t)
    {
        Activate = true;
        target = t;

        Invoke("EnableEffect", 1.5f);
    }

    public void DeactivateAtPosition(Vector3 t)
    {
        // Cancelling first stops a pending EnableEffect from showing the effects again after
        // deactivation.
        CancelInvoke("EnableEffect");
        DisableEffect();
        Activate = false;
        target = t;
    }

    public void EnableEffect()
    {
        if (Effects != null)
        {
            Effects.SetActive(true);
        }
    }

    public void DisableEffect()
    {
        if (Effects != null)
        {
            Effects.SetActive(false);
        }
    }
}
