/*
 * Forwards a click on this card's collider to MyCardsScreen, along with its suit and value.
 */
using UnityEngine;

public class CardSelector : MonoBehaviour
{
    public SuitType suitType;
    public CardType cardType;

	public void OnMouseDown()
    {
        MyCardsScreen.Instance.SelectCard(suitType, cardType);
    }
}
