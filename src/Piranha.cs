/*
 * Player-controlled ball driven by the shared events controller. Input events set left and right
 * flags, and FixedUpdate turns them into physics forces on the Rigidbody2D. OnEnable and OnDisable
 * subscribe and unsubscribe matching pairs of scene, input, player, level and enemy events, so any
 * handler added to one list must also be added to the other. Its special move gives a large upward
 * impulse and then waits out a 3.5 second cooldown. The cooldown flag lives in DataCentre and is
 * shared with other balls.
 */
using UnityEngine;
using EnumUtil;

public class Piranha : BTBallInterface
{
   void Start()
	{
        // OnEnable runs before Start, so rigidBody is only available to FixedUpdate and to the
        // special move after this point.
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
        // The enemy-hurt and boss-hurt events both go to the same handler.
        GameManager.Instance.EventsController.Subscribe(EventTye.Enemy, "BigBossHurt", OnEnemyHurt);
        GameManager.Instance.EventsController.Subscribe(EventTye.Enemy, "EnemyRangeCrossed", OnEnemyRangeCrossed);

        // Clears the shared cooldown flag, so the special move is available each time this ball is
        // enabled.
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

	/// <summary>
	/// Left takes priority when both directions are held. Force mode is applied every physics step,
	/// so movement accelerates continuously while a key is held.
	/// </summary>
	void FixedUpdate()
	{
        if (leftPressed)
        {
            // While lockJump is set, the push is halved; for example, a moveForce of 20 becomes
            // 10.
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

        // The jump flag is consumed here and cleared at the end, so each set produces exactly one
        // impulse.
        if (jump)
        {
            rigidBody.AddForce(Vector3.up * jumpForce, ForceMode2D.Impulse);
            if (rightPressed)
            {
                // The horizontal kick is a quarter of the current speed; at a speed of 8, that is
                // an impulse of 2 toward the held direction.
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
    /// The delegates bound in OnEnable point to these methods. Each one calls the base handler
    /// first and then sets the flag that FixedUpdate reads.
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
    /// Adds nothing beyond the base handler.
    /// </summary>
    void OnJump()
    {
        base.OnJump();
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Unity calls this by name; it forwards the contact to the base handling.
        base.OnCollisionEnter2D(col);
       
    }

    /*
     * Piranha ball specail move
     */ 
    public void PiranhaSpecialMove()
    {
        // The shared flag works as a cooldown: while it is true, further presses do nothing.
        if (!DataCentre.SpecailPowerPressed)
        {
            DataCentre.SpecailPowerPressed = true;
            GameManager.Instance.EventsController.Trigger(EventTye.Player, "SpecialPower");
            // Adds 35 to the normal jump force for a higher leap.
            rigidBody.AddForce(Vector3.up * (jumpForce + 35f), ForceMode2D.Impulse);
            if (rightPressed)
            {
                rigidBody.AddForce(Vector2.right * (rigidBody.velocity.magnitude * 0.25f), ForceMode2D.Impulse);
            }
            else if (leftPressed)
            {
                rigidBody.AddForce(Vector2.right * -(rigidBody.velocity.magnitude * 0.25f), ForceMode2D.Impulse);
            }
            // The string must match the method name exactly, or the flag is never cleared.
            Invoke("EnableSpecailPower", 3.5f);
        }
    }

    /// <summary>
    /// Only toggles JumpIncreased; the collider argument is not used.
    /// </summary>
    public override void IncreaseJump(Collider2D col)
    {
        JumpIncreased = true;
    }

    public override void DecreaseJump(Collider2D col)
    {
        JumpIncreased = false;
    }

    /*
     * Specail Power enabled after 3.5 timeout
     */
    void EnableSpecailPower()
    {
        DataCentre.SpecailPowerPressed = false;
    }

}
