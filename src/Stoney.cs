/*
 * Heavy player ball with the same movement scheme as the other balls. Input events from the shared
 * events controller set direction flags, and FixedUpdate applies continuous force and one-time
 * jump impulses to the Rigidbody2D. OnEnable and OnDisable keep mirrored subscription lists. Its
 * special move spins the ball and shoves it right, then uses the DataCentre cooldown flag for 1.5
 * seconds. That flag is shared with other balls.
 */
using UnityEngine;
using EnumUtil;

public class Stoney : BTBallInterface
{
    void Start()
    {
        // Runs after OnEnable, so rigidBody is only set from here; FixedUpdate and the special
        // move need it.
        rigidBody = GetComponent<Rigidbody2D>();
        rigidBody.velocity = Vector2.zero;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        GameManager.Instance.EventsController.Subscribe(EventTye.Scene, "SceneLoading", OnSceneLoading);
        GameManager.Instance.EventsController.Subscribe(EventTye.Scene, "CameraCinematic", OnCameraCinematic);
        GameManager.Instance.EventsController.Subscribe(EventTye.UserInput, "RightPressed", OnRightPressed);
        GameManager.Instance.EventsController.Subscribe(EventTye.UserInput, "LeftPressed", OnLeftPressed);
        GameManager.Instance.EventsController.Subscribe(EventTye.UserInput, "RightReleased", OnRightReleased);
        GameManager.Instance.EventsController.Subscribe(EventTye.UserInput, "LeftReleased", OnLeftReleased);
        GameManager.Instance.EventsController.Subscribe(EventTye.UserInput, "Jump", OnJump);
        GameManager.Instance.EventsController.Subscribe(EventTye.Player, "CollectedStar", OnCollectedStar);
        GameManager.Instance.EventsController.Subscribe(EventTye.Level, "LevelComplete", OnLevelComplete);
        GameManager.Instance.EventsController.Subscribe(EventTye.Level, "LevelFailed", OnLevelFailed);
        GameManager.Instance.EventsController.Subscribe(EventTye.Level, "LevelCheckPointCrossed", OnCheckPointCrossed);

        GameManager.Instance.EventsController.Subscribe(EventTye.Level, "LevelPaused", OnLevelPaused);
        GameManager.Instance.EventsController.Subscribe(EventTye.Level, "LevelResume", OnLevelResume);
        GameManager.Instance.EventsController.Subscribe(EventTye.Enemy, "EnemyHurt", OnEnemyHurt);
        // The boss-hurt event reuses the enemy-hurt handler.
        GameManager.Instance.EventsController.Subscribe(EventTye.Enemy, "BigBossHurt", OnEnemyHurt);
        GameManager.Instance.EventsController.Subscribe(EventTye.Enemy, "EnemyRangeCrossed", OnEnemyRangeCrossed);

        // Resets the shared cooldown, so the special move is ready whenever this ball is enabled.
        DataCentre.SpecailPowerPressed = false;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        GameManager.Instance.EventsController.UnSubscribe(EventTye.Scene, "SceneLoading", OnSceneLoading);
        GameManager.Instance.EventsController.UnSubscribe(EventTye.Scene, "CameraCinematic", OnCameraCinematic);
        GameManager.Instance.EventsController.UnSubscribe(EventTye.UserInput, "RightPressed", OnRightPressed);
        GameManager.Instance.EventsController.UnSubscribe(EventTye.UserInput, "LeftPressed", OnLeftPressed);
        GameManager.Instance.EventsController.UnSubscribe(EventTye.UserInput, "RightReleased", OnRightReleased);
        GameManager.Instance.EventsController.UnSubscribe(EventTye.UserInput, "LeftReleased", OnLeftReleased);
        GameManager.Instance.EventsController.UnSubscribe(EventTye.UserInput, "Jump", OnJump);
        GameManager.Instance.EventsController.UnSubscribe(EventTye.Player, "CollectedStar", OnCollectedStar);

        GameManager.Instance.EventsController.UnSubscribe(EventTye.Level, "LevelComplete", OnLevelComplete);
        GameManager.Instance.EventsController.UnSubscribe(EventTye.Level, "LevelFailed", OnLevelFailed);
        GameManager.Instance.EventsController.UnSubscribe(EventTye.Level, "LevelCheckPointCrossed", OnCheckPointCrossed);

        GameManager.Instance.EventsController.UnSubscribe(EventTye.Level, "LevelPaused", OnLevelPaused);
        GameManager.Instance.EventsController.UnSubscribe(EventTye.Level, "LevelResume", OnLevelResume);
        GameManager.Instance.EventsController.UnSubscribe(EventTye.Enemy, "EnemyHurt", OnEnemyHurt);
        GameManager.Instance.EventsController.UnSubscribe(EventTye.Enemy, "BigBossHurt", OnEnemyHurt);
        GameManager.Instance.EventsController.UnSubscribe(EventTye.Enemy, "EnemyRangeCrossed", OnEnemyRangeCrossed);

    }

