/// <summary>
/// Holds the menus' PopupController.
/// </summary>
public class MenuManager : Singleton<MenuManager>
{
    public PopupController PopupController;
}
