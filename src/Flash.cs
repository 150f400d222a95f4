/*
 * Drives a player ball with a single movement model: events from the shared events controller set
 * flags or trigger reactions, and FixedUpdate turns the flags into forces every physics step.
 * OnEnable subscribes the handlers and OnDisable removes the same set; unlike Aqua, SceneLoading
 * is not subscribed. Jumping goes through the base OnJump, which needs contact with some layer and
 * an unlocked jump. Collisions go to the base handler, which unlocks jumping and applies enemy
 * knockback.
 */
using System;
using UnityEngine;

public class Flash : BTBallInterface
{
    void Start()
    {
        // Caches the body used by FixedUpdate and the inherited handlers; the ball starts at rest.
        rigidBody = GetComponent<Rigidbody2D>();
        rigidBody.velocity = Vector2.zero;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.Scene, "CameraCinematic", OnCameraCinematic);

        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.Input, "RightPressed", OnRightPressed);
        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.Input, "LeftPressed", OnLeftPressed);
        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.Input, "RightReleased", OnRightReleased);
        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.Input, "LeftReleased", OnLeftReleased);
        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.Input, "Jump", OnJump);

        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.Player, "CollectedStar", OnCollectedStar);

        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.Gameplay, "LevelComplete", OnLevelComplete);
        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.Gameplay, "LevelFailed", OnLevelFailed);
        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.Gameplay, "LevelCheckPointCrossed", OnCheckPointCrossed);
        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.Gameplay, "LevelPaused", OnLevelPaused);
        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.Gameplay, "LevelResume", OnLevelResume);

        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.Utility, "EnemyHurt", OnEnemyHurt);
        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.Utility, "BigBossHurt", OnEnemyHurt);
        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.Utility, "EnemyRangeCrossed", OnEnemyRangeCrossed);

        // Resets the static special-power flag, which other balls share, whenever this one is
        // enabled.
        DataCentre.SpecailPowerPressed = false;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // Removes exactly the handlers added in OnEnable, so a disabled ball stops reacting.
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Scene, "CameraCinematic", OnCameraCinematic);

        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Input, "RightPressed", OnRightPressed);
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Input, "LeftPressed", OnLeftPressed);
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Input, "RightReleased", OnRightReleased);
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Input, "LeftReleased", OnLeftReleased);
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Input, "Jump", OnJump);

        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Player, "CollectedStar", OnCollectedStar);

        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Gameplay, "LevelComplete", OnLevelComplete);
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Gameplay, "LevelFailed", OnLevelFailed);
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Gameplay, "LevelCheckPointCrossed", OnCheckPointCrossed);
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Gameplay, "LevelPaused", OnLevelPaused);
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Gameplay, "LevelResume", OnLevelResume);

        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Utility, "EnemyHurt", OnEnemyHurt);
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Utility, "BigBossHurt", OnEnemyHurt);
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Utility, "EnemyRangeCrossed", OnEnemyRangeCrossed);

    }

    void FixedUpdate()
    {
        // Left wins when both directions are held. Force is halved while lockJump is set:
        // moveForce 3 pushes with 3 after landing and 1.5 in the air.
        if (leftPressed)
        {
            if (!lockJump)
            {
                rigidBody.AddForce(Vector2.right * (-moveForce), ForceMode2D.Force);
            }
            else
            {
                rigidBody.AddForce(Vector2.right * (-moveForce / 2), ForceMode2D.Force);
            }
        }
        else if (rightPressed)
        {
            if (!lockJump)
            {
                rigidBody.AddForce(Vector2.right * moveForce, ForceMode2D.Force);
            }
            else
            {
                rigidBody.AddForce(Vector2.right * (moveForce / 2), ForceMode2D.Force);
            }
        }

        if (jump)
        {
            // jumpForce is the inspector value plus any JumpUp zone bonus; with the default 0.5
            // and no bonus the impulse is 0.5.
            rigidBody.AddForce(Vector3.up * jumpForce, ForceMode2D.Impulse);

            // Adds a horizontal impulse in the held direction of a quarter of the current speed;
            // at speed 8 that is 2.
            if (rightPressed)
            {
                rigidBody.AddForce(Vector2.right * (rigidBody.velocity.magnitude * 0.25f), ForceMode2D.Impulse);
            }
            else if (leftPressed)
            {
                rigidBody.AddForce(Vector2.right * (-rigidBody.velocity.magnitude * 0.25f), ForceMode2D.Impulse);
            }

            // Cleared so one accepted jump applies one impulse.
            jump = false;
        }
    }

    private void OnRightPressed()
    {
        base.OnRightPressed();
        rightPressed = true;
    }

    private void OnRightReleased()
    {
        base.OnRightReleased();
        rightPressed = false;
    }

    private void OnLeftPressed()
    {
        base.OnLeftPressed();
        leftPressed = true;
    }

    private void OnLeftReleased()
    {
        base.OnLeftReleased();
        leftPressed = false;
    }

    private void OnJump()
    {
        // Delegates to the base, which plays a jump sound and sets jump and lockJump when allowed.
        base.OnJump();
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // The base handler unlocks jumping after contact outside NonJumpable and applies enemy
        // knockback.
        base.OnCollisionEnter2D(col);
    }
}
