/*
 * Drives the ball shop, the episode carousel and the level selection through their controllers'
 * public methods, then checks which objects are active, sprite alphas, DataCentre balances and
 * unlocks, and the design events GameAnalytics recorded. Timings are counted in steps, so several
 * asserts pin the exact step on which an effect or a star appears.
 */
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void BallMenuSelectShowsUseOrBuyAndBuyingUnlocksTheBall()
    {
        Play.Fresh();
        // Notes the event count so that only the events added by this test are compared at the
        // end.
        int events = GameAnalytics.Events.Count;

        // Selecting a locked ball offers Buy rather than Use; the locked Aqua tile is dimmed to
        // alpha 215/255 with its lock shown, while RedBall has no lock.
        Play.Run("open BallMenu", "step 1", "call FlashTile BTBallMenuBallController.Select", "step 1");

        Assert.True(Play.Active("FlashBuy"));
        Assert.False(Play.Active("FlashUse"));
        Assert.Equal(215 / 255f, Play.Get<UISprite>("AquaSprite").alpha, 3);
        Assert.True(Play.Active("AquaLock"));
        Assert.False(Play.Active("RedBallLock"));

        // The first purchase of ball 1 at 500 fails on a new player's coins and opens OutOfCoins;
        // after setting 600 the second succeeds, leaving 100, and FlashUse appears.
        Play.Run("call BallMenu BallMenuController.BuyBallCoins 500 1", "set DataCentre.Coins 600",
            "call BallMenu BallMenuController.BuyBallCoins 500 1", "step 1");

        Assert.True(Play.Active("OutOfCoins"));
        Assert.True(DataCentre.unlockBall[1]);
        Assert.Equal(100, DataCentre.Coins);
        Assert.True(Play.Active("FlashUse"));

        Play.Run("call RedBallTile BTBallMenuBallController.Select", "step 1");

        Assert.False(Play.Active("FlashSelected"));
        Assert.True(Play.Active("RedBallUse"));
        Assert.False(Play.Active("FlashLock"));
        // Exactly two design events: opening the menu and the one purchase that succeeded. The
        // failed purchase adds none.
        Assert.Equal(new[] { "design Open - Balls Menu", "design Buy Ball Flash" }, GameAnalytics.Events.Skip(events));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APriceEqualToTheBalanceBuysTheBallAndOneShortOpensThePopup()
    {
        Play.Fresh();
        // 1000 coins buy a ball priced 1000; 9 gems fall short of 10, so the gem purchase fails
        // and opens only OutOfGems.
        Play.Run("open BallMenu", "set DataCentre.Coins 1000", "set DataCentre.Gems 9",
            "call BallMenu BallMenuController.BuyBallCoins 1000 2", "call BallMenu BallMenuController.BuyBallGems 10 3");

        Assert.True(DataCentre.unlockBall[2]);
        Assert.Equal(0, DataCentre.Coins);
        Assert.False(DataCentre.unlockBall[3]);
        Assert.Equal(9, DataCentre.Gems);
        Assert.True(Play.Active("OutOfGems"));
        Assert.False(Play.Active("OutOfCoins"));

        // At exactly 10 gems the purchase succeeds and leaves 0.
        Play.Run("set DataCentre.Gems 10", "call BallMenu BallMenuController.BuyBallGems 10 3");

        Assert.True(DataCentre.unlockBall[3]);
        Assert.Equal(0, DataCentre.Gems);
    }

    [Fact]
    public void EpisodesSlideAndRegainFocusAndLevelButtonsShowLocksAndStars()
    {
        Play.Fresh();
        // 74 steps into Next, Episode2 has slid to x 0 and Episode1 to -10, scaled almost to
        // nothing.
        Play.Run("open EpisodeSelection", "step 1", "call EpisodeSelection EpisodeSelectionController.Next", "step 74");

        Assert.False(Play.Active("Effects2"));
        Assert.Equal(0, Play.Find("Episode2").transform.localPosition.x, 2);
        Assert.Equal(-10, Play.Find("Episode1").transform.localPosition.x, 2);
        Assert.True(Play.Find("Episode2").transform.localScale.x > 0.9f);
        Assert.True(Play.Find("Episode1").transform.localScale.x < 0.1f);

        Play.Run("step 1", "call EpisodeSelection EpisodeSelectionController.SelectedEpisode 2");

        Assert.True(Play.Active("Effects2"));
        Assert.Equal(2, DataCentre.currentEpisode);

        // Switching to BallMenu hides the episode effects and buttons.
        Play.Run("call EpisodeSelection EpisodeSelectionController.SwitchNextMenu BallMenu");

        Assert.False(Play.Active("Effects2"));
        Assert.False(Play.Active("EpisodeButtons"));

        // Going back brings the episode buttons back at once, but Effects2 only returns on the
        // 75th step.
        Play.Run("call BallMenu BallMenuController.SwitchPreviousMenu", "step 74");

        Assert.False(Play.Active("BallMenu"));
        Assert.True(Play.Active("EpisodeButtons"));
        Assert.False(Play.Active("Effects2"));
        Play.Run("step 1");
        Assert.True(Play.Active("Effects2"));

        // Only level 1 unlocked, with 2 stars earned on it.
        Play.Run("set DataCentre.UnlockLevels 1,1,1", "set DataCentre.StarEarned 2,0,0,0", "open LevelSelection", "step 24");

        // Stars appear one at a time: the first on step 25, the second by step 45, and no third by
        // step 65, since only 2 were earned.
        Assert.True(Play.Active("LevelPanel1"));
        Assert.False(Play.Active("Lock1"));
        Assert.True(Play.Active("Lock2"));
        // The locked level button is dimmed to alpha 190/255.
        Assert.Equal(190 / 255f, Play.Get<UISprite>("LevelButton2").alpha, 3);
        Assert.False(Play.Active("Stars1/EarnedStar1"));
        Play.Run("step 1");
        Assert.True(Play.Active("Stars1/EarnedStar1"));
        Assert.False(Play.Active("Stars1/EarnedStar2"));
        Play.Run("step 20");
        Assert.True(Play.Active("Stars1/EarnedStar2"));
        Play.Run("step 20");
        Assert.False(Play.Active("Stars1/EarnedStar3"));

        Play.Run("call LevelSelection LevelSelectionSubMenuController.Next");

        Assert.True(Play.Active("LevelPanel2"));
        Assert.False(Play.Active("LevelPanel1"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EpisodesAndLevelPanelsWrapAtBothEnds()
    {
        Play.Fresh();
        // Previous from the first episode wraps to Episode3, and Episode1 slides to +10, the side
        // opposite to a Next.
        Play.Run("open EpisodeSelection", "call EpisodeSelection EpisodeSelectionController.Previous", "step 75");

        Assert.True(Play.Active("Effects3"));
        Assert.Equal(0, Play.Find("Episode3").transform.localPosition.x, 2);
        Assert.Equal(10, Play.Find("Episode1").transform.localPosition.x, 2);

        // Next from the last episode wraps back to Episode1.
        Play.Run("call EpisodeSelection EpisodeSelectionController.Next", "step 75");

        Assert.True(Play.Active("Effects1"));
        Assert.False(Play.Active("Effects3"));

        // Level panels wrap the same way: Previous from panel 1 shows panel 2, and Next brings
        // back panel 1.
        Play.Run("open LevelSelection", "call LevelSelection LevelSelectionSubMenuController.Previous");
        Assert.True(Play.Active("LevelPanel2"));
        Play.Run("call LevelSelection LevelSelectionSubMenuController.Next");
        Assert.True(Play.Active("LevelPanel1"));
        Assert.False(Play.Active("LevelPanel2"));
    }
}
