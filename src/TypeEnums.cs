/// <summary>
/// Shared game enums and a screen interface; CardType runs from Two as 0 to Ace as 12, so casting
/// to int gives rank order, which the straight checks rely on.
/// </summary>
public enum AIType
{
    None, Agressive, WillFold, Passive, Random
};

public enum CardType
{
    Two, Three, Four, Five, Six, Seven, Eight, Nine, Ten, Jack, Queen, King, Ace
};

[System.Serializable]
public enum GamePhase
{
    None, PreFlop, Flop, Turn, River
};

/// <summary>
/// Declared strongest first, so a lower value is a stronger hand.
/// </summary>
public enum HandType
{
    StraightFlush, Quads, FullHouse, Flush, Straight, Trips, Pair, HighCard
};

public interface IScreen
{
	void OnScreenEnabled ();
}
[System.Serializable]
public enum MoveType
{
    None, Fold, Check, Pay, Bet
};

[System.Serializable]
public enum Screens
{
	None, Menu, Jogar, Treinar, User, MeusNaipes, MeusNaipesCards, Ranking, MaterialEstudo, Voting, CardSwipe, Configs, Tutorial, Login, CharSelect, VideoEstudo, LeituraEstudo, TutMaos, TutRegras, Help
}

public enum SuitType
{
    Heart, Diamond, Club, Spade
};
