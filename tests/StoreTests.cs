/*
 * Exercises the store menu through the Play harness: browsing balls with wrap-around at both ends,
 * the stat bars, and trading gems for coins. It also covers app-store purchases, which are either
 * left unpaid or answered paid through AppStore.AnswerPaidInTest, plus the tab toggles and scroll
 * positions. Each test starts from Play.Fresh. Without AnswerPaidInTest(true), purchases are
 * expected to come back unpaid and open NetworkProblem instead of ThankYou.
 */
using Billing;
using UnityEngine;
using Xunit;

public class StoreTests
{
    [Fact]
    public void StoreShowsTheBallsTradesGemsAndAnUnpaidPurchaseOpensNetworkProblem()
    {
        Play.Fresh();
        Play.Run("open StoreMenu");

        Assert.Equal("RedBall", Play.Text("BallName"));
        Assert.Equal("Owned", Play.Text("Price"));
        Assert.True(Play.Active("StoreRedBall"));
        Assert.True(Play.Get<UIToggle>("DonutsTab").value);

        // From RedBall, NextBall moves to Flash, which is not owned and costs 500.
        Play.Run("call StoreMenu StoreMenuController.NextBall", "step 1");

        Assert.Equal("Flash", Play.Text("BallName"));
        Assert.Equal("500", Play.Text("Price"));
        Assert.False(Play.Active("StoreRedBall"));
        // After one step the speed bar has only just begun to fill. 150 more steps bring it to 0.9
        // and the jump bar to 0.6.
        float speed = Play.Get<UISprite>("SpeedBar").fillAmount;
        Assert.InRange(speed, 0.001f, 0.02f);
        Play.Run("step 150");
        Assert.Equal(0.9f, Play.Get<UISprite>("SpeedBar").fillAmount, 4);
        Assert.Equal(0.6f, Play.Get<UISprite>("JumpBar").fillAmount, 4);

        // 30 gems less 20 leaves 10, and 1000 coins are added.
        Play.Run("set DataCentre.Gems 30", "call StoreMenu StoreMenuController.BuyCoins 20 1000");

        Assert.Equal(10, DataCentre.Gems);
        Assert.Equal(1000, DataCentre.Coins);
        Assert.True(Play.Active("ThankYou"));

        // No paid answer is set, so the no-ads purchase is reported unpaid. It leaves NoAds false
        // and its buy button still showing.
        string output = Play.Run("close ThankYou", "call StoreMenu StoreMenuController.BuyConsumable gems_pack",
            "call StoreMenu StoreMenuController.BuyNonConsumable googleplay_noads");

        Assert.Contains("AppStore: googleplay_noads not paid", output);
        Assert.True(Play.Active("NetworkProblem"));
        Assert.False(Play.Active("ThankYou"));
        Assert.False(DataCentre.NoAds);
        Assert.True(Play.Active("NoAdsBuy"));

        Play.Run("call StoreMenu StoreMenuController.OpenNonconsumables");
        Assert.True(Play.Get<UIToggle>("PurchasesTab").value);
        Assert.False(Play.Get<UIToggle>("DonutsTab").value);
        Play.Run("call StoreMenu StoreMenuController.OpenBalls");
        Assert.False(Play.Get<UIToggle>("PurchasesTab").value);
        Assert.False(Play.Get<UIToggle>("DonutsTab").value);

        // After closing, both tabs read off. The currency scroller is expected at localPosition.y
        // −12 and the IAP panel at clipOffset.y 12.
        Play.Run("call StoreMenu StoreMenuController.OpenConsumables", "close StoreMenu");

        Assert.False(Play.Get<UIToggle>("DonutsTab").value);
        Assert.Equal(-12, Play.Find("CurrencyScroller").transform.localPosition.y);
        Assert.Equal(12, Play.Get<UIPanel>("OtherIAPScroller").clipOffset.y);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APaidPurchaseThanksAndANonConsumableSetsItsFlagAndToggle()
    {
        Play.Fresh();
        AppStore.AnswerPaidInTest(true);
        // A paid consumable shows ThankYou but is expected to leave Gems at 0.
        Play.Run("open StoreMenu", "call StoreMenu StoreMenuController.BuyConsumable gems_pack");

        Assert.True(Play.Active("ThankYou"));
        Assert.Equal(0, DataCentre.Gems);

        // A paid non-consumable sets its own flag, swaps Buy for Owned and disables its button.
        // The no-ads item stays buyable.
        Play.Run("close ThankYou", "call StoreMenu StoreMenuController.BuyNonConsumable googleplay_liveforever");

        Assert.True(Play.Active("ThankYou"));
        Assert.False(Play.Active("NetworkProblem"));
        Assert.True(DataCentre.LiveForever);
        Assert.True(Play.Active("LiveForeverOwned"));
        Assert.False(Play.Active("LiveForeverBuy"));
        Assert.False(Play.Get<UIButton>("LiveForever").enabled);
        Assert.True(Play.Active("NoAdsBuy"));
    }

    [Fact]
    public void CoinsCostingAllTheGemsAreBoughtOneGemShortOpensOutOfGems()
    {
        Play.Fresh();
        // 19 gems against a 20-gem price opens OutOfGems and changes neither gems nor coins.
        Play.Run("open StoreMenu", "set DataCentre.Gems 19", "call StoreMenu StoreMenuController.BuyCoins 20 1000");

        Assert.True(Play.Active("OutOfGems"));
        Assert.False(Play.Active("ThankYou"));
        Assert.Equal(19, DataCentre.Gems);
        Assert.Equal(0, DataCentre.Coins);

        // Exactly 20 gems is expected to be enough, spending every gem and leaving 0.
        Play.Run("set DataCentre.Gems 20", "call StoreMenu StoreMenuController.BuyCoins 20 1000");

        Assert.Equal(0, DataCentre.Gems);
        Assert.Equal(1000, DataCentre.Coins);
    }

    [Fact]
    public void StoreBallsWrapAtBothEndsAndAnUnlockedBallShowsOwned()
    {
        Play.Fresh();
        // Only the first and last unlock flags are set. PreviuosBall from RedBall wraps backwards
        // to Stoney, which shows Owned.
        Play.Run("set DataCentre.unlockBall true,false,false,false,true", "open StoreMenu",
            "call StoreMenu StoreMenuController.PreviuosBall");

        Assert.Equal("Stoney", Play.Text("BallName"));
        Assert.Equal("Owned", Play.Text("Price"));
        Assert.True(Play.Active("StoreStoney"));

        Play.Run("call StoreMenu StoreMenuController.PreviuosBall");
        Assert.Equal("Piranha", Play.Text("BallName"));
        Assert.Equal("1500", Play.Text("Price"));

        // Two NextBall calls go from Piranha to Stoney to RedBall, wrapping forward past the end.
        Play.Run("call StoreMenu StoreMenuController.NextBall", "call StoreMenu StoreMenuController.NextBall");
        Assert.Equal("RedBall", Play.Text("BallName"));
        Assert.True(Play.Active("StoreRedBall"));
        Assert.False(Play.Active("StoreStoney"));
    }
}
