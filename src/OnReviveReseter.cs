/*
 * Records this object's local position and rotation in Start. Each LevelRevive schedules a reset
 * AfterTime seconds later, which zeroes any Rigidbody2D velocity and snaps the object back to the
 * recorded pose.
 */
using UnityEngine;




public class OnReviveReseter : MonoBehaviour
{

    private Vector3 StartingPosition;
    private Quaternion StartingRotation;

    public float AfterTime;

    void Start()
    {
        // The pose is captured in Start rather than OnEnable, so disabling and enabling the object
        // does not change the saved pose.
        StartingPosition = transform.localPosition;
        StartingRotation = transform.localRotation;

    }

    void OnEnable()
    {
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Game, "LevelRevive", OnLevelRevive);
    }
    void OnDisable()
    {
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Game, "LevelRevive", OnLevelRevive);
    }


    void OnLevelRevive()
    {
        // Called by method name, so renaming OnReset would stop the reset.
        Invoke("OnReset", AfterTime);

    }

    void OnReset()
    {
        Rigidbody2D rb2d = transform.GetComponent<Rigidbody2D>();
        if (rb2d != null)
        {
            rb2d.velocity = Vector2.zero;
        }
        transform.localPosition = StartingPosition;
        transform.localRotation = StartingRotation;

    }

}
