/*
 * Holds state and behaviour shared by the player balls: input flags that subclasses set and read
 * in FixedUpdate, tunable forces, face expressions, pause handling and collision reactions.
 * OnCollisionEnter2D clears lockJump on contact outside the NonJumpable layer, and it handles
 * enemy hits behind a short cooldown. The trigger callbacks adjust moveForce or jumpForce from a
 * BTBallSpeedIncreaser on the zone. The expression methods hide all four faces before showing one,
 * and some schedule Smile by name one second later.
 */
using UnityEngine;

public class BTBallInterface : MonoBehaviour
{
    /// <summary>
    /// Assigned by the subclasses in Start; the pause, hurt and knockback code here uses it.
    /// </summary>
    protected Rigidbody2D rigidBody;

    protected bool rightPressed;
    protected bool leftPressed;
    /// <summary>
    /// Set when a jump is accepted and cleared by a collision outside NonJumpable, which blocks a
    /// second jump before landing.
    /// </summary>
    protected bool lockJump;
    /// <summary>
    /// One-shot request, consumed and cleared by the subclass FixedUpdate.
    /// </summary>
    protected bool jump;

    //FACE EXPRESSION
    public GameObject smile;
    public GameObject bigSmile;
    public GameObject sad;
    public GameObject surprise;

    //POWERUP TEXT
    public GameObject PowerUpMenu;

    //POWERUP
    public bool SpeedIncreased;
    /// <summary>
    /// These flags keep boosts from stacking: entering another zone while boosted changes nothing.
    /// </summary>
    public bool JumpIncreased;

    //HIT COOLDOWN
    private bool hitCoolDown = true;
    /// <summary>
    /// Seconds after an enemy hit before another hit is processed; CoolDownHit re-arms hitCoolDown.
    /// </summary>
    private float hitCoolDownTime = 0.2f;

    //VARIABLES
    [Range(1, 100)]public float moveForce = 3f;
    [Range(1, 500)]public float maxVelocity = 15f;
    [Range(0, 500)]public float jumpForce = 0.5f;

    [Range(1, 500)]public float enemyHitReactionForce = 2f;

    /// <summary>
    /// Saved by OnLevelPaused and restored by OnLevelResume. OnCameraCinematic zeroes it, so a
    /// resume after a cinematic leaves the ball at rest.
    /// </summary>
    private Vector2 lastVelocity = Vector2.zero;

    protected virtual void OnEnable()
    {

    }

    protected virtual void OnDisable()
    {

    }

    public void Update()
    {

    }

    public virtual void OnRightPressed()
    {

    }

    public virtual void OnLeftPressed()
    {
       
    }

    public virtual void OnRightReleased()
    {
        
    }

    public virtual void OnLeftReleased()
    {
        
    }

