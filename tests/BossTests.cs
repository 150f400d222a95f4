/*
 * Tests the DonutKing fight in the boss level (currentLevel 2). Fight() brings the ball into the
 * arena, waits out the king's entry and starts the rounds. Each test then drives rounds by calling
 * BTDonutKing.AnimationFinished and stepping frames. Results come from log output, counts of root
 * objects by name, collider and panel states, and DataCentre totals. The seed is set to 7 just
 * before StartFight, so the moves the king picks repeat from run to run.
 */
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using EnumUtil;
using UnityEngine;
using Xunit;

public class BossTests
{
    /// <summary>
    /// Counts only root objects with that exact name, such as spawned clones.
    /// </summary>
    static int Count(string name)
    {
        return Host.Roots.Count(g => g.name == name);
    }

    // The boss level with the king entered and standing, the camera on the arena and the rounds started.
    static void Fight()
    {
        Play.Fresh();
        Play.Run("set DataCentre.currentLevel 2", "open Game", "step 5", "touch RedBall(Clone) BossEntry", "touch RedBall(Clone) BossCamera");
        // The king's entry jump must not come in the first 195 steps but must come in the next 10.
        Assert.DoesNotContain("Jump", Play.Run("step 195"));
        Assert.Contains("DonutKing armature plays Jump x1", Play.Run("step 10"));
        Play.Run("step 60");
        Random.InitState(7);
        Play.Run("touch RedBall(Clone) StartFight");
    }

    [Fact]
    public void TheKingFallsAfterTotalPowersHitsInItsStunWindowsAndTheLevelCompletes()
    {
        Fight();
        Assert.Equal("ArenaCenter", Play.Get<ProCamera2D>("Camera").CameraTargets[0].TargetTransform.name);
        Assert.Equal(LevelType.Boss, DataCentre.LevelType);
        Assert.True(Play.Get<BTDonutKing>("DonutKing").EntryFinished);

        string output = "";
        for (int hit = 1; hit <= 3; hit++)
        {
            // Each round opens a stun window: the kill points and power bar show and the king's
            // body collider turns off.
            output += Play.Run("call DonutKing BTDonutKing.AnimationFinished", "step 320");
            Assert.True(Play.Find("KillingPoints").activeSelf);
            Assert.True(Play.Find("PowerBar").activeSelf);
            Assert.False(Play.Get<CircleCollider2D>("KingBody").enabled);
            if (hit == 1)
                Assert.Equal(1, Count("HelmetMinion(Clone)"));
            // Touching and parting HitPoint counts as one hit, with one BallHappy sound each.
            output += Play.Run("touch RedBall(Clone) HitPoint", "part RedBall(Clone) HitPoint", "step 60");
            Assert.Equal(hit, output.Split("Sound: BallHappy").Length - 1);
            if (hit < 3)
                Assert.InRange(Play.Get<UISprite>("PowerFill").fillAmount, hit / 3f - 0.1f, hit / 3f);
        }

        Assert.Equal(9, Count("SplashEffect(Clone)"));
        Assert.Contains("animator: SpecialMove", output);
        Assert.Contains("Social: achievement ACHIEVEMENT_ID_PLACEHOLDER at 100%", output);
        Assert.Equal(0, Count("HelmetMinion(Clone)"));
        Assert.False(Play.Get<CircleCollider2D>("DonutKing").enabled);
        Assert.True(Play.Find("LevelComplete").activeSelf);
        Assert.Equal(3, DataCentre.clearLevelStarEarned);
        Assert.Equal(309, DataCentre.Coins);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheKingKeepsAtMostTwoMinionsAndItsStunWindowClosesAfterEightSeconds()
    {
        Fight();
        string output = "";
        // Each round waits 760 steps with no hit, well past the stun window, so the power fill
        // never rises.
        for (int round = 0; round < 10; round++)
            output += Play.Run("call DonutKing BTDonutKing.AnimationFinished", "step 760");

        // Ten rounds: two spawn moves, then none while both minions live.
        Assert.Equal(2, output.Split("SpecialMove3").Length - 1);
        Assert.Equal(2, Count("HelmetMinion(Clone)"));
        Assert.Equal(10, output.Split("plays Stun").Length - 1);
        Assert.Equal(10, output.Split("plays Stand").Length - 1);
        Assert.Equal(0, Play.Get<UISprite>("PowerFill").fillAmount);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AFightStartedBeforeTheEntryWaitsForItAFrameAtATime()
    {
        Play.Fresh();
        // StartFight comes before BossEntry, yet 270 steps after the entry a round still reaches
        // its stun.
        Play.Run("set DataCentre.currentLevel 2", "open Game", "step 5", "touch RedBall(Clone) StartFight", "step 5",
            "touch RedBall(Clone) BossEntry", "step 270");
        Assert.Contains("plays Stun", Play.Run("call DonutKing BTDonutKing.AnimationFinished", "step 320"));
        Assert.Empty(Host.Errors);
    }
}
