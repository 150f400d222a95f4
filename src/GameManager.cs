/// <summary>
/// Holds the game's events. The EventManager is made with the object, so it is there before any
/// script's OnEnable subscribes.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public EventManager EventsController = new EventManager();
}