    public virtual void OnJump()
    {
        if (!lockJump)
        {
            // Accepts the jump only while this collider touches something on any layer.
            if (GetComponent<Collider2D>().IsTouchingLayers())
            {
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
    }

    public void OnSceneLoading()
    {
        if (PowerUpMenu != null)
        {
            PowerUpMenu.SetActive(false);
        }
    }

    public void OnCheckPointCrossed()
    {
        BigSmile();
    }

    public void OnLevelComplete()
    {
        if (PowerUpMenu != null)
        {
            PowerUpMenu.SetActive(false);
        }
    }

    public void OnLevelFailed()
    {
        Sad();

        if (PowerUpMenu != null)
        {
            PowerUpMenu.SetActive(false);
        }
    }

    public void OnEnemyHurt()
    {
        // Zeroes the velocity and queues a jump, so the next FixedUpdate bounces the ball upward
        // from rest.
        rigidBody.velocity = Vector2.zero;
        jump = true;

        BigSmile();
    }

    public void OnEnemyRangeCrossed()
    {
        Surprise();
    }

    public void OnCollectedStar()
    {
        BigSmile();
    }

    public void OnLevelPaused()
    {
        // The velocity is saved before the body turns kinematic, so OnLevelResume can restore it.
        lastVelocity = rigidBody.velocity;
        rigidBody.isKinematic = true;
    }

    public void OnLevelResume()
    {
        rigidBody.isKinematic = false;
        rigidBody.velocity = lastVelocity;
    }

    public void OnCameraCinematic()
    {
        lastVelocity = Vector2.zero;
        rigidBody.isKinematic = true;
    }

    protected void JumpUp()
    {
        // Fixed step of 30, so JumpUp followed by JumpDown restores the original value.
        jumpForce += 30;
    }

    protected void JumpDown()
    {
        jumpForce -= 30;
    }

    //EXPRESSION
    public virtual void Surprise()
    {
        TurnOffAllExpression();
        surprise.SetActive(true);
        // Returns to the plain smile after one second through a named Invoke.
        Invoke("Smile", 1f);

        SoundManager.Instance.PlaySound("BallSurprise");
    }

    public virtual void Sad()
    {
        TurnOffAllExpression();
        sad.SetActive(true);

        SoundManager.Instance.PlaySound("BallHurt");
    }

    public virtual void Smile()
    {
        TurnOffAllExpression();
        smile.SetActive(true);
    }

    public virtual void BigSmile()
    {
        TurnOffAllExpression();
        bigSmile.SetActive(true);

        SoundManager.Instance.PlaySound("BallHappy");

        Invoke("Smile", 1f);
    }

    private void TurnOffAllExpression()
    {
        smile.SetActive(false);
        bigSmile.SetActive(false);
        sad.SetActive(false);
        surprise.SetActive(false);
    }

    public virtual void OnCollisionEnter2D(Collision2D col)
    {
        //IF NOT TOUCHING NON JUMPABLE, UNLOCK JUMP
        if (col.collider.gameObject.layer != LayerMask.NameToLayer("NonJumpable"))
        {
            lockJump = false;
        }

        //IF TOUCH ENEMY
        if (col.collider.gameObject.CompareTag("Enemy") && hitCoolDown)
        {
            // The cooldown is cleared first, so repeated contacts within hitCoolDownTime raise
            // only one hurt event.
            hitCoolDown = false;
            Invoke("CoolDownHit", hitCoolDownTime);

            GameManager.Instance.EventsController.Trigger(EnumUtil.EventTye.Player, "PlayerHurt");

            rigidBody.velocity = Vector2.zero;

            Surprise();
            // Knockback points away from the enemy: the vector (±120, 1) scaled by
            // enemyHitReactionForce/10. With the default of 2 the impulse is (±24, 0.2), almost
            // all horizontal.
            if (transform.position.x > col.collider.gameObject.transform.position.x)
            {
                rigidBody.AddForce(((Vector2.up + new Vector2(120,0)) * (enemyHitReactionForce/10)), ForceMode2D.Impulse);
            }
            else
            {
                rigidBody.AddForce(((Vector2.up + new Vector2(-120, 0)) * (enemyHitReactionForce/10)), ForceMode2D.Impulse);
            }
        }
    }

    private void CoolDownHit()
    {
        hitCoolDown = true;
    }

    public virtual void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("SpeedUp"))
        {
            IncreaseSpeed(col);
        }

        if (col.CompareTag("JumpUp"))
        {
            IncreaseJump(col);
        }
    }

    public virtual void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("SpeedUp"))
        {
            DecreaseSpeed(col);
        }

        if (col.CompareTag("JumpUp"))
        {
            DecreaseJump(col);
        }
    }

    public virtual void IncreaseSpeed(Collider2D col)
    {
        // Multiplies moveForce by the zone's factor, and DecreaseSpeed divides by the exited
        // zone's factor; for example 3 × 2 = 6, then 6 / 2 = 3. The flag changes even when the
        // zone has no component.
        if (!SpeedIncreased)
        {
            BTBallSpeedIncreaser script = col.gameObject.GetComponent<BTBallSpeedIncreaser>();
            if (script != null)
            {
                moveForce *= script.IncreaseSpeed;
            }
            
            SpeedIncreased = true;
        }
    }

    public virtual void DecreaseSpeed(Collider2D col)
    {
        if (SpeedIncreased)
        {
            BTBallSpeedIncreaser script = col.gameObject.GetComponent<BTBallSpeedIncreaser>();
            if (script != null)
            {
                moveForce /= script.IncreaseSpeed;
            }
            
            SpeedIncreased = false;
        }
    }

    public virtual void IncreaseJump(Collider2D col)
    {
        if (!JumpIncreased)
        {
            // The jump boost is additive and reads the same IncreaseSpeed field: jumpForce 0.5
            // with a value of 10 becomes 10.5 until exit subtracts it.
            BTBallSpeedIncreaser script = col.gameObject.GetComponent<BTBallSpeedIncreaser>();
            if (script != null)
            {
                jumpForce += script.IncreaseSpeed;
            }
            
            JumpIncreased = true;
        }
    }

    public virtual void DecreaseJump(Collider2D col)
    {
        if (JumpIncreased)
        {
            BTBallSpeedIncreaser script = col.gameObject.GetComponent<BTBallSpeedIncreaser>();
            if (script != null)
            {
                jumpForce -= script.IncreaseSpeed;
            }
            
            JumpIncreased = false;
        }
    }
}
