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
        events.Subscribe(EventTye.UserInput, "Jump", Heard);

        events.Trigger(EventTye.Event1, "Jump");
        events.Trigger(EventTye.Controls, "Jump");
        Assert.Equal(2, heard);

        events.Trigger(EventTye.Event3, "Jump");
        events.Trigger(EventTye.Enemy, "Jump");
        events.Trigger(EventTye.Scene, "Jump");
        events.Trigger(EventTye.Input, "Jumped");
        Assert.Equal(2, heard);
    }

    [Fact]
    public void TheGroupsAreTheFourValues()
    {
        Assert.Equal(new[] { EventTye.Event0, EventTye.Event0 }, new[] { EventTye.Scene, EventTye.System });
        Assert.All(new[] { EventTye.Input, EventTye.UserInput, EventTye.Controls, EventTye.BallEventTrigger, EventTye.Player, EventTye.GamePlay },
            t => Assert.Equal(EventTye.Event1, t));
        Assert.All(new[] { EventTye.Enemy, EventTye.Utility, EventTye.Bosses }, t => Assert.Equal(EventTye.Event2, t));
        Assert.All(new[] { EventTye.Level, EventTye.Game, EventTye.Gameplay, EventTye.LevelEventTriggers, EventTye.UnityEvents },
            t => Assert.Equal(EventTye.Event3, t));
    }

    [Fact]
    public void UnSubscribeWithANewDelegateOfTheSameMethodRemovesIt()
    {
        EventManager events = new EventManager();
        events.Subscribe(EventTye.Event3, "LevelComplete", new EventManager.VoidEvents(Heard));
        events.UnSubscribe(EventTye.Level, "LevelComplete", new EventManager.VoidEvents(Heard));

        events.Trigger(EventTye.Event3, "LevelComplete");

        Assert.Equal(0, heard);
    }

    [Fact]
    public void ATriggerWithNoHandlersDoesNothing()
    {
        EventManager events = new EventManager();
        events.Subscribe(EventTye.Event3, "LevelComplete", Heard);
        events.UnSubscribe(EventTye.Event3, "LevelComplete", Heard);

        events.Trigger(EventTye.Event3, "LevelComplete");
        events.Trigger(EventTye.Event2, "Nothing");

        Assert.Equal(0, heard);
    }
}
