/*
 * Shows one suit of the current user's cards at a time. Each Select method hides every container
 * and card, activates that suit's container, sets the title from the company's suit names, flips
 * only the cards the user has unlocked, and raises the matching small suit icon to full alpha.
 * allCards is filled once in Start from the four suit lists and is what the hide step resets.
 * ReceiveData picks the suit from transition data, and SelectCard hands one big card to the swipe
 * screen and deactivates this screen.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

public class MyCardsScreen : BaseScreen, IScreen {


    [Header("Texts")]
    public Text title;

    [Header("Cards")]
    public List<GameObject> clubs;
    public List<GameObject> diamonds;
    public List<GameObject> hearts;
    public List<GameObject> spades;

    [Header("Containers")]
    public GameObject clubsContainer;
    public GameObject diamondsContainer;
    public GameObject heartsContainer;
    public GameObject spadesContainer;

    /// <summary>
    /// Static handle set in Awake; with several instances, the last one to wake is kept.
    /// </summary>
    public static MyCardsScreen Instance;

    [Header("Card Swipe")]
    public CardSwipeScreen swipeScreen;

    [Header("Small Cards")]
    public Image heartsSmallCard;
    public Image diamondsSmallCard;
    public Image clubsSmallCard;
    public Image spadesSmallCard;

    /// <summary>
    /// Union of the four suit lists in clubs, diamonds, hearts, spades order, built in Start and
    /// used only to reset card rotations.
    /// </summary>
    private List<GameObject> allCards = new List<GameObject>();

    /// <summary>
    /// Name of the suit shown last, assigned as the final step of each Select method; it reads
    /// Clubs before any selection.
    /// </summary>
    public string selected = "Clubs";

    void Awake() {
        Instance = this;
    }

	void Start () {
        allCards.AddRange(clubs);
        allCards.AddRange(diamonds);
        allCards.AddRange(hearts);
        allCards.AddRange(spades);
        HideAllcards();
    }

    /// <summary>
    /// Dims all four suit icons to half alpha over 0.3 s; each Select method then starts a tween
    /// that raises its own icon back to full alpha.
    /// </summary>
    public void FadeDownAllSmallCards() {
        heartsSmallCard.DOFade(.5f, .3f);
        diamondsSmallCard.DOFade(.5f, .3f);
        clubsSmallCard.DOFade(.5f, .3f);
        spadesSmallCard.DOFade(.5f, .3f);
    }

    
    public void SelectClubs() {
        HideAllContainers();
        HideAllcards();
        clubsContainer.SetActive(true);
        UpdateTitle("Clubs");
        RevealCardsFrom("Clubs", clubs);

        FadeDownAllSmallCards();

        clubsSmallCard.DOFade(1, .3f);

        selected = "Clubs";
    }

    public void SelectDiamonds() {
        HideAllContainers();
        HideAllcards();
        diamondsContainer.SetActive(true);
        // The title lookup uses the key Diamond, the same key MySuitsScreen reads, while the
        // unlock lookup below uses Diamonds.
        UpdateTitle("Diamond");
        RevealCardsFrom("Diamonds", diamonds);

        FadeDownAllSmallCards();

        diamondsSmallCard.DOFade(1, .3f);

        selected = "Diamonds";
    }

    public void SelectHearts() {
        HideAllContainers();
        HideAllcards();
        heartsContainer.SetActive(true);
        UpdateTitle("Hearts");
        RevealCardsFrom("Hearts", hearts);

        FadeDownAllSmallCards();

        heartsSmallCard.DOFade(1, .3f);
        selected = "Hearts";
    }

    public void SelectSpades() {
        HideAllContainers();
        HideAllcards();
        spadesContainer.SetActive(true);
        UpdateTitle("Spades");
        RevealCardsFrom("Spades", spades);

        FadeDownAllSmallCards();

        spadesSmallCard.DOFade(1, .3f);
        selected = "Spades";
    }
    
    /// <summary>
    /// Maps list position to card index: card i of cardList is revealed when the user's unlocked
    /// set for this suit contains i. Example: if CardsUnlocked["Hearts"] holds {0, 3}, hearts[0]
    /// and hearts[3] get their colliders enabled and flip, while the rest stay at the zero rotation
    /// set by HideAllcards. A user with no entry for the suit gets no card revealed.
    /// </summary>
    private void RevealCardsFrom(string set, List<GameObject> cardList) {
        var user = DatabaseManager.CurrentUser;
        if (!user.CardsUnlocked.ContainsKey(set)) {
            return;
        }
        HashSet<int> cards = user.CardsUnlocked[set];
        for (int i = 0; i < cardList.Count; i++) {
            if (cards.Contains(i)) {

                // Only revealed cards get their collider enabled here; locked cards are left as
                // they are.
                BoxCollider col = cardList[i].GetComponent<BoxCollider>();
                col.enabled = true;
                ShowCard(cardList[i]);
            }
            
        }

    }

    /// <summary>
    /// Rotates the card to 180 degrees around Y over 0.7 s after a 0.5 s delay; HideCardImmediately
    /// snaps it back to zero rotation with no tween.
    /// </summary>
    private void ShowCard(GameObject card) {
        card.transform.DOLocalRotate(new Vector3(0, 180, 0), 0.7f).SetDelay(.5f);
    }

    private void HideCardImmediately(GameObject card) {
        card.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }

    public void HideAllcards() {
        allCards.ForEach(HideCardImmediately);
    }

    private void HideAllContainers() {
        clubsContainer.SetActive(false);
        diamondsContainer.SetActive(false);
        heartsContainer.SetActive(false);
        spadesContainer.SetActive(false);
    }

    /// <summary>
    /// Writes the company's display name for the suit key into the title; if no company is loaded,
    /// it logs a warning and leaves the title unchanged.
    /// </summary>
    private void UpdateTitle(string key) {
        if (DatabaseManager.CurrentCompany == null) {
            Debug.LogWarning("CurrentCompany is null");
            return;
        }
        Debug.Log(key);
        title.text = DatabaseManager.CurrentCompany.Suits[key];
    }

    /// <summary>
    /// ScreenManager calls this after activation, so each entry to the screen starts with every
    /// card rotation reset.
    /// </summary>
    public void OnScreenEnabled() {
        HideAllcards();
    }

    public void OnEnable() {
    }

    // public method for selecting a card
    public void SelectCard(SuitType suit, CardType cardType) {
        // The single big card for this suit and type is wrapped in a list because ReceiveCards
        // takes a list. The swipe screen is activated before it receives the card, and this screen
        // is deactivated last.
        GameObject obj = BigCardManager.Instance.GetCard(suit, cardType).gameObject;

        List<GameObject> cards = new List<GameObject>();
        cards.Add(obj);

        swipeScreen.gameObject.SetActive(true);

        swipeScreen.ReceiveCards(cards, gameObject, false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Data must be MyCardsScreenTransitionData; any other type only logs. A suit outside the four
    /// cases does nothing.
    /// </summary>
    public override void ReceiveData(ScreenTransitionData data) {
        MyCardsScreenTransitionData cardData = data as MyCardsScreenTransitionData;
        if (cardData == null) {
            Debug.Log("Something wrong");
            return;
        }
        switch (cardData.suit) {
            case SuitType.Club:
                SelectClubs();
                break;
            case SuitType.Diamond:
                SelectDiamonds();
                break;
            case SuitType.Heart:
                SelectHearts();
                break;
            case SuitType.Spade:
                SelectSpades();
                break;
        }
    }
}
