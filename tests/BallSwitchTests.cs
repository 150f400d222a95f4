/*
 * Tests the HUD ball switch, BTHudBallSelection.SelectNewBall called with a ball index, inside the
 * Game scene. The tests cover which indices it accepts, where the new ball appears, how the two
 * selection panels move and scale, the lock between switches, the tutorial's limit and what the
 * camera follows. Each run starts from Play.Fresh and sets DataCentre fields (unlocked balls,
 * tutorial flag, level) before opening the scene.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

public class BallSwitchTests
{
    /// <summary>
    /// Ends in a space so the ball index can be appended as the call's argument.
    /// </summary>
    const string Select = "call BallSelection BTHudBallSelection.SelectNewBall ";

    [Fact]
    public void SelectingAnUnlockedBallPutsItWhereTheOldOneWasAndSwapsThePanels()
    {
        Play.Fresh();
        // Touching NeedFlash tints the flash panel and removes the trigger, while ball 1 is still
        // locked.
        Play.Run("open Game", "step 5", "touch RedBall(Clone) NeedFlash", "step 10");
        Assert.NotEqual(Color.white, Play.Get<UIButton>("FlashPanel").defaultColor);
        Assert.False(Play.Exists("NeedFlash"));

        // Index 1 is still locked, so no Flash ball is spawned.
        Play.Run(Select + "1", "step 30");
        Assert.False(Play.Exists("Flash(Clone)"));

        Play.Run("touch RedBall(Clone) UnlockFlash", "call Hud HudController.RightPressed", "step 20");
        Assert.True(DataCentre.unlockBall[1]);
        GameObject red = Play.Find("RedBall(Clone)");
        Vector3 where = red.transform.position;
        Play.Run(Select + "1", "step 1");

        // Uses the stub's == operator, under which a destroyed object equals null; Assert.Null
        // would only see a live reference.
        Assert.True(red == null);
        Assert.Equal(where, Play.Find("Flash(Clone)").transform.position);
        Assert.Equal(1, DataCentre.currentBallID);
        // The chosen panel moves to the centre at scale 0.5, and the old one moves 1.5 to the
        // right at scale 0.4.
        Assert.Equal(new Vector3(0, 0, 0), Play.Find("FlashPanel").transform.localPosition);
        Assert.Equal(new Vector3(1.5f, 0, 0), Play.Find("RedBallPanel").transform.localPosition);
        Assert.Equal(Vector3.one * 0.5f, Play.Find("FlashPanel").transform.localScale);
        Assert.Equal(Vector3.one * 0.4f, Play.Find("RedBallPanel").transform.localScale);
        Assert.Equal(Color.white, Play.Get<UIButton>("FlashPanel").defaultColor);
        Assert.Equal(new[] { -1 }, DataCentre.RequiredBalls);

        // The new ball takes the HUD's input.
        Play.Run("call Hud HudController.RightPressed", "step 10");
        Assert.True(Play.Find("Flash(Clone)").transform.position.x > where.x);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheSwitchLocksForHalfASecondAndInTheTutorialTakesOnlyTheFirstTwoBallsUnlocked()
    {
        Play.Fresh();
        Play.Run("set DataCentre.unlockBall true,true,true,false,false", "open Game", "step 5");
        // Index 3 is locked and ignored, 1 is taken, and 2 arrives only 5 steps later and is
        // refused because the switch is still locked.
        Play.Run(Select + "3", Select + "1", "step 5", Select + "2", "step 1");
        Assert.False(Play.Exists("Piranha(Clone)"));
        Assert.Equal(1, DataCentre.currentBallID);
        // 26 steps after the switch to 1, the same call for 2 goes through.
        Play.Run("step 20", Select + "2", "step 1");
        Assert.Equal(2, DataCentre.currentBallID);
        Assert.True(Play.Exists("Aqua(Clone)"));

        Play.Fresh();
        Play.Run("set DataCentre.unlockBall true,true,true,false,false", "set DataCentre.IntroTutorial true", "open Game", "step 5");
        // In the tutorial, selecting 1 and then 0 one step later leaves ball 0 current and no
        // Flash in the scene.
        Play.Run(Select + "1", "step 1", Select + "0", "step 1");
        Assert.Equal(0, DataCentre.currentBallID);
        Assert.False(Play.Exists("Flash(Clone)"));
        Assert.True(Play.Exists("RedBall(Clone)"));
        // Index 2 is unlocked, yet the tutorial refuses it even after the lock has long passed.
        Play.Run("step 30", Select + "2", "step 30");
        Assert.Equal(0, DataCentre.currentBallID);
        Assert.False(Play.Exists("Aqua(Clone)"));
    }

    [Fact]
    public void TheCameraFollowsTheNewBallOnlyInANormalLevel()
    {
        Play.Fresh();
        Play.Run("set DataCentre.unlockBall true,true,true,false,false", "open Game", "step 5", Select + "1", "step 30");
        // Without currentLevel set, the camera's first target stays null after the switch.
        Assert.True(Play.Get<ProCamera2D>("Camera").CameraTargets[0].TargetTransform == null);

        Play.Fresh();
        Play.Run("set DataCentre.unlockBall true,true,true,false,false", "set DataCentre.currentLevel 2", "open Game", "step 5",
            Select + "1", "step 30");
        Assert.Equal("Flash(Clone)", Play.Get<ProCamera2D>("Camera").CameraTargets[0].TargetTransform.name);

        // Once BossCamera is touched, the arena centre stays the target even across a switch to
        // Aqua.
        Play.Run("touch Flash(Clone) BossCamera", Select + "2", "step 30");
        Assert.True(Play.Exists("Aqua(Clone)"));
        Assert.Equal("ArenaCenter", Play.Get<ProCamera2D>("Camera").CameraTargets[0].TargetTransform.name);
    }
}
