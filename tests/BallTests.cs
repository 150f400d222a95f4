/*
 * Tests the balls' movement through the HUD calls and the host's touch and part contacts: rolling,
 * jumping and the landing rules, the special moves and their cooldowns, Aqua's swimming, and the
 * SpeedUp and JumpUp zones. Expected velocities are read from the ball's Rigidbody2D after a set
 * number of steps. The stub bodies keep their velocity and have no gravity, so each expected
 * figure is the sum of the pushes made so far. Every ball-specific test starts from Play.Fresh,
 * through Switch or directly.
 */
using System.Text.RegularExpressions;
using EnumUtil;
using UnityEngine;
using Xunit;

public class BallTests
{
    /// <summary>A fresh level with every ball unlocked and ball id made current by the HUD's ball switch.</summary>
    static string Switch(int id)
    {
        Play.Fresh();
        Play.Run("set DataCentre.unlockBall true,true,true,true,true", "open Game", "step 1",
            "call BallSelection BTHudBallSelection.SelectNewBall " + id, "step 1");
        return DataCentre.Balls[id] + "(Clone)";
    }

    static Rigidbody2D Body(string ball)
    {
        return Play.Get<Rigidbody2D>(ball);
    }

    static int Jumps(string output)
    {
        // Counts either jump sound variant, BallJump1 or BallJump2.
        return Regex.Matches(output, "Sound: BallJump[12]").Count;
    }

