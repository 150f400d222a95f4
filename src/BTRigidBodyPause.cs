/*
 * Freezes and unfreezes this object's 2D physics body on the game's level pause and resume events,
 * listening only while the component is enabled.
 */
using UnityEngine;

public class BTRigidBodyPause : MonoBehaviour {
    private Rigidbody2D rigid;

    private void Start() {
        rigid = GetComponent<Rigidbody2D>();
    }
    private void OnEnable() {
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.UnityEvents, "LevelPaused", OnLevelPaused);
        Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.UnityEvents, "LevelResume", OnLevelResume);
    }
    private void OnDisable() {
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.UnityEvents, "LevelPaused", OnLevelPaused);
        Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.UnityEvents, "LevelResume", OnLevelResume);
    }
    private void OnLevelPaused() {
        // Unity runs OnEnable before Start, so an event arriving before Start finds rigid
        // unassigned and is skipped.
        if (rigid != null)
        {
            // Kinematic bodies ignore forces and gravity, which holds the body in place until
            // resume.
            rigid.isKinematic = true;
        }
    }
    private void OnLevelResume() {
        if (rigid != null)
        {
            rigid.isKinematic = false;
        }
    }
}
