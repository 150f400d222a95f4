/*
 * Drives the game through the Play harness with text commands (set, open, call, step, touch,
 * close), then checks UI state, saved player data, scheduled notifications and printed output.
 * Every test starts from Play.Fresh so that state from an earlier test cannot leak in. The step
 * counts encode timing: the tests treat 50 steps as one second. So a one-second delay is checked
 * as 49 steps with no effect, followed by a single step that shows it. Most tests end by requiring
 * Host.Errors to be empty.
 */
using System.Linq;
using Notifications;
using UnityEngine;
using Xunit;

public class StatusTests
{
    [Fact]
    public void ClaimingTheDailyGiftSchedulesTheNextAndGivesGemsASecondLater()
    {
        Play.Fresh();
        Play.Run("set DataCentre.DailyGiftisReady true", "open DailyGift");

        Assert.True(Play.Active("GiftIntro"));
        Assert.True(Play.Active("ClaimButton"));
        Assert.False(Play.Active("OkayButton"));

        // Claim plus 49 steps stops one step short of the one-second payout. By then the gift is
        // already marked claimed and the next one is scheduled, but Gems are still 0.
        Play.Run("call DailyGift BTDailyGiftMenuController.Claim", "step 49");

        Assert.False(Play.Active("GiftIntro"));
        Assert.False(Play.Active("ClaimButton"));
        Assert.True(Play.Active("GiftClaim"));
        Assert.False(DataCentre.DailyGiftisReady);
        Assert.NotEqual("", DataCentre.LastGiftingTime);
        Notification next = LocalNotifications.Scheduled.Last();
        // 24 hours plus 5 minutes: 24 × 3,600,000 + 5 × 60,000 = 86,700,000 ms.
        Assert.Equal(24 * 3600000L + 5 * 60000L, next.DelayMilliseconds);
        Assert.Equal("Daily Gift!", next.Title);
        Assert.Equal(0, DataCentre.Gems);
        Assert.False(Play.Active("OkayButton"));

        // The fiftieth step after Claim completes the second and pays between 5 and 20 gems, shown
        // as "+N" in TotalReward.
        Play.Run("step 1");

        Assert.InRange(DataCentre.Gems, 5, 20);
        Assert.Equal("+" + DataCentre.Gems, Play.Text("TotalReward"));
        Assert.True(Play.Active("Gifts"));
        Assert.True(Play.Active("OkayButton"));
        Assert.False(Play.Active("GiftClaim"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StatusLabelsFollowThePlayersData()
    {
        Play.Fresh();
        // A Timer of 125 seconds is expected to read 02:05.
        Play.Run("set DataCentre.Coins 1000", "set DataCentre.Gems 50", "set DataCentre.SelectedBall 0,4,3,2,1",
            "call SessionManager/Ticker TickerController.set_Timer 125");
        foreach (string status in new[] { "Coins", "Gems", "Lives", "LifeTicker", "Music", "Sound", "Login", "MyTeam", "BallUnlock" })
            Play.Run("open " + status);
        // After a single step the coin and gem labels read 20 and 4 rather than 1000 and 50. The
        // full values are only expected after the later 200 steps.
        Play.Run("step 1");

        Assert.Equal("20", Play.Text("Coins"));
        Assert.Equal("4", Play.Text("Gems"));
        Assert.Equal("5", Play.Text("Lives"));
        Assert.False(Play.Active("InfiniteLives"));
        Assert.Equal("02:05", Play.Text("LifeTicker"));
        Assert.True(Play.Active("MusicOn"));
        Assert.False(Play.Active("MusicOff"));
        Assert.True(Play.Active("SoundOn"));
        Assert.True(Play.Active("LoginOn"));
        Assert.False(Play.Active("LoginOff"));
        // SelectedBall 0,4,3,2,1 is expected to put these four sprites on TeamBall1 to TeamBall4,
        // in this order.
        Assert.Equal(new[] { "Stoney", "Piranha", "Aqua", "Flash" },
            new[] { 1, 2, 3, 4 }.Select(i => Play.Get<UISprite>("TeamBall" + i).spriteName));
        Assert.True(Play.Active("FlashLocked"));
        Assert.False(Play.Active("FlashUnlocked"));

        // LiveForever blanks both the lives count and the ticker, and shows the infinite-lives
        // marker instead of a number.
        Play.Run("step 200", "set DataCentre.LiveForever true", "set DataCentre.MusicOn false", "set DataCentre.SoundOn false",
            "set DataCentre.unlockBall true,true,false,false,false", "step 1");

        Assert.Equal("1000", Play.Text("Coins"));
        Assert.Equal("50", Play.Text("Gems"));
        Assert.Equal("", Play.Text("Lives"));
        Assert.True(Play.Active("InfiniteLives"));
        Assert.Equal("", Play.Text("LifeTicker"));
        Assert.True(Play.Active("MusicOff"));
        Assert.False(Play.Active("MusicOn"));
        Assert.True(Play.Active("SoundOff"));
        Assert.True(Play.Active("FlashUnlocked"));
        Assert.False(Play.Active("FlashLocked"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MusicStartsOnceATenthOfASecondAfterItsPlayerIsEnabled()
    {
        Play.Fresh();
        // Four steps after enabling is short of the 0.1 s (5-step) delay, so no Music line appears
        // yet.
        string output = Play.Run("open MusicPlayer", "step 4");
        Assert.DoesNotContain("Music:", output);

        // Step 1 reaches the delay. The close, reopen and 10 further steps must not add a second
        // Music line, so exactly one is expected.
        output = Play.Run("step 1", "close MusicPlayer", "open MusicPlayer", "step 10");
        Assert.Equal(new[] { "Music: MenuMusic" }, output.Split('\n').Where(l => l.StartsWith("Music:")));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NoSoundPlaysWithSoundOffAndNoMusicWithMusicOff()
    {
        Play.Fresh();
        // The ground touch, jump and star pickup happen with both flags off, and none of them may
        // print a Sound or Music line. Gameplay still reacts, as BigSmile shows.
        string output = Play.Run("set DataCentre.SoundOn false", "set DataCentre.MusicOn false", "open MusicPlayer", "open Game",
            "step 10", "touch RedBall(Clone) Level1/Ground", "call Hud HudController.Jump", "touch RedBall(Clone) Level1/Star1");

        Assert.DoesNotContain("Sound:", output);
        Assert.DoesNotContain("Music:", output);
        Assert.True(Play.Active("RedBall(Clone)/BigSmile"));

        // Turning music back on and reopening the player does start the music again within 5
        // steps.
        output = Play.Run("set DataCentre.MusicOn true", "close MusicPlayer", "open MusicPlayer", "step 5");
        Assert.Contains("Music: MenuMusic", output);
    }

    [Fact]
    public void TickerCountsDownEachSecondAndCompletesAtZero()
    {
        Play.Fresh();
        // The listener counts OnCompleted invocations so that each completion can be checked
        // exactly.
        TickerController ticker = Play.Get<TickerController>("SessionManager/Ticker");
        int completed = 0;
        ticker.OnCompleted.AddListener(() => completed++);
        // 62 seconds at 50 steps each makes 3100 steps to zero, so 49 steps leave the timer
        // untouched.
        Play.Run("open LifeTicker", "call SessionManager/Ticker TickerController.set_Timer 62",
            "call SessionManager/Ticker TickerController.StartTicker", "step 49");

        Assert.Equal(62, ticker.Timer);
        Play.Run("step 1");
        Assert.Equal(61, ticker.Timer);
        Play.Run("step 1");
        // 61 seconds reads 01:01.
        Assert.Equal("01:01", Play.Text("LifeTicker"));

        // 50 + 1 + 3048 = 3099 steps, one short of 3100, so Timer is 1 and OnCompleted has not
        // fired yet.
        Play.Run("step 3048");
        Assert.Equal(1, ticker.Timer);
        Assert.Equal(0, completed);
        Play.Run("step 1");
        Assert.Equal(0, ticker.Timer);
        Assert.Equal(1, completed);

        // Starting with Timer already at 0 completes at once, without any step.
        Play.Run("call SessionManager/Ticker TickerController.StartTicker");
        Assert.Equal(2, completed);
        Assert.Empty(Host.Errors);
    }
}