    [Fact]
    public void TheHudRollsAndJumpsEachOfTheFiveBalls()
    {
        for (int id = 0; id < 5; id++)
        {
            string ball = Switch(id);
            Play.Run("call Hud HudController.RightPressed", "step 10");
            // Ten steps with right held give each of the five balls an x velocity of 0.6.
            Assert.Equal(0.6, Body(ball).velocity.x, 3);

            // The first jump uses up the Ground contact's landing, so the second Jump one step
            // later makes no sound.
            string output = Play.Run("touch " + ball + " Ground", "call Hud HudController.Jump", "step 1", "call Hud HudController.Jump");
            Assert.Equal(1, Jumps(output));
            Assert.Equal(0.5, Body(ball).velocity.y, 3);

            float x = Body(ball).velocity.x;
            Play.Run("call Hud HudController.RightReleased", "call Hud HudController.LeftPressed", "step 1");
            // One step of left after releasing right takes 0.03 off x; x is read first because it
            // differs from ball to ball by now.
            Assert.Equal(x - 0.03, Body(ball).velocity.x, 3);
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AJumpNeedsAContactAndALandingOffTheNonJumpableLayerWhileAquaNeedsOnlyTheLanding()
    {
        Play.Fresh();
        Play.Run("open Game", "step 1");
        // With no contact at all, no jump.
        Assert.Equal(0, Jumps(Play.Run("call Hud HudController.Jump", "step 1")));
        Assert.Equal(1, Jumps(Play.Run("touch RedBall(Clone) NonJumpable", "call Hud HudController.Jump", "step 1")));
        Assert.Equal(0.5, Body("RedBall(Clone)").velocity.y, 3);
        // Parting and touching NonJumpable again does not rearm the jump; touching Ground on the
        // next line does.
        Assert.Equal(0, Jumps(Play.Run("part RedBall(Clone) NonJumpable", "touch RedBall(Clone) NonJumpable", "call Hud HudController.Jump")));
        Assert.Equal(1, Jumps(Play.Run("touch RedBall(Clone) Ground", "call Hud HudController.Jump")));

        Switch(2);
        // Aqua jumps with no contact, but only once until a landing.
        Assert.Equal(1, Jumps(Play.Run("call Hud HudController.Jump", "step 1", "call Hud HudController.Jump")));
        // A NonJumpable contact does not rearm Aqua; the Ground contact after it does, so only one
        // of the two calls jumps.
        Assert.Equal(1, Jumps(Play.Run("touch Aqua(Clone) NonJumpable", "call Hud HudController.Jump", "touch Aqua(Clone) Ground", "call Hud HudController.Jump")));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EachSpecialMovePushesRaisesSpecialPowerAndLocksUntilItsOwnDelayEnds()
    {
        // Each row gives the ball id, the move to call, its expected velocity and the number of
        // steps its lock lasts.
        var moves = new (int id, string move, float x, float y, int frames)[]
        {
            (3, "Piranha.PiranhaSpecialMove", 0, 35.5f, 175),
            (4, "Stoney.StonySpecialMove", 300, 0, 75),
            (2, "Aqua.AquaSpecialMove", 0, 60.5f, 175),
        };
        foreach (var m in moves)
        {
            string ball = Switch(m.id);
            int raised = 0;
            // Counts the SpecialPower events the move raises, so a locked call shows up as no new
            // count.
            GameManager.Instance.EventsController.Subscribe(EventTye.Player, "SpecialPower", () => raised++);
            string call = "call " + ball + " " + m.move;
            // Only Aqua's move needs the Liquid; the others only pass through it.
            Play.Run("touch " + ball + " Liquid", call, "step 1");
            Assert.Equal(1, raised);
            Assert.True(DataCentre.SpecailPowerPressed);
            Assert.Equal(m.x, Body(ball).velocity.x, 2);
            Assert.Equal(m.y, Body(ball).velocity.y, 2);

            // After frames - 1 steps since the move it is still locked; for Piranha, 1 + 173 = 174
            // of 175 steps. One more step makes 175, and the move fires again.
            Play.Run("step " + (m.frames - 2), call);
            Assert.Equal(1, raised);
            Play.Run("step 1", call);
            Assert.Equal(2, raised);
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AquaSwimsOnlyInLiquidAndHasNoSpecialMoveOutsideIt()
    {
        Switch(2);
        // The special move is called before the Liquid contact and does nothing; both jumps inside
        // the Liquid are silent.
        string output = Play.Run("call Aqua(Clone) Aqua.AquaSpecialMove", "touch Aqua(Clone) Liquid", "call Hud HudController.RightPressed",
            "call Hud HudController.Jump", "step 1", "call Hud HudController.Jump", "step 1");
        Rigidbody2D body = Body("Aqua(Clone)");
        Assert.False(DataCentre.SpecailPowerPressed);
        Assert.Equal(0, Jumps(output));
        // Two steps ran with right held: 2 * 13 * 0.02 = 0.52.
        Assert.Equal(2 * 13 * 0.02, body.velocity.x, 3);
        Assert.Equal(10, body.velocity.y, 3);
        Assert.Equal(2 * -3 * 0.02, body.angularVelocity, 3);

        Play.Run("part Aqua(Clone) Liquid", "step 1");
        // Outside the Liquid, one more step adds 3 * 0.02 instead of another 13 * 0.02, so x
        // becomes 0.58.
        Assert.Equal((2 * 13 + 3) * 0.02, body.velocity.x, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SpeedUpAndJumpUpZonesChangeTheForcesOnEntryAndRestoreThemOnExit()
    {
        Play.Fresh();
        Play.Run("open Game", "step 1", "touch RedBall(Clone) SpeedUp", "call Hud HudController.RightPressed", "step 1");
        // In SpeedUp, one step of right gives 6 * 0.02 = 0.12, twice the moveForce of 3 restored
        // below.
        Assert.Equal(6 * 0.02, Body("RedBall(Clone)").velocity.x, 3);
        Play.Run("touch RedBall(Clone) JumpUp");
        RedBall red = Play.Get<RedBall>("RedBall(Clone)");
        // JumpUp raises RedBall's jumpForce from 0.5 to 5.5.
        Assert.Equal(5.5, red.jumpForce, 3);
        Assert.True(red.SpeedIncreased && red.JumpIncreased);

        Play.Run("part RedBall(Clone) SpeedUp", "part RedBall(Clone) JumpUp");
        // Parting both zones restores moveForce 3 and jumpForce 0.5 and clears both flags.
        Assert.Equal((3f, 0.5f, false, false), (red.moveForce, red.jumpForce, red.SpeedIncreased, red.JumpIncreased));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AJumpUpZoneOnlySetsTheFlagForAquaAndPiranha()
    {
        foreach (int id in new[] { 2, 3 })
        {
            string ball = Switch(id);
            BTBallInterface script = Play.Get<BTBallInterface>(ball);
            Play.Run("touch " + ball + " JumpUp");
            // For Aqua and Piranha only the flag changes; jumpForce stays 0.5 on entry and exit.
            Assert.Equal((0.5f, true), (script.jumpForce, script.JumpIncreased));
            Play.Run("part " + ball + " JumpUp");
            Assert.Equal((0.5f, false), (script.jumpForce, script.JumpIncreased));
        }
    }
}
