/*
 * On each enable, resets and hides the card screen, hides the swipe screen, then fills the four
 * suit labels with the current company's names for the Diamond, Spades, Hearts and Clubs keys.
 */
using UnityEngine;
using UnityEngine.UI;

public class MySuitsScreen : MonoBehaviour {
    public Text Diamonds;
    public Text Spades;
    public Text Hearts;
    public Text Clubs;

    public MyCardsScreen cardScreen;
    public CardSwipeScreen swipeScreen;

    public void GoToSuit() {

    }

    void OnEnable() {

        cardScreen.HideAllcards();
        cardScreen.gameObject.SetActive(false);

        swipeScreen.gameObject.SetActive(false);

        Diamonds.text = DatabaseManager.CurrentCompany.Suits["Diamond"];
        Spades.text = DatabaseManager.CurrentCompany.Suits["Spades"];
        Hearts.text = DatabaseManager.CurrentCompany.Suits["Hearts"];
        Clubs.text = DatabaseManager.CurrentCompany.Suits["Clubs"];

    }
}
