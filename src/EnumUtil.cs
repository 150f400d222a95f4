namespace EnumUtil
{
    /// <summary>
    /// The scripts raise and hear one event under different names, so the names are aliases of four
    /// values: input raised as Event1 is heard as Input, UserInput or Controls.
    /// </summary>
    public enum EventTye
    {
        Event0 = 0,
        Scene = Event0,
        System = Event0,

        Event1 = 1,
        Input = Event1,
        UserInput = Event1,
        Controls = Event1,
        BallEventTrigger = Event1,
        Player = Event1,
        GamePlay = Event1,

        Event2 = 2,
        Enemy = Event2,
        Utility = Event2,
        Bosses = Event2,

        Event3 = 3,
        Level = Event3,
        Game = Event3,
        Gameplay = Event3,
        LevelEventTriggers = Event3,
        UnityEvents = Event3
    }

    public enum LevelType
    {
        Normal,
        Challenge,
        Boss,
        TimeAttack
    }
}
