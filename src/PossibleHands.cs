using UnityEngine;

/// <summary>
/// Display names for hand types. The numbers in the comments follow their own order, not the
/// HandType enum.
/// </summary>
public struct PossibleHands
{

    //0 is nothing
    public static string highCard = "Maior Carta";
    //1 is 2 of a kind
    public static string twoSame = "Par";
    //2 is 3 of a kind
    public static string threeSame = "Trinca";
    //3 is 5 cards in a row
    public static string squence = "Sequência";
    //4 is 5 cards same suit
    public static string flush = "Flush";
    //5 is 4 of a kind
    public static string quads = "Quatro Iguais";

}
