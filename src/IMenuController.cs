using UnityEngine;

/// <summary>
/// Base of the menus. A menu opened with SwitchNextMenu keeps the menu it came from, and gives it
/// focus back when SwitchPreviousMenu closes it.
/// </summary>
public class IMenuController : MonoBehaviour
{
    IMenuController previousMenu;

    public virtual void IsFocus(bool focus)
    {
    }

    public void setPreviousMenu(IMenuController menu)
    {
        previousMenu = menu;
    }

    public void SwitchNextMenu(IMenuController nextMenu)
    {
        IsFocus(false);
        nextMenu.setPreviousMenu(this);
        nextMenu.gameObject.SetActive(true);
    }

    /// <summary>
    /// For a menu's close or resume button.
    /// </summary>
    public void SwitchPreviousMenu()
    {
        gameObject.SetActive(false);
        if (previousMenu != null)
        {
            previousMenu.IsFocus(true);
        }
    }
}
