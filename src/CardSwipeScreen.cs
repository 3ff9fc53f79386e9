using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows big cards one at a time as a copy under cardPosition; swipeable lists can be paged.
/// </summary>
public class CardSwipeScreen : BaseScreen
{
    public Transform cardPosition;

    private List<GameObject> cards = new List<GameObject>();
    private GameObject previousScreen;
    private bool swipeable;
    private int currentIndex;
    private GameObject shownCard;

    /// <summary>
    /// Keeps the cards and shows the first one; callers may pick another with SelectCard.
    /// </summary>
    public void ReceiveCards(List<GameObject> cards, GameObject previousScreen, bool swipeable)
    {
        this.cards = new List<GameObject>(cards);
        this.previousScreen = previousScreen;
        this.swipeable = swipeable;
        SelectCard(0);
    }

    public void SelectCard(int index)
    {
        if (shownCard != null)
            Destroy(shownCard);

        currentIndex = Mathf.Clamp(index, 0, cards.Count - 1);

        // The copy keeps the original's CardText, so it shows the card's title and text.
        shownCard = Instantiate(cards[currentIndex]);
        shownCard.transform.SetParent(cardPosition, false);
        shownCard.transform.localPosition = Vector3.zero;
    }

    public void Next()
    {
        if (!swipeable)
            return;
        SelectCard(currentIndex + 1);
    }

    public void Previous()
    {
        if (!swipeable)
            return;
        SelectCard(currentIndex - 1);
    }

    public void Back()
    {
        gameObject.SetActive(false);
        previousScreen.SetActive(true);
    }
}
