using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lets the user pick an avatar, saves it and returns to the screen that opened this one.
/// </summary>
public class CharacterSelectionScreen : BaseScreen
{
    // Menu until a transition says otherwise.
    private Screens previousScreen = Screens.Menu;

    public override void ReceiveData(ScreenTransitionData data)
    {
        CharSelectionTransitionData charData = data as CharSelectionTransitionData;
        if (charData == null)
        {
            Debug.Log("Something wrong");
            return;
        }
        previousScreen = charData.previousScreen;
    }

    public void SelectCharacter(int id, Image image)
    {
        DatabaseManager.CurrentUser.Avatar = id;
        DatabaseManager.Instance.SaveChangesToCurrentUser();
        ScreenManager.Instance.GoToScreen(previousScreen);
    }
}
