/*
 * Tests EventManager on its own, with no scene: a handler is keyed by an EventTye group and an
 * event name, and several EventTye names share one value. Heard counts its calls in the heard
 * field; xunit makes a new instance for each test, so the count starts at 0 each time.
 */
using EnumUtil;
using Xunit;

public class EventManagerTests
{
    int heard;

    void Heard()
    {
        heard++;
    }

    [Fact]
    public void AHandlerHearsItsEventUnderEveryNameOfItsGroupAndNoOther()
    {
        EventManager events = new EventManager();
        // UserInput, Input and Controls all have the value 1, so subscribing under one name is
        // subscribing under all three.
        events.Subscribe(EventTye.UserInput, "Jump", Heard);

        // Two triggers under the other two names reach the handler, making 2.
        events.Trigger(EventTye.Input, "Jump");
        events.Trigger(EventTye.Controls, "Jump");
        Assert.Equal(2, heard);

        // Other groups with the same name, and the same group with another name, reach nothing:
        // the count stays 2.
        events.Trigger(EventTye.Level, "Jump");
        events.Trigger(EventTye.Enemy, "Jump");
        events.Trigger(EventTye.Scene, "Jump");
        events.Trigger(EventTye.Input, "Jumped");
        Assert.Equal(2, heard);
    }

    [Fact]
    public void TheGroupsAreTheFourValues()
    {
        // Enum members with the same value are aliases; the listed names fall into the four values
        // 0 to 3.
        Assert.All(new[] { EventTye.Scene, EventTye.System }, t => Assert.Equal(0, (int)t));
        Assert.All(new[] { EventTye.Input, EventTye.UserInput, EventTye.Controls, EventTye.BallEventTrigger, EventTye.Player, EventTye.GamePlay },
            t => Assert.Equal(1, (int)t));
        Assert.All(new[] { EventTye.Enemy, EventTye.Utility, EventTye.Bosses }, t => Assert.Equal(2, (int)t));
        Assert.All(new[] { EventTye.Level, EventTye.Game, EventTye.Gameplay, EventTye.LevelEventTriggers, EventTye.UnityEvents },
            t => Assert.Equal(3, (int)t));
    }

    [Fact]
    public void UnSubscribeWithANewDelegateOfTheSameMethodRemovesIt()
    {
        EventManager events = new EventManager();
        // Delegates to the same method on the same target are equal, so a separately built
        // VoidEvents removes the first.
        events.Subscribe(EventTye.Level, "LevelComplete", new EventManager.VoidEvents(Heard));
        events.UnSubscribe(EventTye.Level, "LevelComplete", new EventManager.VoidEvents(Heard));

        events.Trigger(EventTye.Level, "LevelComplete");

        Assert.Equal(0, heard);
    }

    [Fact]
    public void ATriggerWithNoHandlersDoesNothing()
    {
        EventManager events = new EventManager();
        events.Subscribe(EventTye.Level, "LevelComplete", Heard);
        events.UnSubscribe(EventTye.Level, "LevelComplete", Heard);

        // Triggering a name whose only handler was removed, and a name never subscribed, must not
        // throw or call anything.
        events.Trigger(EventTye.Level, "LevelComplete");
        events.Trigger(EventTye.Enemy, "Nothing");

        Assert.Equal(0, heard);
    }
}
