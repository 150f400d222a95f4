/*
 * Tests the ads screens by driving Play's scripted commands and reading log output and each
 * Button's interactable flag. The first test checks that a rewarded video grants a gem only once
 * an ad is loaded. The second checks that the tester's buttons follow which ads are loaded. The
 * third checks that polling requests only empty slots and drops loaded ads while offline. Each
 * test calls Play.Fresh first, and UntilAdsLoaded only has its effect after the screen is opened
 * and one step has run.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests
{
    // Start runs on the first frame and the first poll 10 s later; its ads answer on the next frame.
    const string UntilAdsLoaded = "step 502";

    /// <summary>
    /// Play.Get finds the Button at that path; the tests read true as "this ad can be started now".
    /// </summary>
    static bool Interactable(string path)
    {
        return Play.Get<Button>(path).interactable;
    }

    [Fact]
    public void WatchVideoGrantsAGemOnceARewardedVideoIsLoaded()
    {
        Play.Fresh();
        // Before the first poll has answered, the call must neither grant a gem nor start an ad,
        // and the unavailable panel stays shown.
        string output = Play.Run("open GetGems", "open Video", "step 1", "call GetGems GetGemController.WatchVideo", "step 1");

        Assert.Equal(0, DataCentre.Gems);
        Assert.False(Play.Active("PlusOne"));
        Assert.True(Play.Active("VideoNotAvailable"));
        Assert.DoesNotContain("starts", output);

        // The screen already ran its first step above, so this step count reaches the poll and the
        // frame after it.
        Play.Run(UntilAdsLoaded);
        Assert.True(Play.Active("VideoAvailable"));
        Assert.False(Play.Active("VideoNotAvailable"));

        // One step is enough for the gem and the +1 panel, and spending the loaded video brings
        // VideoNotAvailable back.
        output = Play.Run("call GetGems GetGemController.WatchVideo", "step 1");

        Assert.Contains("Fyber: REWARDED_VIDEO ad starts", output);
        Assert.Equal(1, DataCentre.Gems);
        Assert.True(Play.Active("PlusOne"));
        Assert.True(Play.Active("VideoNotAvailable"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AdsTesterStartsLoadedAdsAndHidingTheBannerFetchesANewOne()
    {
        Play.Fresh();
        // Both show calls come before any ad is loaded, so each reports false and no banner
        // appears.
        string output = Play.Run("open AdsTester", "step 1", "call AdsTester AdsTester.ShowInter", "call AdsTester AdsTester.ShowBannerTop");

        Assert.Contains("Fyber: started for app ExampleAppID", output);
        Assert.Contains("Ad Shown False", output);
        Assert.DoesNotContain("banner shown", output);
        Assert.False(Interactable("InterButton"));

        Play.Run(UntilAdsLoaded);
        foreach (string button in new[] { "InterButton", "RewardButton", "OfferButton", "BannerTopButton", "BannerBottomButton", "BannerHideButton" })
            Assert.True(Interactable(button));

        output = Play.Run("call AdsTester AdsTester.ShowInter", "call AdsTester AdsTester.ShowRewardedVideo",
            "call AdsTester AdsTester.ShowOfferWall", "call AdsTester AdsTester.ShowBannerTop",
            "call AdsTester AdsTester.ShowBannerBottom", "call AdsTester AdsTester.HideBanner", "step 1");

        // Interstitial, rewarded video and offer wall each log a successful show; the two banners
        // log their own positions instead.
        Assert.Equal(3, Regex.Matches(output, "Ad Shown True").Count);
        Assert.Contains("banner shown at the top", output);
        Assert.Contains("banner shown at the bottom", output);
        Assert.Contains("banner destroyed", output);
        // BannerBottomButton is not in this list, so its state after the calls is not checked.
        foreach (string button in new[] { "InterButton", "RewardButton", "OfferButton", "BannerTopButton", "BannerHideButton" })
            Assert.False(Interactable(button));

        // HideBanner destroyed the banner, and the next poll within these 150 steps fills the
        // banner slot again.
        output = Play.Run("step 150");

        Assert.Contains("BANNER ad available", output);
        Assert.True(Interactable("BannerTopButton"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PollsRequestOnlyEmptySlotsAndClearAllWhileOffline()
    {
        Play.Fresh();
        Play.Run("open AdsTester", "step 1", UntilAdsLoaded);

        // Only the interstitial's slot is emptied, so the poll logs a request and exactly one "ad
        // available" line, for that slot.
        string output = Play.Run("call AdsTester AdsTester.ShowInter", "step 150");

        Assert.Contains("Requesting For Ad", output);
        Assert.Single(Regex.Matches(output, "ad available"));
        Assert.Contains("INTERSTITIAL ad available", output);

        // While offline no request is logged and even the loaded rewarded video fails to show, so
        // the poll must have cleared the loaded slots.
        output = Play.Run("net off", "step 150", "call AdsTester AdsTester.ShowRewardedVideo");

        Assert.DoesNotContain("Requesting", output);
        Assert.Contains("Ad Shown False", output);
        foreach (string button in new[] { "InterButton", "RewardButton", "OfferButton", "BannerTopButton" })
            Assert.False(Interactable(button));

        output = Play.Run("net on", "step 151");

        // Four slots were cleared offline, and the first poll after going online refills each one:
        // four "ad available" lines.
        Assert.Equal(4, Regex.Matches(output, "ad available").Count);
        Assert.True(Interactable("RewardButton"));
    }
}
