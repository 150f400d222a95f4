/*
 * Patrols a donut between two points each physics step, turning within 0.3 units of each. It dies
 * when its lives reach zero, raising EnemyKilled and leaving an effect. Pause zeroes the spin and
 * switches the patrol off by clearing Petrol. Petrol's earlier value is kept and restored on
 * resume. FixedUpdate still runs, but Movement does nothing while Petrol is false.
 */
using System;
using UnityEngine;
public class BT_DonutSimple : BTEnemy {
  public bool Petrol = true;
  public Transform Point_left;
  public Transform Point_right;
  [Range(1,500)]
  public float speed = 10;
  [Range(0,1000)]
  public float Rotationspeed = 10f;
  /// <summary>
  /// True while heading to Point_left, which also picks the positive spin direction.
  /// </summary>
  bool toward_firstPoint = true;
  public Rigidbody2D mainRigidBody;
  public BTObjectRotate rotateObject;

  public GameObject endingEffect;
  public int Lives=1;
  bool levelPaused;
  bool petrolBeforePause;
  void OnEnable() {
    Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Level, "LevelPaused", OnGamePaused);
    Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Level, "LevelResume", OnGameResume);
  }
  void OnDisable() {
    Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Level, "LevelPaused", OnGamePaused);
    Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Level, "LevelResume", OnGameResume);
  }
  private void FixedUpdate() {
    Movement();
  }
  void Movement() {
    if (Petrol == true) {
      if (toward_firstPoint) {
        // speed/1000 units per fixed step: speed 10 moves 0.01 each step.
        mainRigidBody.transform.position = Vector3.MoveTowards(mainRigidBody.transform.position, Point_left.position, speed / 1000);
        rotateObject.Rotation = Vector3.forward * (Rotationspeed / 100);
      } else {
        mainRigidBody.transform.position = Vector3.MoveTowards(mainRigidBody.transform.position, Point_right.position, speed / 1000);
        rotateObject.Rotation = Vector3.forward * -(Rotationspeed / 100);
      }
      if (toward_firstPoint) {
        if (Vector3.Distance(mainRigidBody.transform.position, Point_left.position) <= 0.3f) {
          toward_firstPoint = !toward_firstPoint;
        }
      } else {
        if (Vector3.Distance(mainRigidBody.transform.position, Point_right.position) <= 0.3f) {
          toward_firstPoint = !toward_firstPoint;
        }
      }
    }
   
  }
 
  public override void EnemyHurt() {
    base.EnemyHurt();
    Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Enemy, "EnemyHurt");
    Lives--;
    // Removal happens only on the hit that brings Lives exactly to zero.
    if (Lives == 0) { // destroy. 
      Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Enemy, "EnemyKilled");
      Instantiate(endingEffect, rotateObject.transform.position, Quaternion.identity);
      Destroy(this.gameObject);
    }
    
  }
  public override void EnemyRangeCrossed() {
    base.EnemyRangeCrossed();
    Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Enemy, "EnemyRangeCrossed");
  }

  void OnGamePaused() {
    // With Petrol false, Movement stops rewriting the spin, so it stays zero until resume.
    rotateObject.Rotation = Vector3.zero;
    // Resume gives back the Petrol that the first pause found.
    if (!levelPaused) {
      petrolBeforePause = Petrol;
    }
    levelPaused = true;
    Petrol = false;
  }
  void OnGameResume() {
    // A resume with no pause before it leaves Petrol as it is; two pauses then one resume still
    // restore the first saved value.
    if (levelPaused) {
      Petrol = petrolBeforePause;
    }
    levelPaused = false;
  }
}
