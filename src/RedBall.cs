/*
 * Basic player ball with no special move. Input events from the shared events controller set left
 * and right flags. FixedUpdate turns those flags into forces on the Rigidbody2D and applies a
 * one-time jump impulse. OnEnable and OnDisable register and remove matching pairs of scene,
 * input, player, level and enemy handlers, so the two lists must be kept in step.
 */
using UnityEngine;
using EnumUtil;

public class RedBall : BTBallInterface
{
	void Start()
	{
		
        // Start runs after OnEnable, so rigidBody is only guaranteed from here on; FixedUpdate
        // depends on it.
        rigidBody = GetComponent<Rigidbody2D>();
        rigidBody.velocity = Vector2.zero;
	}

    protected override void OnEnable()
    {
        base.OnEnable();
        GameManager.Instance.EventsController.Subscribe(EventTye.Scene,"SceneLoading",OnSceneLoading);
        GameManager.Instance.EventsController.Subscribe(EventTye.Scene, "CameraCinematic", OnCameraCinematic);
        GameManager.Instance.EventsController.Subscribe(EventTye.UserInput,"RightPressed",OnRightPressed);
        GameManager.Instance.EventsController.Subscribe(EventTye.UserInput,"LeftPressed",OnLeftPressed);
        GameManager.Instance.EventsController.Subscribe(EventTye.UserInput,"RightReleased",OnRightReleased);
        GameManager.Instance.EventsController.Subscribe(EventTye.UserInput,"LeftReleased",OnLeftReleased);
        GameManager.Instance.EventsController.Subscribe(EventTye.UserInput, "Jump", OnJump);
        GameManager.Instance.EventsController.Subscribe(EventTye.Player, "CollectedStar", OnCollectedStar);
        GameManager.Instance.EventsController.Subscribe(EventTye.Level, "LevelComplete", OnLevelComplete);
        GameManager.Instance.EventsController.Subscribe(EventTye.Level, "LevelFailed", OnLevelFailed);
        GameManager.Instance.EventsController.Subscribe(EventTye.Level, "LevelCheckPointCrossed", OnCheckPointCrossed);

        GameManager.Instance.EventsController.Subscribe(EventTye.Level, "LevelPaused", OnLevelPaused);
        GameManager.Instance.EventsController.Subscribe(EventTye.Level, "LevelResume", OnLevelResume);

        GameManager.Instance.EventsController.Subscribe(EventTye.Enemy, "EnemyHurt", OnEnemyHurt);
        // Both enemy-hurt and boss-hurt events are handled by OnEnemyHurt.
        GameManager.Instance.EventsController.Subscribe(EventTye.Enemy, "BigBossHurt", OnEnemyHurt);
        GameManager.Instance.EventsController.Subscribe(EventTye.Enemy, "EnemyRangeCrossed", OnEnemyRangeCrossed);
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
        // When both directions are held, left wins.
        if (leftPressed)
        {
            // While lockJump is set, the horizontal force is half of moveForce.
            if (!lockJump)
                rigidBody.AddForce(Vector2.right * -moveForce, ForceMode2D.Force);
            else
                rigidBody.AddForce(Vector2.right * -(moveForce / 2), ForceMode2D.Force);
        }
        else if(rightPressed)
        {
            if (!lockJump)
                rigidBody.AddForce(Vector2.right * moveForce, ForceMode2D.Force);
            else
                rigidBody.AddForce(Vector2.right * (moveForce / 2), ForceMode2D.Force);
        }

        // One impulse per set of the jump flag; clearing the flag at the end stops it from
        // repeating on the next step.
        if (jump)
        {
            rigidBody.AddForce(Vector3.up * jumpForce, ForceMode2D.Impulse);
            if (rightPressed)
            {
                // Adds a quarter of the current speed as sideways impulse in the held direction;
                // for example, a speed of 4 gives 1.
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
    /// These are the delegates passed in OnEnable. Each calls the base handler, then updates the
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
    /// Only forwards to the base handler.
    /// </summary>
    void OnJump()
    {
        base.OnJump();
    }


    void OnCollisionEnter2D(Collision2D col)
    {
        // Unity invokes this by name; the base class does the collision handling.
        base.OnCollisionEnter2D(col);
       
    }

}
