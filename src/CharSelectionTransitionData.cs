/// <summary>
/// Tells character selection which screen to return to.
/// </summary>
public class CharSelectionTransitionData : ScreenTransitionData
{
    public Screens previousScreen;

    public CharSelectionTransitionData(Screens previousScreen)
    {
        this.previousScreen = previousScreen;
    }
}
