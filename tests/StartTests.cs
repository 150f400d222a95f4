using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheReadmeExampleRollsTheBallRight()
    {
        Play.Fresh();
        Play.Run("open Game", "step 5");
        float before = Play.Find("RedBall(Clone)").transform.position.x;

        string output = Play.Run("show RedBall(Clone)", "call Hud HudController.RightPressed", "step 50",
            "show RedBall(Clone)", "call Hud HudController.RightReleased", "data");

        Assert.True(Play.Find("RedBall(Clone)").transform.position.x > before);
        // "show" prints the velocity with two decimals. After 50 steps of the right press the ball
        // moves at 3 along x.
        Assert.Contains("velocity (3.00, 0.00)", output);
        Assert.Contains("DataCentre.BallHurtLives = 3", output);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnUnknownCommandOrPathPrintsOneLineAndTheRunGoesOn()
    {
        Play.Fresh();

        string output = Play.Run("# a comment", "fly away", "open Nowhere", "call Hud HudController.Fly", "set DataCentre.Coins many",
            "open Coins");

        // Each bad line prints exactly one line and a "#" line prints nothing. The valid "open
        // Coins" after them still runs.
        Assert.Equal(new[] { "unknown command: fly away", "nothing is named Nowhere", "no HudController.Fly taking 0 arguments",
            "cannot read a value of: set DataCentre.Coins many" }, output.Trim().Split('\n'));
        Assert.True(Play.Find("Coins").activeInHierarchy);
    }

    [Fact]
    public void SetAndCallTakeNumbersPathsAndArrays()
    {
        Play.Fresh();

        // Arrays are comma lists, paths use "/", and string arguments are passed as they stand.
        Play.Run("set DataCentre.unlockBall true,true,false,false,false", "set Hud/LifesLeft UILabel.text hello",
            "call MenuManager PopupController.EnablePopup ThankYou");

        Assert.True(DataCentre.unlockBall[1]);
        Assert.Equal("hello", Play.Get<UILabel>("LifesLeft").text);
        Assert.True(Play.Find("ThankYou").activeSelf);
    }
}
