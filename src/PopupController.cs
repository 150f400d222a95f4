/*
 * Shows a popup by activating the given object; nothing here hides it.
 */
using UnityEngine;

public class PopupController : MonoBehaviour
{
    public void EnablePopup(GameObject popup)
    {
        popup.SetActive(true);
    }
}
