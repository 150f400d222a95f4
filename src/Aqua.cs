/*
 * Drives a player ball that switches between two movement models depending on whether it overlaps
 * a trigger tagged Liquid. OnEnable subscribes handlers to scene, input, player, gameplay and
 * utility events on the shared events controller, and OnDisable removes the same set. The input
 * handlers only set the pressed and jump flags inherited from BTBallInterface. FixedUpdate reads
 * those flags every physics step and turns them into forces, so a jump queued by OnJump is applied
 * on the next step. The trigger callbacks toggle IsInLiquid, which also gates AquaSpecialMove; its
 * cooldown lives in the static DataCentre.SpecailPowerPressed flag and is cleared by a delayed
 * call.
 */
using System;
using UnityEngine;

public class Aqua : BTBallInterface
{
    /// <summary>
    /// True while the ball overlaps a Liquid-tagged trigger. It picks the movement model in
    /// FixedUpdate and OnJump, and AquaSpecialMove requires it.
    /// </summary>
    private bool IsInLiquid;

    void Start()
    {
        // Caches the Rigidbody2D that the force code here and in the base class works on; the ball
        // starts at rest.
        rigidBody = GetComponent<Rigidbody2D>();
        rigidBody.velocity = Vector2.zero;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        GameManager.Instance.EventsController.Subscribe(EnumUtil.EventTye.Scene, "SceneLoading", OnSceneLoading);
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

        // Resets the static special-power flag on every enable, so the special move starts out
        // available.
        DataCentre.SpecailPowerPressed = false;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // Mirrors the OnEnable subscriptions one for one, so a disabled ball stops receiving these
        // events.
        GameManager.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Scene, "SceneLoading", OnSceneLoading);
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
        // Out of liquid, a held direction pushes with moveForce, halved while lockJump is set
        // after a jump. Example: moveForce 3 pushes with 3 after landing and 1.5 in the air.
        if (!IsInLiquid)
        {
            // Left takes priority when both directions are held.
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
                // Upward impulse of jumpForce, plus a horizontal kick in the held direction equal
                // to a quarter of the current speed; at speed 8 the kick is 2.
                rigidBody.AddForce(Vector3.up * jumpForce, ForceMode2D.Impulse);

                if (rightPressed)
                {
                    rigidBody.AddForce(Vector2.right * (rigidBody.velocity.magnitude * 0.25f), ForceMode2D.Impulse);
                }
                else if (leftPressed)
                {
                    rigidBody.AddForce(Vector2.right * (-rigidBody.velocity.magnitude * 0.25f), ForceMode2D.Impulse);
                }

                // Clearing the request makes one accepted jump apply one impulse.
                jump = false;
            }
        }
        else
        {
            // In liquid the ball rolls with torque and is pushed with moveForce plus 10. Jumps
            // here use a fixed upward impulse of 5 that ignores jumpForce and lockJump.
            if (leftPressed)
            {
                rigidBody.AddTorque(moveForce);

                rigidBody.AddForce(Vector2.right * (-(moveForce + 10)), ForceMode2D.Force);
            }
            else if (rightPressed)
            {
                rigidBody.AddTorque(-moveForce);

                rigidBody.AddForce(Vector2.right * (moveForce + 10), ForceMode2D.Force);
            }

            if (jump)
            {
                rigidBody.AddForce(Vector3.up * 5f, ForceMode2D.Impulse);

                jump = false;
            }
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

    public override void OnJump()
    {
        // Out of liquid a jump needs lockJump clear and then sets it, so airborne presses are
        // ignored until a collision unlocks it. Unlike the base version there is no
        // touching-layers check. In liquid every press queues a jump.
        if (!IsInLiquid)
        {
            if (!lockJump)
            { 
                // Integer Random.Range excludes the upper bound, so rand is 1 or 2 and each sound
                // plays about half the time.
                int rand = UnityEngine.Random.Range(1, 3);

                if (rand == 1)
                {
                    SoundManager.Instance.PlaySound("BallJump1");
                }
                else
                {
                    SoundManager.Instance.PlaySound("BallJump2");
                }

                jump = true;
                lockJump = true;
            }
        }
        else
        {
            jump = true;
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        base.OnCollisionEnter2D(col);
    }

    //IF TOUCH LIQUID
    public override void OnTriggerEnter2D(Collider2D col)
    {
        // Base call first, so SpeedUp and JumpUp triggers are still handled.
        base.OnTriggerEnter2D(col);

        if (col.gameObject.CompareTag("Liquid"))
        {
            IsInLiquid = true;
        }
    }

    //WHEN EXIT LIQUID
    public override void OnTriggerExit2D(Collider2D col)
    {
        base.OnTriggerExit2D(col);

        if (col.gameObject.CompareTag("Liquid"))
        {
            IsInLiquid = false;
        }
    }
    //SPEICAL POWER
    public void AquaSpecialMove()
    {
        // Requires liquid and no active cooldown. It sets the static flag, announces SpecialPower
        // and applies an impulse 60 above jumpForce (0.5 gives 60.5). After 3.5 seconds
        // EnableSpecailPower clears the flag.
        if (!DataCentre.SpecailPowerPressed && IsInLiquid)
        {
            DataCentre.SpecailPowerPressed = true;

            GameManager.Instance.EventsController.Trigger(EnumUtil.EventTye.Player, "SpecialPower");

            rigidBody.AddForce(Vector3.up * (jumpForce + 60), ForceMode2D.Impulse);

            Invoke("EnableSpecailPower", 3.5f);
        }
    }

    public override void IncreaseJump(Collider2D col)
    {
        // Only sets the flag; unlike the base version, jumpForce is left unchanged.
        JumpIncreased = true;
    }

    public override void DecreaseJump(Collider2D col)
    {
        // Only clears the flag; jumpForce is not reduced.
        JumpIncreased = false;
    }

    private void EnableSpecailPower()
    {
        // Reached by name through Invoke from AquaSpecialMove.
        DataCentre.SpecailPowerPressed = false;
    }

}
