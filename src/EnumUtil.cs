namespace EnumUtil
{
    /// <summary>
    /// The scripts raise and hear one event under different names, so the names are aliases of four
    /// values: input raised as Input is heard as UserInput or Controls.
    /// </summary>
    public enum EventTye
    {
        Scene = 0,
        System = Scene,

        Input = 1,
        UserInput = Input,
        Controls = Input,
        BallEventTrigger = Input,
        Player = Input,
        GamePlay = Input,

        Enemy = 2,
        Utility = Enemy,
        Bosses = Enemy,

        Level = 3,
        Game = Level,
        Gameplay = Level,
        LevelEventTriggers = Level,
        UnityEvents = Level
    }

    public enum LevelType
    {
        Normal,
        Challenge,
        Boss,
        TimeAttack
    }
}
