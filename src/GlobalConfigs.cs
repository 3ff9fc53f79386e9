/// <summary>
/// Table-wide settings and the phase of the hand being played.
/// </summary>
public static class GlobalConfigs
{
    public static int MinimumBet = 10;
    public static int StartingMoney = 1000;

    // Seconds a turn may last.
    public static float TimeOut = 15f;

    public static GamePhase CurrentPhase;
}
