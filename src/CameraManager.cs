/*
 * Points the ProCamera2D camera at the ball using level events. Level start and revive follow the
 * first object found with a tag in DataCentre.Balls order, offset 5 units on x. Complete and
 * failed drop all targets. A ball switch in Normal levels drops targets and searches again after
 * 0.3 s. The public overload follows a given object with no offset, and ShakeCamera triggers the
 * attached shake.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
public class CameraManager : MonoBehaviour {
  ProCamera2D ProCamera;
  ProCamera2DShake shake;
  void OnEnable() {
    Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Level, "LevelStart", OnLevelStart);
    Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Level, "LevelRevive", OnLevelRevive);
    Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Level, "LevelComplete", OnLevelCompleted);
    Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Level, "LevelFailed", OnLevelFailed);
    Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Player, "SwitchBall", OnSwitchBall);
    ProCamera = GetComponent<ProCamera2D>();
    shake = GetComponent<ProCamera2DShake>();
  }
  void OnDisable() {
    Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Level, "LevelStart", OnLevelStart);
    Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Level, "LevelRevive", OnLevelRevive);
    Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Level, "LevelComplete", OnLevelCompleted);
    Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Level, "LevelFailed", OnLevelFailed);
    Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Player, "SwitchBall", OnSwitchBall);
  }
  void OnLevelStart() {
    SetTarget();
  }
  void OnLevelCompleted() {
    ProCamera.RemoveAllCameraTargets(0);
  }
  void OnLevelFailed() {
    ProCamera.RemoveAllCameraTargets(0);
  }
  void OnLevelRevive() {
    // The lookup runs 0.5 s after the revive event, so it sees the scene as it stands then.
    Invoke("SetTarget", 0.5f);
  }
  void SetTarget() {
    GameObject target = null;
    // Tags are tried in list order, and the first object found wins; if none match, no target is
    // added.
    foreach (string ballString in DataCentre.Balls) {
      target = GameObject.FindGameObjectWithTag(ballString);
      if (target != null) {
        // Arguments are full horizontal and vertical influence, no transition time and a 5-unit x
        // offset.
        ProCamera.AddCameraTarget(target.transform, 1, 1, 0, new Vector2(5, 0));  
        break;
      }
    }
  }
  void OnSwitchBall() {
    if(DataCentre.LevelType == EnumUtil.LevelType.Normal) {
      ProCamera.RemoveAllCameraTargets(0);
      // Targets are cleared now and reacquired 0.3 s later, when the switched ball can be found by
      // tag.
      Invoke("SetTarget", 0.3f);
    }
  }
  public void SetTarget(GameObject target) {
    // Replaces all targets with the given object, centred with no offset.
    ProCamera.RemoveAllCameraTargets(0);
    ProCamera.AddCameraTarget(target.transform, 1, 1, 0, new Vector2(0, 0));
  }
  public void ShakeCamera() {
    shake.Shake();
  }
}
