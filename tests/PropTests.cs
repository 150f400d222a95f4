/*
 * Exercises the level's props (rope, cart, kinematic switch, component switches, photo,
 * achievement, gate, cinematic and breakable stone) by touching them with a ball and stepping the
 * scene, then reading joints, rigidbodies, enabled components and printed output. Play.Exists runs
 * a show command and reports false once an object has been destroyed, so removal is checked after
 * enough steps have passed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PropTests
{
    [Fact]
    public void EachPropOfTheLevelDoesItsWorkWhenTheBallComes()
    {
        Play.Fresh();
        // Ball 4 is unlocked so that the stone can be tried with Stoney at the end.
        Play.Run("set DataCentre.unlockBall true,false,false,false,true", "open Game", "step 5",
            "touch RedBall(Clone) RopeSegment1", "step 1");
        // Cutting at RopeSegment1 frees the box and that segment's hinge; segment 0 stays
        // kinematic, hinged and solid, while segments 1 and 2 turn dynamic with their colliders
        // off.
        Assert.False(Play.Get<FixedJoint2D>("Box").enabled);
        Assert.False(Play.Get<HingeJoint2D>("RopeSegment1").enabled);
        Assert.True(Play.Get<HingeJoint2D>("RopeSegment0").enabled);
        Assert.Equal(new[] { true, false, false }, new[] { 0, 1, 2 }.Select(i => Play.Get<Rigidbody2D>("RopeSegment" + i).isKinematic));
        Assert.Equal(new[] { true, false, false }, new[] { 0, 1, 2 }.Select(i => Play.Get<Collider2D>("RopeSegment" + i).enabled));
        Play.Run("step 50");
        // 50 steps later the cut segments are destroyed and segment 0 is left.
        Assert.Equal(new[] { true, false, false }, new[] { 0, 1, 2 }.Select(i => Play.Exists("RopeSegment" + i)));

        // Touching the cart starts its front wheel rotating, and within 10 steps the cart has
        // rolled past x 85.
        Play.Run("touch RedBall(Clone) CartBody", "step 10");
        Assert.True(Play.Get<BTObjectRotate>("WheelFront").enabled);
        Assert.True(Play.X("Cart") > 85);

        // With the switch touched, Log and Crate are kinematic while paused and dynamic again once
        // Resume and SwitchPreviousMenu have run.
        Play.Run("touch RedBall(Clone) KinematicSwitch", "call Hud HudController.GamePause");
        Assert.True(Play.Get<Rigidbody2D>("Log").isKinematic);
        Assert.True(Play.Get<Rigidbody2D>("Crate").isKinematic);
        Play.Run("call PauseMenu/Resume BTEventEmmiter.TriggerEvent", "call PauseMenu CrashMenuController.SwitchPreviousMenu");
        Assert.False(Play.Get<Rigidbody2D>("Log").isKinematic);
        Assert.False(Play.Get<Rigidbody2D>("Crate").isKinematic);

        // Both component switches enable their rotators, and ComponentSwitchAll also destroys
        // itself.
        Play.Run("touch RedBall(Clone) ComponentSwitch", "touch RedBall(Clone) ComponentSwitchAll", "step 1");
        Assert.True(Play.Get<BTObjectRotate>("Windmill").enabled);
        Assert.True(Play.Get<BTObjectRotate>("Fan").enabled);
        Assert.False(Play.Exists("ComponentSwitchAll"));

        // The printed Screenshot line ends with the saved path; 12 is the length of "Screenshot:
        // ", so the substring starts at the path, and the file must exist.
        string photo = Play.Run("touch RedBall(Clone) Photo", "step 50");
        Assert.True(File.Exists(photo.Substring(photo.IndexOf("Screenshot: ") + 12).Trim()));
        Assert.False(Play.Exists("Photo"));

        // The achievement is reported at 100%.
        Assert.Contains("Social: achievement ACHIEVEMENT_LEVEL1_EXPLORER at 100%", Play.Run("touch RedBall(Clone) Achievement"));
        Assert.Contains("Sound: BallSurprise", Play.Run("touch RedBall(Clone) Gate"));

        // The cinematic freezes the ball and the HUD's input until its end.
        Play.Run("call Hud HudController.RightReleased", "step 60", "touch RedBall(Clone) CinematicTrigger", "call Hud HudController.RightPressed", "step 50");
        // 50 steps into the cinematic the ball is kinematic and still, despite RightPressed.
        Assert.True(Play.Get<Rigidbody2D>("RedBall(Clone)").isKinematic);
        Assert.Equal(Vector2.zero, Play.Get<Rigidbody2D>("RedBall(Clone)").velocity);
        // Once the end is printed, a new press moves the ball right again.
        Assert.Contains("Cinematic ends", Play.Run("step 50"));
        Play.Run("call Hud HudController.RightPressed", "step 5");
        Assert.True(Play.Get<Rigidbody2D>("RedBall(Clone)").velocity.x > 0);

        // The stone breaks under a special move only.
        Play.Run("call BallSelection BTHudBallSelection.SelectNewBall 4", "step 1", "touch Stoney(Clone) Stone", "step 5");
        Assert.True(Play.Exists("StoneWhole"));
        Assert.Contains("Sound: StoneBreak", Play.Run("call Stoney(Clone) Stoney.StonySpecialMove", "step 1"));
        Assert.False(Play.Exists("StoneWhole"));
        Assert.True(Play.Find("StoneBroken").activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheCartStopsAtItsEndPointEitherWayAndStandsWhenPastIt()
    {
        Play.Fresh();
        // Rolling right, the cart stops at its end point x 90, up to 0.051 past it, and its wheel
        // stops.
        Play.Run("open Game", "step 5", "touch RedBall(Clone) CartBody", "step 200");
        Assert.InRange(Play.X("Cart"), 90, 90.051f);
        Assert.False(Play.Get<BTObjectRotate>("WheelFront").enabled);

        Play.Fresh();
        // An XForce of -1 rolls it left to an end set at 80, where it stops up to 0.051 short of
        // 80.
        Play.Run("open Game", "step 5", "set CartBody BtRailMover.XForce -1", "set CartEnd Transform.localPosition 80,0.5",
            "touch RedBall(Clone) CartBody", "step 200");
        Assert.InRange(Play.X("Cart"), 79.949f, 80);

        Play.Fresh();
        // With the end at 80 already behind a cart at 85 that rolls right, the cart stays at
        // exactly 85 and its wheel never starts.
        Play.Run("open Game", "step 5", "set CartEnd Transform.localPosition 80,0.5", "touch RedBall(Clone) CartBody", "step 10");
        Assert.Equal(85, Play.X("Cart"));
        Assert.False(Play.Get<BTObjectRotate>("WheelFront").enabled);

        // On a sloped rail the cart rolls along the slope.
        Play.Fresh();
        // Rotated 30 degrees, the cart moves 0.5 along the slope: 0.5·cos 30° = 0.433 added to 85
        // gives 85.433, and 0.5·sin 30° = 0.25 lifts y to 0.75.
        Play.Run("open Game", "step 5", "call Cart Transform.Rotate 0,0,30", "touch RedBall(Clone) CartBody", "step 10");
        Assert.Equal(85.433f, Play.X("Cart"), 3);
        Assert.Equal(0.75f, Play.Find("Cart").transform.position.y, 3);
    }

    [Fact]
    public void TheGateFiresForEveryBallButTheExcludedOnes()
    {
        Play.Fresh();
        // Stoney touching the gate prints no sound, while Flash touching it plays BallSurprise.
        Play.Run("set DataCentre.unlockBall true,true,false,false,true", "open Game", "step 5",
            "call BallSelection BTHudBallSelection.SelectNewBall 4", "step 30");
        Assert.DoesNotContain("Sound", Play.Run("touch Stoney(Clone) Gate"));
        Play.Run("call BallSelection BTHudBallSelection.SelectNewBall 1", "step 30");
        Assert.Contains("Sound: BallSurprise", Play.Run("touch Flash(Clone) Gate"));

        // Once Flash is added to ExcludePlayerTags and the gate is closed and opened again,
        // Flash's touch prints no sound either.
        Play.Run("part Flash(Clone) Gate", "set Gate BTEventEmitterExclude.ExcludePlayerTags Stoney,Flash", "close Gate", "open Gate");
        Assert.DoesNotContain("Sound", Play.Run("touch Flash(Clone) Gate"));
    }

    [Fact]
    public void TheRopeLetsGoFromTheCutSegmentOnOnlyForItsTag()
    {
        Play.Fresh();
        Play.Run("set DataCentre.unlockBall true,true,false,false,false", "open Game", "step 5",
            "call BallSelection BTHudBallSelection.SelectNewBall 1", "step 1", "touch Flash(Clone) RopeSegment0", "step 1");
        Assert.True(Play.Get<FixedJoint2D>("Box").enabled);
        Assert.True(Play.Get<HingeJoint2D>("RopeSegment0").enabled);

        // RedBall cuts at segment 2, which is gone 60 steps later; cutting at segment 0 then frees
        // the rest, so segment 1's collider goes off and segment 0 is destroyed 60 steps after
        // that.
        Play.Run("step 30", "call BallSelection BTHudBallSelection.SelectNewBall 0", "step 1",
            "touch RedBall(Clone) RopeSegment2", "step 60", "touch RedBall(Clone) RopeSegment0", "step 1");
        Assert.False(Play.Exists("RopeSegment2"));
        Assert.False(Play.Get<Collider2D>("RopeSegment1").enabled);
        Play.Run("step 60");
        Assert.False(Play.Exists("RopeSegment0"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheKinematicSwitchActsOnceAndPauseHoldsOnlyTheBodiesItSwitched()
    {
        Play.Fresh();
        // Pausing and resuming without the switch touched leaves Log kinematic.
        Play.Run("open Game", "step 5", "call Hud HudController.GamePause", "step 10",
            "call PauseMenu/Resume BTEventEmmiter.TriggerEvent", "call PauseMenu CrashMenuController.SwitchPreviousMenu");
        Assert.True(Play.Get<Rigidbody2D>("Log").isKinematic);

        // After the switch's State is set to true and it is touched again, Log ends up dynamic.
        Play.Run("touch RedBall(Clone) KinematicSwitch", "part RedBall(Clone) KinematicSwitch",
            "set KinematicSwitch BTTurnOffKinemetics.State true", "touch RedBall(Clone) KinematicSwitch");
        Assert.False(Play.Get<Rigidbody2D>("Log").isKinematic);
    }

    [Fact]
    public void TheBackgroundsFollowTheCameraPastTheDeadZoneWithinTheirLimits()
    {
        Play.Fresh();
        Play.Run("open Game", "step 5");
        string[] tiles = { "Tile1", "Tile2", "Tile3" };
        float[] before = Array.ConvertAll(tiles, Play.X);
        // For the first 3 steps of moving right the tiles keep their x while the layer already
        // moves left.
        Play.Run("call Hud HudController.RightPressed", "step 3");
        Assert.Equal(before, Array.ConvertAll(tiles, Play.X));
        Assert.True(Play.X("Layer") < 0);

        // By step 53 every tile has moved left, and each keeps local y 5.
        Play.Run("step 50");
        float[] moved = Array.ConvertAll(tiles, Play.X);
        Assert.All(Enumerable.Range(0, 3), i => Assert.True(moved[i] < before[i]));
        Assert.All(tiles, tile => Assert.Equal(5, Play.Find(tile).transform.localPosition.y));

        // After 300 more steps at least one tile has moved back to a larger x; all stay between
        // -19 and 31.7 (19 plus 12.7), and the layer rests at -5.
        Play.Run("step 300");
        float[] after = Array.ConvertAll(tiles, Play.X);
        Assert.Contains(Enumerable.Range(0, 3), i => after[i] > moved[i]);
        Assert.All(after, x => Assert.InRange(x, -19, 19 + 12.7f));
        Assert.Equal(-5, Play.X("Layer"));
        Assert.Empty(Host.Errors);
    }
}
