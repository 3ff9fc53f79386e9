/*
 * Pairs a card's value and suit with the scene object that shows it; ToString prints the suit,
 * then the value.
 */
using UnityEngine;

[System.Serializable]
public class Card
{
    public CardType Value;
    public SuitType Suit;
    public GameObject gameObject;

    public Card(CardType cardType, SuitType suitType)
    {
        this.Value = cardType;
        this.Suit = suitType;
    }

    public override string ToString()
    {
        return Suit.ToString() + " " + Value.ToString();
    }

}
