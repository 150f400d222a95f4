/*
 * Drives the enemy donuts and the bomb in the Game scene through Play, which runs text commands
 * such as open, step, touch, part, call, set and show, then checks physics, DataCentre counters
 * and printed output. Each test starts with Play.Fresh, so DataCentre and the scene are back to a
 * new player's state. A counter subscribed to the Enemy group's EnemyKilled event tracks kills,
 * and DataCentre.BallHurtLives tracks how many hurts the ball has left. Every test here ends by
 * asserting that Host.Errors is empty, so any error logged during the run fails it.
 */
using EnumUtil;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    /// <summary>
    /// Reads the live Rigidbody2D velocity of the object found at a scene path; used for knock-back
    /// and for the bomb's jump.
    /// </summary>
    static Vector2 Velocity(string path)
    {
        return Play.Get<Rigidbody2D>(path).velocity;
    }

    [Fact]
    public void DonutsHurtTheBallPatrolStopWhilePausedAndDieAndTheBombJumpsAndBlowsUp()
    {
        Play.Fresh();
        Play.Run("open Game", "step 1");
        int killed = 0;
        // Counts each EnemyKilled trigger on the Enemy group: the asserts expect 1 after the
        // simple donut dies and 2 after the helmet donut dies.
        GameManager.Instance.EventsController.Subscribe(EventTye.Enemy, "EnemyKilled", () => killed++);

        // Touching the simple donut's body hurts the ball: lives drop from 3 to 2, Surprise shows
        // and the ball is pushed to x velocity -24; with the ball on the donut's other side the
        // second test gets +24.
        Assert.Contains("Sound: BallSurprise", Play.Run("touch RedBall(Clone) SimpleBody"));
        Assert.Equal(2, DataCentre.BallHurtLives);
        Assert.True(Play.Find("RedBall(Clone)/Surprise").activeSelf);
        Assert.Equal(-24, Velocity("RedBall(Clone)").x, 3);

        // Patrolled checks that both donuts have moved left by the same distance from these
        // starting x values, to 3 decimals.
        float simple = Play.X("SimpleBody"), helmet = Play.X("HelmetBody");
        void Patrolled(float moved)
        {
            Assert.Equal(simple - moved, Play.X("SimpleBody"), 3);
            Assert.Equal(helmet - moved, Play.X("HelmetBody"), 3);
        }
        // 20 steps move them 0.2, or 0.01 a step; 10 paused steps leave them at 0.2, and 10 steps
        // after resume bring them to 0.3.
        Play.Run("step 20");
        Patrolled(0.2f);
        Play.Run("call Hud HudController.GamePause", "step 10");
        Patrolled(0.2f);
        Play.Run("call PauseMenu/Resume BTEventEmmiter.TriggerEvent", "step 10");
        Patrolled(0.3f);
        // A donut set not to patrol stays put after a pause.
        Play.Run("set DonutSimple BT_DonutSimple.Petrol false", "call Hud HudController.GamePause",
            "call PauseMenu/Resume BTEventEmmiter.TriggerEvent", "step 10");
        Assert.Equal(simple - 0.3f, Play.X("SimpleBody"), 3);

        // Touching SimpleHurt kills the simple donut: kills reach 1, the ball bounces up at y
        // velocity 0.5, and one step later DonutSimple no longer exists.
        Play.Run("touch RedBall(Clone) SimpleHurt", "step 1");
        Assert.Equal((1, 0.5f), (killed, Velocity("RedBall(Clone)").y));
        Assert.Contains("nothing is named DonutSimple", Play.Run("show DonutSimple"));

        // Entering the helmet donut's range plays a sound and makes it charge at speed 20.
        Assert.Contains("Sound: EnemyRangeCrossed", Play.Run("touch RedBall(Clone) HelmetRange", "step 1"));
        Assert.Equal(20, Play.Get<BT_DonutHalmet>("DonutHelmet").speed);
        // The first hurt only strips the helmet: the sprite becomes SimpleDonut and kills stay at
        // 1, so the ball has to part and touch again to kill it.
        Play.Run("touch RedBall(Clone) HelmetHurt");
        Assert.Equal(("SimpleDonut", 1), (Play.Get<SpriteRenderer>("HelmetSprite").sprite.name, killed));
        Play.Run("part RedBall(Clone) HelmetHurt", "touch RedBall(Clone) HelmetHurt", "step 1");
        Assert.Equal(2, killed);
        Assert.Contains("nothing is named DonutHelmet", Play.Run("show DonutHelmet"));

        // The range makes the bomb jump away from the ball at (-87.5, 175) and switches BombRange
        // off; with the ball at x 70 the last test gets +87.5.
        Assert.Contains("Jump Attack", Play.Run("touch RedBall(Clone) BombRange", "step 1"));
        Assert.Equal((-87.5f, 175f), (Velocity("BombBody").x, Velocity("BombBody").y));
        Assert.False(Play.Find("BombRange").activeSelf);
        // Hitting the ball after the jump blows the bomb up: the camera shakes, the level fails
        // and DonutBomb is destroyed.
        string blast = Play.Run("step 10", "touch RedBall(Clone) BombBody", "step 3", "show DonutBomb");
        Assert.Contains("Camera shakes", blast);
        Assert.Contains("GameAnalytics: progression Fail", blast);
        Assert.Contains("nothing is named DonutBomb", blast);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheBallIsHurtOnceEachCooldownKnockedAwayFromTheEnemyAndFailsOnTheThirdHurt()
    {
        Play.Fresh();
        // The first touch hurts (3 to 2); the second, 9 steps later after parting, does not, so a
        // cooldown longer than 9 steps blocks it.
        Play.Run("open Game", "step 1", "touch RedBall(Clone) SimpleBody", "part RedBall(Clone) SimpleBody", "step 9",
            "touch RedBall(Clone) SimpleBody");
        Assert.Equal(2, DataCentre.BallHurtLives);

        // Putting the ball 1 unit right of the donut flips the knock-back direction.
        Play.Find("RedBall(Clone)").transform.position = new Vector3(Play.X("SimpleBody") + 1, 1, 0);
        // These 9 + 1 = 10 steps since the first hurt are enough for a second hurt, so the
        // cooldown ends within 10 steps; lives go to 1 and the push is +24.
        Play.Run("part RedBall(Clone) SimpleBody", "step 1", "touch RedBall(Clone) SimpleBody");
        Assert.Equal(1, DataCentre.BallHurtLives);
        Assert.Equal(24, Velocity("RedBall(Clone)").x, 3);

        // The third hurt takes lives to 0; within 20 steps the level fails and Hud/LevelFailed
        // shows.
        string failed = Play.Run("part RedBall(Clone) SimpleBody", "step 10", "touch RedBall(Clone) SimpleBody", "step 20");
        Assert.Equal(0, DataCentre.BallHurtLives);
        Assert.Contains("GameAnalytics: progression Fail", failed);
        Assert.True(Play.Find("Hud/LevelFailed").activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheHelmetDonutChargesOnlyWithItsHelmetTowardTheBallAndUntilItsNextPoint()
    {
        Play.Fresh();
        // Entering the range makes the helmet donut charge at speed 20.
        Play.Run("open Game", "step 1", "touch RedBall(Clone) HelmetRange", "step 1");
        BT_DonutHalmet helmet = Play.Get<BT_DonutHalmet>("DonutHelmet");
        Assert.Equal(20, helmet.speed);
        // Once the ball has left and 140 steps pass, the charge is over and speed is back to 10.
        Play.Run("part RedBall(Clone) HelmetRange", "step 140");
        Assert.Equal(10, helmet.speed);

        // Entering again neither plays the range sound nor charges.
        Assert.DoesNotContain("Sound: EnemyRangeCrossed", Play.Run("touch RedBall(Clone) HelmetRange", "step 1"));
        Assert.Equal(10, helmet.speed);

        // A donut whose helmet is knocked off before the ball enters its range never charges: its
        // speed stays 10.
        Play.Fresh();
        Play.Run("open Game", "step 1", "touch RedBall(Clone) HelmetHurt", "touch RedBall(Clone) HelmetRange", "step 1");
        Assert.Equal(10, Play.Get<BT_DonutHalmet>("DonutHelmet").speed);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheBombJumpsAwayFromTheBallSideAndBlowsUpOnlyAfterItsJumpFailingTheLevelOnlyOnABall()
    {
        Play.Fresh();
        Play.Run("open Game", "step 1");
        // At x 70 the ball is on the bomb's other side, so the jump goes right.
        Play.Find("RedBall(Clone)").transform.position = new Vector3(70, 1, 0);
        // Touching the body before the range, and again just after the jump starts, sets off no
        // blast.
        Assert.DoesNotContain("Camera shakes", Play.Run("touch RedBall(Clone) BombBody", "part RedBall(Clone) BombBody",
            "touch RedBall(Clone) BombRange", "step 1", "touch RedBall(Clone) BombBody", "part RedBall(Clone) BombBody"));
        Assert.Equal((87.5f, 175f), (Velocity("BombBody").x, Velocity("BombBody").y));

        // After the jump the bomb lands on Ground and blows up without failing the level, since no
        // ball was hit.
        string blast = Play.Run("step 10", "touch BombBody Ground", "step 3");
        Assert.Contains("Camera shakes", blast);
        Assert.DoesNotContain("progression Fail", blast);
        Assert.Contains("nothing is named DonutBomb", Play.Run("show DonutBomb"));
        Assert.Empty(Host.Errors);
    }
}
