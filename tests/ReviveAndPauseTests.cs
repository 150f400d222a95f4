/*
 * Covers failing, reviving and pausing in the first level, including which inputs reach the ball
 * while a menu is up. HurtThrice touches and parts the simple donut three times, 20 steps apart,
 * then waits 30 steps, which EnemyTests shows is enough time to fail the level.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

public class ReviveAndPauseTests
{
    /// <summary>
    /// Each hurt needs a fresh touch, so every touch is followed by a part; 20-step gaps outlast
    /// the hurt cooldown, which allows a second hurt after 10 steps.
    /// </summary>
    static readonly string[] HurtThrice =
    {
        "touch RedBall(Clone) SimpleBody", "part RedBall(Clone) SimpleBody", "step 20",
        "touch RedBall(Clone) SimpleBody", "part RedBall(Clone) SimpleBody", "step 20",
        "touch RedBall(Clone) SimpleBody", "part RedBall(Clone) SimpleBody", "step 30",
    };

    [Fact]
    public void ReviveGivesANewBallAtTheLastCheckpointAndPutsTheLevelBack()
    {
        Play.Fresh();
        // Two checkpoints are crossed and the cart, swing and barrel are set moving, so the later
        // asserts can show what revive puts back.
        Play.Run("set DataCentre.unlockBall true,true,false,false,false", "open Game", "step 5",
            "touch RedBall(Clone) CheckPoint1", "touch RedBall(Clone) CheckPoint2", "touch RedBall(Clone) CartBody",
            "set Swing Rigidbody2D.velocity 2,0", "set Barrel(Clone) Rigidbody2D.velocity 0,-2", "step 10");
        GameObject oldBall = Play.Find("RedBall(Clone)");
        Play.Run(HurtThrice);
        Assert.True(Play.Find("LevelFailed").activeSelf);
        Assert.Equal(0, DataCentre.BallHurtLives);

        // Failed: the finish and the ball switch are shut.
        string failed = Play.Run("touch RedBall(Clone) Level1/Finish", "call BallSelection BTHudBallSelection.SelectNewBall 1", "step 1");
        Assert.DoesNotContain("Complete", failed);
        // currentBallID stays 0: the switch to ball 1 was refused.
        Assert.Equal(0, DataCentre.currentBallID);

        // Revive, then hand focus back from the menu so that the HUD takes input again.
        Play.Run("call LevelFailed/Revive BTEventEmmiter.TriggerEvent", "call LevelFailed CrashMenuController.SwitchPreviousMenu");
        // The cart's x is taken right after revive and must be unchanged 30 steps later.
        float cartX = Play.X("Cart");
        Play.Run("step 30");

        // The old ball is destroyed (Unity's == null is true for it), and the new one appears at
        // (40, 1, 0) with 3 lives and the camera's target; the swing and barrel are back in place
        // and at rest.
        GameObject ball = Play.Find("RedBall(Clone)");
        Assert.True(oldBall == null);
        Assert.Equal(new Vector3(40, 1, 0), ball.transform.position);
        Assert.Equal("3", Play.Get<UILabel>("LifesLeft").text);
        Assert.Same(ball.transform, Play.Get<ProCamera2D>("Camera").CameraTargets[0].TargetTransform);
        Assert.False(Play.Find("LevelFailed").activeSelf);
        Assert.Equal(new Vector3(111, 3, 0), Play.Find("Swing").transform.position);
        Assert.Equal(Vector2.zero, Play.Get<Rigidbody2D>("Swing").velocity);
        Assert.Equal(new Vector3(109, 3, 0), Play.Find("Barrel(Clone)").transform.position);
        Assert.Equal(cartX, Play.X("Cart"));
        Assert.False(Play.Get<BTObjectRotate>("WheelBack").enabled);

        // The cart rolls on at the next contact, the HUD moves the new ball, the finish and the switch work.
        Play.Run("touch RedBall(Clone) CartBody", "call Hud HudController.RightPressed", "step 10");
        Assert.True(Play.X("Cart") > cartX);
        Assert.True(Play.X("RedBall(Clone)") > 40);
        string output = Play.Run("call BallSelection BTHudBallSelection.SelectNewBall 1", "step 1", "touch Flash(Clone) Level1/Finish");
        Assert.Contains("progression Complete", output);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PauseFreezesTheLevelAndResumeMovesItOnFromWhereItStood()
    {
        Play.Fresh();
        Play.Run("open Game", "step 5", "touch RedBall(Clone) CartBody", "call Hud HudController.RightPressed", "step 10",
            "call Hud HudController.GamePause", "step 10");
        Assert.True(Play.Find("PauseMenu").activeSelf);
        string[] moving = { "RedBall(Clone)", "SimpleBody", "HelmetBody", "Cart" };
        float[] stood = System.Array.ConvertAll(moving, Play.X);
        Vector2 velocity = Play.Get<Rigidbody2D>("RedBall(Clone)").velocity;

        // 20 more paused steps with left held move nothing, the crate is held kinematic and the
        // back wheel stays off.
        Play.Run("call Hud HudController.LeftPressed", "step 20");
        Assert.Equal(stood, System.Array.ConvertAll(moving, Play.X));
        Assert.True(Play.Get<Rigidbody2D>("Crate").isKinematic);
        Assert.False(Play.Get<BTObjectRotate>("WheelBack").enabled);

        Play.Run("call PauseMenu/Resume BTEventEmmiter.TriggerEvent", "call PauseMenu CrashMenuController.SwitchPreviousMenu", "step 1");
        // Moving right as before: the left press made while paused never reached the ball.
        Assert.True(Play.Get<Rigidbody2D>("RedBall(Clone)").velocity.x > velocity.x);
        // 10 steps after resume every tracked object has moved, the crate is dynamic and the wheel
        // turns.
        Play.Run("step 10");
        for (int i = 0; i < moving.Length; i++)
            Assert.NotEqual(stood[i], Play.X(moving[i]));
        Assert.False(Play.Find("PauseMenu").activeSelf);
        Assert.False(Play.Get<Rigidbody2D>("Crate").isKinematic);
        Assert.True(Play.Get<BTObjectRotate>("WheelBack").enabled);

        velocity = Play.Get<Rigidbody2D>("RedBall(Clone)").velocity;
        // Now a left press does slow the ball.
        Play.Run("call Hud HudController.LeftPressed", "step 5");
        Assert.True(Play.Get<Rigidbody2D>("RedBall(Clone)").velocity.x < velocity.x);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ReviveWithNoCheckpointCrossedRespawnsAtTheStart()
    {
        Play.Fresh();
        Play.Run("open Game", "step 5", "call Hud HudController.RightPressed", "step 20");
        Play.Run(HurtThrice);
        // With no checkpoint crossed, the new ball appears at the start, (0, 1, 0), with 3 lives.
        Play.Run("call LevelFailed/Revive BTEventEmmiter.TriggerEvent", "step 1");

        Assert.Equal(new Vector3(0, 1, 0), Play.Find("RedBall(Clone)").transform.position);
        Assert.Equal(3, DataCentre.BallHurtLives);
    }

    [Fact]
    public void AfterAPauseOnlyTheMenusFocusGivesInputBackAndTheTutorialCannotPause()
    {
        Play.Fresh();
        // Resume alone gives the HUD no input back: RightPressed leaves the ball at x 0.
        Play.Run("open Game", "step 5", "call Hud HudController.GamePause", "step 10",
            "call PauseMenu/Resume BTEventEmmiter.TriggerEvent", "call Hud HudController.RightPressed", "step 10");
        Assert.Equal(0, Play.X("RedBall(Clone)"));
        // After SwitchPreviousMenu the same press moves the ball.
        Play.Run("call PauseMenu CrashMenuController.SwitchPreviousMenu", "call Hud HudController.RightPressed", "step 10");
        Assert.True(Play.X("RedBall(Clone)") > 0);

        Play.Fresh();
        // With IntroTutorial on, GamePause opens no pause menu and freezes nothing, so the ball
        // moves right.
        Play.Run("set DataCentre.IntroTutorial true", "open Game", "step 5", "call Hud HudController.GamePause", "step 10",
            "call Hud HudController.RightPressed", "step 10");
        Assert.False(Play.Find("PauseMenu").activeSelf);
        Assert.False(Play.Get<Rigidbody2D>("RedBall(Clone)").isKinematic);
        Assert.True(Play.X("RedBall(Clone)") > 0);
    }
}
