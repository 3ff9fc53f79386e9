/// <summary>
/// The suit the card screen opens on.
/// </summary>
public class MyCardsScreenTransitionData : ScreenTransitionData
{
    public SuitType suit;
}
