/*
 * Plays the first level in the Game scene to check its start, stars, checkpoints, finish rewards
 * and star rating, reading results from DataCentre static fields, UI labels and printed output.
 * Each test begins with Play.Fresh, so coins, unlocks and earned stars start at a new player's
 * values.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void OpeningGameStartsTheCurrentLevelAndTheCameraLayerAndAnalyticsHearLevelStart()
    {
        Play.Fresh();
        string output = Play.Run("open Game", "step 1");
        GameObject ball = Play.Find("RedBall(Clone)");

        // Only the current level's root is active; the ball spawns at its StartingPoint with 3
        // lives shown in LifesLeft, and the camera's first target is the ball.
        Assert.Equal((true, false, false), (Play.Find("Level1").activeSelf, Play.Find("Level2").activeSelf, Play.Find("Level3").activeSelf));
        Assert.Equal(Play.Find("Level1/StartingPoint").transform.position, ball.transform.position);
        Assert.Equal(3, DataCentre.BallHurtLives);
        Assert.Equal("3", Play.Get<UILabel>("LifesLeft").text);
        Assert.Same(ball.transform, Play.Get<ProCamera2D>("Camera").CameraTargets[0].TargetTransform);
        Assert.Contains("GameAnalytics: progression Start Episode1 0", output);

        // After 20 steps of holding right the camera leads the ball by 5 units in x, and the
        // background layer has moved to a negative local x.
        Play.Run("call Hud HudController.RightPressed", "step 20");
        Assert.Equal(ball.transform.position.x + 5, Play.Find("Camera").transform.position.x, 3);
        Assert.True(Play.Find("Backgrounds/Layer").transform.localPosition.x < 0);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AStarIsCountedAndGoesAndACheckPointIsCrossedOncePerNewID()
    {
        Play.Fresh();
        Play.Run("open Game", "step 1");
        // Collecting a star plays CollectStar then BallHappy, spawns StarEffect and shows
        // BigSmile; within 5 steps Star1 is destroyed.
        string star = Play.Run("touch RedBall(Clone) Star1", "step 5", "show Star1");
        Assert.Contains("Sound: CollectStar\nSound: BallHappy", star);
        Assert.Contains("nothing is named Star1", star);
        Assert.NotNull(Play.Find("StarEffect(Clone)"));
        Assert.True(Play.Find("RedBall(Clone)/BigSmile").activeSelf);

        // The flag animation is timed by steps: play 2 comes within 37 steps of crossing, and play
        // 3 comes on the 38th.
        string first = Play.Run("touch RedBall(Clone) CheckPoint1", "step 37");
        Assert.Equal(1, DataCentre.clearedCheckPoints);
        Assert.Contains("Sound: CheckPoint\nSound: BallHappy\nFlag1 armature plays 2", first);
        Assert.DoesNotContain("plays 3", first);
        Assert.Contains("Flag1 armature plays 3", Play.Run("step 1"));

        // Crossing the same checkpoint again prints nothing and leaves clearedCheckPoints at 1.
        string again = Play.Run("part RedBall(Clone) CheckPoint1", "touch RedBall(Clone) CheckPoint1", "step 50");
        Assert.DoesNotContain("CheckPoint", again);
        Assert.DoesNotContain("Flag1", again);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheFinishRatesTheStarsPaysOnceUnlocksTheNextLevelAndOpensLevelComplete()
    {
        Play.Fresh();
        Play.Run("open Game", "step 1");
        // Two stars and the finish rate the level 2 and pay 102, the 100 award plus the 2-star
        // rating, and UnlockLevels[0] rises to 2.
        string output = Play.Run("touch RedBall(Clone) Star1", "touch RedBall(Clone) Star2", "touch RedBall(Clone) Finish", "step 14");
        Assert.Contains("GameAnalytics: progression Complete Episode1 0", output);
        Assert.Equal((2, 102, 102, 2), (DataCentre.clearLevelStarEarned, DataCentre.LevelCompleteCoins, DataCentre.Coins, DataCentre.UnlockLevels[0]));
        // StarEarned[0] is still 0 after 14 steps and becomes 2 on the 15th.
        Assert.Equal(0, DataCentre.StarEarned[0]);
        Play.Run("step 1");
        Assert.Equal(2, DataCentre.StarEarned[0]);

        // LevelComplete is still hidden 15 steps after the finish and shows by step 20.
        GameObject complete = Play.Find("Hud/LevelComplete");
        Assert.False(complete.activeSelf);
        Play.Run("step 5");
        Assert.True(complete.activeSelf);
        UILabel coins = Play.Get<UILabel>("CompleteCoins");
        Play.Run("step 20");
        // 20 steps after opening, the coin label is still counting up, strictly between 0 and 102.
        Assert.InRange(int.Parse(coins.text), 1, 101);
        // When counting ends it reads 102, and touching the finish again pays and unlocks nothing
        // more.
        Play.Run("step 100", "part RedBall(Clone) Finish", "touch RedBall(Clone) Finish", "step 1");
        Assert.Equal("102", coins.text);
        Assert.Equal((102, 2), (DataCentre.Coins, DataCentre.UnlockLevels[0]));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ASecondCompletedLevelPaysOnlyItsOwnAwardAndClosingTheHudBringsBackWhatItHid()
    {
        Play.Fresh();
        // Finishing hides MenuBackground, and closing Game shows it again.
        Play.Run("open Game", "step 1", "touch RedBall(Clone) Finish", "step 30");
        Assert.False(Play.Find("MenuBackground").activeSelf);
        Play.Run("close Game");
        Assert.True(Play.Find("MenuBackground").activeSelf);

        // The second run earns no stars, so it pays just its 100 award: LevelCompleteCoins is 100
        // and the total is 200.
        Play.Run("open Game", "step 1", "part RedBall(Clone) Finish", "touch RedBall(Clone) Finish", "step 30");
        Assert.Equal((100, 200), (DataCentre.LevelCompleteCoins, DataCentre.Coins));
    }

    [Fact]
    public void ThreeStarsNeedEveryStarTwoHalfAndOneAQuarter()
    {
        // Each case is (stars in the level, stars collected, expected rating): all stars give 3, 2
        // of 4 give 2, 1 of 4 gives 1 and 1 of 5 gives 0. Coins are always the rating plus 100, so
        // (4, 3, 2) pays 102.
        var cases = new (int total, int collected, int stars)[] { (3, 3, 3), (4, 3, 2), (4, 2, 2), (4, 1, 1), (5, 1, 0) };
        foreach (var c in cases)
        {
            Play.Fresh();
            // The total is set on Level1 before Game opens.
            Play.Run("set Level1 BTLevel.TotalStarsToCollect " + c.total, "open Game", "step 1");
            for (int i = 1; i <= c.collected; i++)
                Play.Run("touch RedBall(Clone) Star" + i);
            Play.Run("touch RedBall(Clone) Finish");
            Assert.Equal((c.stars, c.stars + 100), (DataCentre.clearLevelStarEarned, DataCentre.Coins));
        }
    }

    [Fact]
    public void ReplayingAnOlderLevelUnlocksNothingAndKeepsItsBestStars()
    {
        Play.Fresh();
        // Level 1 already rated 3 and levels unlocked up to 3: a 1-star replay rates 1, but
        // StarEarned[0] keeps 3 and UnlockLevels[0] stays 3.
        DataCentre.StarEarned[0] = 3;
        Play.Run("set DataCentre.UnlockLevels 3,1,1", "open Game", "step 1", "touch RedBall(Clone) Star1", "touch RedBall(Clone) Finish", "step 20");
        Assert.Equal(1, DataCentre.clearLevelStarEarned);
        Assert.Equal((3, 3), (DataCentre.UnlockLevels[0], DataCentre.StarEarned[0]));
    }
}
