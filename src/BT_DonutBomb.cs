/*
 * An enemy that jumps once when its range is first crossed. That first crossing raises
 * EnemyRangeCrossed, picks a spin direction and fires one upward impulse. It also disables the
 * range trigger. Attacked turns true 0.2 s later. Pause and resume do nothing until the jump.
 * After it, pause saves the spin and velocity and makes the body kinematic, and resume restores
 * them.
 */
using System;
using UnityEngine;
public class BT_DonutBomb : BTEnemy {
  /// <summary>
  /// Guards the one-time jump; also gates pause handling, since there is nothing moving to freeze
  /// before it.
  /// </summary>
  bool JumpAttack = false;
  [Range(0, 1000)]
  public float JumpForce = 175f;
  public Rigidbody2D mainBody;
  [Range(0, 1)]
  public float bounceAngle;


  public BTObjectRotate rotateAbleObject;

  Vector3 DonutRotation = Vector3.zero;
  Vector3 LastVelocity = Vector3.zero;

  public GameObject RangeCollider;
  bool Attacked = false;
  void OnEnable() {
    Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Level, "LevelPaused", OnLevelPaused);
    Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Level, "LevelResume", OnLevelResume);
  }
  void OnDisable() {
    Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Level, "LevelPaused", OnLevelPaused);
    Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Level, "LevelResume", OnLevelResume);
  }


  public override void EnemyRangeCrossed(bool enterFromLeft) {
    if(JumpAttack == false) {
      Debug.Log("Jump Attack");
      base.EnemyRangeCrossed(enterFromLeft);
      JumpAttack = true;
      Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Enemy, "EnemyRangeCrossed");
      if (enterFromLeft == true) {
        // Negates the field itself, which is safe only because the JumpAttack guard allows this
        // once.
        bounceAngle *= -1;
        rotateAbleObject.Rotation = new Vector3(0f, 0f, 3f);
      } else {
        rotateAbleObject.Rotation = new Vector3(0f, 0f, -3f);
      }
      // Example: bounceAngle 0.5 and JumpForce 175 give impulse (87.5, 175) from the right and
      // (-87.5, 175) from the left.
      mainBody.AddForce((Vector2.up + new Vector2(bounceAngle, 0)) * JumpForce, ForceMode2D.Impulse);
      RangeCollider.SetActive(false);
      Invoke("SetAttack", 0.2f);
    }
  }
  void SetAttack() {
    Attacked = true;
  }
  public bool getAttacked() {
    return Attacked;
  }
  public override void EnemyAttack() { 
    base.EnemyAttack();
  }
  
  void OnLevelPaused() {
    if(JumpAttack == true) {
      DonutRotation = rotateAbleObject.Rotation;
      rotateAbleObject.Rotation = Vector3.zero;
      // Velocity is saved so resume can put it back after the body stops being kinematic.
      LastVelocity = mainBody.velocity;
      mainBody.isKinematic = true;
    }
    
  }
  void OnLevelResume() {
    if(JumpAttack == true) {
      rotateAbleObject.Rotation = DonutRotation;
      mainBody.isKinematic = false;
      mainBody.velocity = LastVelocity;
    }
  }
}
