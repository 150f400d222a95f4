/*
 * Patrols a donut back and forth between two points each physics step, moving its transform
 * directly and spinning a child object. Reaching within 0.3 units of a point reverses direction
 * and restores the starting speeds. The first range crossing per leg raises EnemyRangeCrossed.
 * With more than one life, heading toward the side the player entered from, it also multiplies
 * speed and spin by speedOffset. A hit costs a life; the last one raises EnemyKilled and destroys
 * it, earlier ones swap to the plain donut sprite.
 */
using System;
using UnityEngine;

public class BT_DonutHalmet : BTEnemy {
  public bool Petrol = true;
  public Transform Point_left;
  public Transform Point_right;
  [Range(1, 500)]
  public float speed = 10;
  [Range(0, 1000)]
  public float Rotationspeed = 10f;
  bool toward_firstPoint = true;
  public Rigidbody2D mainRigidBody;
  public BTObjectRotate rotateObject;

  public GameObject endingEffect;
  public int Lives = 1;

  public Sprite SimpleDonutSprite;
  /// <summary>
  /// Captured in OnEnable so ResetSpeed can undo a charge boost.
  /// </summary>
  float startingSpeed;
  float startingRotationSpeed;
  /// <summary>
  /// Allows one charge per leg; ResetSpeed clears it at each end point.
  /// </summary>
  bool isCharging;
  [Range(1, 5)]
  public float speedOffset = 2;
  bool levelPaused;
  void OnEnable() {
    startingSpeed = speed;
    startingRotationSpeed = Rotationspeed;
    Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Level, "LevelPaused", OnLevelPaused);
    Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Level, "LevelResume", OnLevelResume);
  }
  void OnDisable() {
    Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Level, "LevelPaused", OnLevelPaused);
    Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Level, "LevelResume", OnLevelResume);
  }
  private void FixedUpdate() {
    if(levelPaused == false) {
      Movement();
    } else {
      // While paused, movement is skipped and the spin is held at zero.
      rotateObject.Rotation = Vector3.zero;
    }
    
  }
  void Movement() {
    if (Petrol == true) {
      if (toward_firstPoint) {
        // Speed is divided by 1000 per fixed step: speed 10 moves 0.01 units a step, 0.5 units/s
        // at the default 50 Hz.
        mainRigidBody.transform.position = Vector3.MoveTowards(mainRigidBody.transform.position, Point_left.position, speed / 1000);
        rotateObject.Rotation = Vector3.forward * (Rotationspeed / 100);
      } else {
        mainRigidBody.transform.position = Vector3.MoveTowards(mainRigidBody.transform.position, Point_right.position, speed / 1000);
        rotateObject.Rotation = Vector3.forward * -(Rotationspeed / 100);
      }
      if (toward_firstPoint) {
        // Reversal happens within 0.3 units, so the donut never needs to land exactly on the
        // point.
        if (Vector3.Distance(mainRigidBody.transform.position, Point_left.position) <= 0.3f) {
          toward_firstPoint = !toward_firstPoint;
          ResetSpeed();
        }
      } else {
        if (Vector3.Distance(mainRigidBody.transform.position, Point_right.position) <= 0.3f) {
          toward_firstPoint = !toward_firstPoint;
          ResetSpeed();
        }
      }
    }
   
  }
  
  public override void EnemyHurt() {
    base.EnemyHurt();
    Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Enemy, "EnemyHurt");
    Lives--;
    Instantiate(endingEffect, rotateObject.transform.position, Quaternion.identity);
    if (Lives == 0) { // destroy. 
      Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Enemy, "EnemyKilled");
      Instantiate(endingEffect, rotateObject.transform.position, Quaternion.identity);
      Destroy(this.gameObject);
    } else {
      rotateObject.GetComponent<SpriteRenderer>().sprite = SimpleDonutSprite;
    }
  }
  public override void EnemyRangeCrossed(bool enterFromLeft) {
    if(isCharging == false) {
      isCharging = true;
      base.EnemyRangeCrossed(enterFromLeft);
      Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Enemy, "EnemyRangeCrossed");
      // toward_firstPoint true means heading left, so a match with enterFromLeft means moving
      // toward the side the player came from. Example: speed 10, offset 2 gives 20 until the leg
      // ends.
      if (Lives > 1 && toward_firstPoint == enterFromLeft) {
        IncreaseSpeed();
      }
    }
  }

  void IncreaseSpeed() {
    speed *= speedOffset;
    Rotationspeed *= speedOffset;
    Singleton<SoundManager>.Instance.PlaySound("EnemyRangeCrossed", 0, transform.position);
  }

  void ResetSpeed() {
    speed = startingSpeed;
    Rotationspeed = startingRotationSpeed;
    isCharging = false;
  }

  void OnLevelPaused() {
    levelPaused = true;
  }
  void OnLevelResume() {
    levelPaused = false;
  }
}
