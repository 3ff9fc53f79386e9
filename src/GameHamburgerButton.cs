/*
 * Opens the side menu by toggling the side panel singleton, or logs a warning and does nothing
 * when no instance exists.
 */
using UnityEngine;

public class GameHamburgerButton : MonoBehaviour
{
    public void OpenMenu()
    {
        if (SidePanelController.Instance == null)
        {
            Debug.LogWarning("Something Wrong");
            return;
        }
        SidePanelController.Instance.ToggleSideMenu();
    }
}
