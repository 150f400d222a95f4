/*
 * Covers the second and third levels, chosen by setting DataCentre.currentLevel to 1 or 2 before
 * opening Game, and checks the rules each level's type brings with it.
 */
using EnumUtil;
using UnityEngine;
using Xunit;

public class OtherLevelTests
{
    [Fact]
    public void TheTimeAttackLevelNeitherRevivesNorPaysAndGivesThreeStars()
    {
        Play.Fresh();
        // The ball moves right for 10 steps, and then its lives are set straight to 1.
        Play.Run("set DataCentre.currentLevel 1", "open Game", "step 5", "call Hud HudController.RightPressed", "step 10",
            "set DataCentre.BallHurtLives 1");
        GameObject ball = Play.Find("RedBall(Clone)");
        Assert.Equal(LevelType.TimeAttack, DataCentre.LevelType);

        // Revive does nothing in this level: the same ball object is still there and lives stay at
        // 1.
        Play.Run("call LevelFailed/Revive BTEventEmmiter.TriggerEvent", "step 1");
        Assert.Same(ball, Play.Find("RedBall(Clone)"));
        Assert.Equal(1, DataCentre.BallHurtLives);

        // The star and Level2's finish complete the level with 3 stars, which are saved to
        // StarEarned[1], and pay no coins at all, not even the completion award.
        Play.Run("touch RedBall(Clone) Star", "touch RedBall(Clone) Level2/Finish", "step 30");
        Assert.True(Play.Find("LevelComplete").activeSelf);
        Assert.Equal(3, DataCentre.clearLevelStarEarned);
        Assert.Equal(3, DataCentre.StarEarned[1]);
        Assert.Equal(0, DataCentre.LevelCompleteCoins);
        Assert.Equal(0, DataCentre.Coins);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheFinalLevelGivesThreeLivesAndSwitchesBalls()
    {
        Play.Fresh();
        // Unlocking ball 4 lets the test switch to Stoney.
        Play.Run("set DataCentre.unlockBall true,false,false,false,true", "set DataCentre.currentLevel 2", "open Game", "step 5");
        Assert.Equal(LevelType.Normal, DataCentre.LevelType);
        Assert.Equal(3, DataCentre.BallHurtLives);

        // With 3 lives, two hits from DonutKing leave 1 shown and no failure; the third fails the
        // level.
        Play.Run("call BallSelection BTHudBallSelection.SelectNewBall 4", "step 30");
        string output = Play.Run("touch Stoney(Clone) DonutKing", "part Stoney(Clone) DonutKing", "step 20",
            "touch Stoney(Clone) DonutKing", "part Stoney(Clone) DonutKing", "step 20");
        Assert.Equal("1", Play.Get<UILabel>("LifesLeft").text);
        Assert.DoesNotContain("Fail", output);
        Assert.Contains("progression Fail", Play.Run("touch Stoney(Clone) DonutKing", "step 30"));
        Assert.True(Play.Find("LevelFailed").activeSelf);
        Assert.Empty(Host.Errors);
    }
}