    void FixedUpdate()
    {
        // Left has priority over right. Force mode is applied each physics step while a key is
        // held.
        if (leftPressed)
        {
            // While lockJump is set, the push is half of moveForce; 30 becomes 15.
            if (!lockJump)
                rigidBody.AddForce(Vector2.right * -moveForce, ForceMode2D.Force);
            else
                rigidBody.AddForce(Vector2.right * -(moveForce / 2), ForceMode2D.Force);
        }
        else if (rightPressed)
        {
            if (!lockJump)
                rigidBody.AddForce(Vector2.right * moveForce, ForceMode2D.Force);
            else
                rigidBody.AddForce(Vector2.right * (moveForce / 2), ForceMode2D.Force);
        }

        // The jump flag is consumed once here and cleared at the end, so one set means one
        // impulse.
        if (jump)
        {
            rigidBody.AddForce(Vector3.up * jumpForce, ForceMode2D.Impulse);

            if (rightPressed)
            {
                // The sideways boost is a quarter of the current speed magnitude; a speed of 12
                // gives an impulse of 3.
                rigidBody.AddForce(Vector2.right * (rigidBody.velocity.magnitude * 0.25f), ForceMode2D.Impulse);
            }
            else if (leftPressed)
            {
                rigidBody.AddForce(Vector2.right * -(rigidBody.velocity.magnitude * 0.25f), ForceMode2D.Impulse);
            }
            jump = false;
        }
    }

    /// <summary>
    /// These are the delegates bound in OnEnable. Each calls the base handler before setting the
    /// flag that FixedUpdate reads.
    /// </summary>
    void OnRightPressed()
    {
        base.OnRightPressed();
        rightPressed = true;
    }

    void OnRightReleased()
    {
        base.OnRightReleased();
        rightPressed = false;
    }

    void OnLeftPressed()
    {
        base.OnLeftPressed();
        leftPressed = true;

    }

    void OnLeftReleased()
    {
        base.OnLeftReleased();
        leftPressed = false;
    }

    /// <summary>
    /// Does nothing beyond the base handler.
    /// </summary>
    void OnJump()
    {
        base.OnJump();

    }

    /*
     * Specail Power for Stoney
     */
    public void StonySpecialMove()
    {
        // While the shared flag is true, presses are ignored, so the move cannot repeat within its
        // cooldown.
        if (!DataCentre.SpecailPowerPressed)
        {
            DataCentre.SpecailPowerPressed = true;
            GameManager.Instance.EventsController.Trigger(EventTye.Player, "SpecialPower");
            // A negative torque spins the body clockwise in Unity 2D. The rightward push is always
            // 300, whichever direction key is held.
            rigidBody.AddTorque(-100, ForceMode2D.Impulse);
            rigidBody.AddForce(Vector2.right * 300, ForceMode2D.Impulse);
            // The name must match EnableSpecailPower exactly, or the cooldown never ends.
            Invoke("EnableSpecailPower", 1.5f);
        }


    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Unity calls this by name; it forwards the contact to the base class.
        base.OnCollisionEnter2D(col);
    }

    void EnableSpecailPower()
    {
        DataCentre.SpecailPowerPressed = false;
    }
}
