/*
 * Runs the vote between two players' final hands. ReceiveData clears the previous round, clones
 * each player's cards into its container through PositionCards, fills names and avatars, restarts
 * the VotingTimer and starts FakeVote on a separate proxy object. The user picks a side with
 * SelectP1 or SelectP2, may zoom into a hand on the CardSwipeScreen, and casts one vote with Vote;
 * didVote then locks all of these. Each vote lights a ball and adds a like to Gameplay.P1Rank or
 * P2Rank, and the fifth vote makes CheckEndOfVoting show the banner, save a rank and the user, and
 * return to the menu after four seconds.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VotingScreen : BaseScreen
{
    [Header("Positioning")]
    public int cardsToPosition;
    public Transform centerPosition;
    public Transform cardContainer;
    public Vector3 cardScale;
    public int cardZPosition;
    /// <summary>
    /// Awake gathers the five lists into transformList; only its first transform of the first list
    /// is used to place cards.
    /// </summary>
    public List<Transform> list1;
    public List<Transform> list2;
    public List<Transform> list3;
    public List<Transform> list4;
    public List<Transform> list5;
    public CardSwipeScreen swipeScreen;

    public List<List<Transform>> transformList = new List<List<Transform>>();

    [Header("Player Avatar Stuff")]
    public Image player2YellowBox;

    public Image player1YellowBox;
    public CanvasGroup player1CanvasGroup;
    public CanvasGroup player2CanvasGroup;
    public Transform player1CardContainer;
    public Transform player2CardContainer;
    public GameObject leftArrow;
    public GameObject rightArrow;
    
    [Header("Player Names and Stuff")]
    public Text winnerName;
    public Text runnersName;
    public Image winnersRoundAvatar;
    public Image runnersRoundAvatar;

    [Header("Faixa Mais Votada")]
    public GameObject faixa;
    public Text faixaWinnerName;
    /// <summary>
    /// 1 or 2, set by SelectP1 or SelectP2; picks the side Vote counts and the name on the banner.
    /// </summary>
    public int playerSelected;
    public Image likeButton;

    public List<GameObject> player1Cards = new List<GameObject>();
    public List<GameObject> player2Cards = new List<GameObject>();

    [Header("Created Cards")]
    public List<GameObject> createdCards = new List<GameObject>();

    public GameObject Dialogue;

    /// <summary>
    /// Set by Vote and cleared in ReceiveData; while set, selection, zoom and voting return early.
    /// </summary>
    private bool didVote;
    public RectTransform player1Button;
    public RectTransform player2Button;
    public List<GameObject> leftBalls;
    public List<GameObject> rightBalls;

    /// <summary>
    /// Votes so far per side; each also indexes the next ball to light, and their sum reaching 5
    /// ends voting.
    /// </summary>
    public int leftIndex;
    public int rightIndex;

    /// <summary>
    /// Holds the object that runs FakeVote; ReceiveData destroys it and makes a new one each round.
    /// </summary>
    private GameObject proxyRoutines;

    private void Awake()
    {
        transformList.Add(list1);
        transformList.Add(list2);
        transformList.Add(list3);
        transformList.Add(list4);
        transformList.Add(list5);
    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// Clones each card model into the container, appends the clones to holder and createdCards,
    /// then resizes both tap buttons.
    /// </summary>
    private void PositionCards(Transform playerContainer, List<GameObject> holder, List<Card> playerCards)
    {
        cardsToPosition = playerCards.Count;
        for (int i = 0; i < cardsToPosition; i++)
        {
            Card c = BigCardManager.Instance.GetCard(playerCards[i].Suit, playerCards[i].Value);
            GameObject x = Instantiate(c.gameObject);
            createdCards.Add(x);
            x.transform.parent = playerContainer;
            x.transform.localScale = cardScale;
            x.transform.position = transformList[0][0].position;
            // Centres the row 400 units apart: with 3 cards x is -400, 0 and 400, all 20 units
            // lower.
            x.transform.localPosition += new Vector3(-(cardsToPosition - 1) * 200 + (i * 400), -20, 0);
            holder.Add(x);
        }
        Debug.Log("n cards " + createdCards.Count);
        // Insets each button by 200 per card fewer than five on each side, e.g. 3 cards give 400
        // and -400, narrowing it by 800; on the first call player2Cards is still empty, so its
        // button keeps the full inset until the second call.
        player1Button.offsetMin = new Vector2((5 - player1Cards.Count) * 200, 300);
        player1Button.offsetMax = new Vector2((5 - player1Cards.Count) * -200, -300);
        player2Button.offsetMin = new Vector2((5 - player2Cards.Count) * 200, 300);
        player2Button.offsetMax = new Vector2((5 - player2Cards.Count) * -200, -300);
    }

    /// <summary>
    /// Highlights player 1, dims player 2 to half alpha, and shows only player 1's cards and the
    /// left arrow.
    /// </summary>
    public void SelectP1()
    {
        if (didVote)
        {
            return;
        }

        player1CanvasGroup.alpha = 1;
        player2CanvasGroup.alpha = 0.5f;
        player1YellowBox.gameObject.SetActive(true);
        player2YellowBox.gameObject.SetActive(false);
        player1CardContainer.gameObject.SetActive(true);
        player2CardContainer.gameObject.SetActive(false);
        leftArrow.SetActive(true);
        rightArrow.SetActive(false);
        playerSelected = 1;
    }

    public void SelectP2()
    {
        if (didVote)
        {
            return;
        }
        player1CanvasGroup.alpha = 0.5f;
        player2CanvasGroup.alpha = 1;
        player1YellowBox.gameObject.SetActive(false);
        player2YellowBox.gameObject.SetActive(true);
        player2CardContainer.gameObject.SetActive(true);
        player1CardContainer.gameObject.SetActive(false);
        leftArrow.SetActive(false);
        rightArrow.SetActive(true);
        playerSelected = 2;
    }

    /// <summary>
    /// Hands player 1's cards to the swipe screen, turns the tap position into a card index and
    /// hides this screen.
    /// </summary>
    public void ZoomInCardsP1()
    {
        if (didVote)
        {
            return;
        }
        swipeScreen.gameObject.SetActive(true);
        swipeScreen.ReceiveCards(player1Cards, gameObject, true);
        Vector2 originalPoint;
        Vector2 cardPos;
        // originalPoint is the screen origin in the button's local space, so subtracting it
        // measures the tap from the screen's left edge.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(player1Button, Vector2.zero, Camera.main ,out originalPoint);
        RectTransformUtility.ScreenPointToLocalPointInRectangle(player1Button, Input.mousePosition, Camera.main, out cardPos);
        // Turns the tap point into a card index, 400 units per card, measured from the button's
        // left edge, inset from the screen's by offsetMin.
        int index = (int)(((-originalPoint.x) + cardPos.x - player1Button.offsetMin.x) / 400f);
        Debug.LogError(((-originalPoint.x) + cardPos.x) / 400f);
        // While this screen is inactive, the scripted votes keep running on the proxy object.
        gameObject.SetActive(false);
        swipeScreen.SelectCard(index);
    }

    public void ZoomInCardsP2()
    {
        if (didVote)
        {
            return;
        }
        swipeScreen.gameObject.SetActive(true);
        swipeScreen.ReceiveCards(player2Cards, gameObject, true);
        Vector2 originalPoint;
        Vector2 cardPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(player2Button, Vector2.zero, Camera.main, out originalPoint);
        RectTransformUtility.ScreenPointToLocalPointInRectangle(player2Button, Input.mousePosition, Camera.main, out cardPos);
        // Integer cast truncates toward zero, e.g. 520 units past the button's edge gives 1.3 and
        // picks card 1.
        int index = (int)(((-originalPoint.x) + cardPos.x - player2Button.offsetMin.x) / 400f);
        Debug.LogError(((-originalPoint.x) + cardPos.x) / 400f);
        gameObject.SetActive(false);
        swipeScreen.SelectCard(index);
    }

    /// <summary>
    /// Casts the user's single vote for the selected side; any playerSelected other than 1 counts
    /// as the right side.
    /// </summary>
    public void Vote()
    {
        if (didVote)
        {
            return;
        }
        didVote = true;
        likeButton.DOFade(0, 1);
        if (playerSelected == 1)
        {
            VoteLeft();
        }
        else
        {
            VoteRight();
        }
    }

    /// <summary>
    /// Leaves for the menu four seconds after voting ends.
    /// </summary>
    private IEnumerator GoBackToMain()
    {
        yield return new WaitForSeconds(4);
        ScreenManager.Instance.GoToScreen(Screens.Menu);
    }

    /// <summary>
    /// Prepares a new round: the resets run before the data check, so bad data still leaves an
    /// empty, unlocked screen with player 1 selected.
    /// </summary>
    public override void ReceiveData(ScreenTransitionData data)
    {
        foreach (var item in createdCards)
        {
            Destroy(item);
        }

        player1Cards.Clear();
        player2Cards.Clear();

        createdCards = new List<GameObject>();
        faixa.SetActive(false);
        // Must clear before SelectP1, which returns early while didVote is set.
        didVote = false;
        GetComponentInChildren<VotingTimer>().StartCountdown();
        likeButton.DOFade(1, .5f);
        player2CardContainer.gameObject.SetActive(false);

        SelectP1();
        // A null or other kind of data logs a warning and stops before cards, names and scripted
        // votes are set up.
        VotingTransitionData gameData = data as VotingTransitionData;
        if (gameData == null)
        {
            Debug.LogWarning("Something wrong here");
            return;
        }

        if (gameData.training)
        {
            Dialogue.SetActive(true);
        }

        PositionCards(player1CardContainer, player1Cards, gameData.winnerCards);
        PositionCards(player2CardContainer, player2Cards, gameData.runnerCards);

        winnerName.text = gameData.winnerName;
        winnersRoundAvatar.sprite = CharactersInfo.GetCharacterImage(gameData.winnerAvatar).ballVersion;
        Debug.LogWarning(CharactersInfo.GetCharacterImage(gameData.winnerAvatar).ballVersion);

        runnersName.text = gameData.runnerName;
        runnersRoundAvatar.sprite = CharactersInfo.GetCharacterImage(gameData.runnerAvatar).ballVersion;
        Debug.LogWarning(CharactersInfo.GetCharacterImage(gameData.runnerAvatar).ballVersion);

        // Resets both counters and hides every ball, so each round's count starts at zero.
        leftIndex = 0;
        rightIndex = 0;

        foreach (var item in leftBalls)
        {
            item.SetActive(false);
        }

        foreach (var item in rightBalls)
        {
            item.SetActive(false);
        }

        // Scripted votes run on a separate object, so they go on while this screen is inactive
        // during zoom; the last round's object goes.
        Destroy(proxyRoutines);
        proxyRoutines = new GameObject("ProxyRoutineObject") ;
        DummyScript ds = proxyRoutines.AddComponent<DummyScript>();
        ds.StartCoroutine(FakeVote());
    }

    /// <summary>
    /// Four scripted votes at 3, 3.7, 5.5 and 6.4 seconds, two per side; only with the user's vote
    /// does the total reach 5.
    /// </summary>
    private IEnumerator FakeVote()
    {
        yield return new WaitForSeconds(3);
        VoteRight();
        yield return new WaitForSeconds(.7f);
        VoteLeft();
        yield return new WaitForSeconds(1.8f);
        VoteLeft();
        yield return new WaitForSeconds(.9f);
        VoteRight();
    }

    /// <summary>
    /// Lights the ball at rightIndex, then counts a like for Gameplay.P2Rank; in a round Vote and
    /// FakeVote together call this up to three times, so rightBalls needs that many entries.
    /// </summary>
    public void VoteRight()
    {
        rightBalls[rightIndex].SetActive(true);
        rightIndex++;
        Gameplay.P2Rank.Likes++;
        CheckEndOfVoting();
    }

    public void VoteLeft()
    {
        leftBalls[leftIndex].SetActive(true);
        leftIndex++;
        Gameplay.P1Rank.Likes++;
        CheckEndOfVoting();
    }

    /// <summary>
    /// Acts only when the two counts sum to exactly 5; any later vote gives 6 or more and does
    /// nothing here.
    /// </summary>
    public void CheckEndOfVoting()
    {
        if (leftIndex + rightIndex == 5)
        {
            // The banner names the side the user selected, not the side with more votes.
            string winnerPlayer = playerSelected == 1 ? winnerName.text : runnersName.text;
            faixaWinnerName.text = winnerPlayer;
            faixa.SetActive(true);

            // The new rank starts from the current user's email, name, money, received likes and
            // avatar.
            Rank nextRank = new Rank { ID = DatabaseManager.CurrentUser.Email, Name = DatabaseManager.CurrentUser.Name, Points = DatabaseManager.CurrentUser.Money,
                Likes = DatabaseManager.CurrentUser.ReceivedLikes, avatar = DatabaseManager.CurrentUser.Avatar};

            for (int i = 0; i < Gameplay.Instance.playerList[2].bestHand.Count; i++)
            {
                // The key is the suit's string plus "s", so CardsUsed needs a list for each such
                // key.
                string cardSuit = Gameplay.Instance.playerList[2].bestHand[i].Suit + "s";
                nextRank.CardsUsed[cardSuit].Add((int)Gameplay.Instance.playerList[2].bestHand[i].Value);
            }

            // Likes of each side flagged isPlayer are added to the rank and written back to the
            // user's received likes.
            if(Gameplay.P1Rank.isPlayer)
            {
                nextRank.Likes += Gameplay.P1Rank.Likes;
                DatabaseManager.CurrentUser.ReceivedLikes = nextRank.Likes;
            }

            if (Gameplay.P2Rank.isPlayer)
            {
                nextRank.Likes += Gameplay.P2Rank.Likes;
                DatabaseManager.CurrentUser.ReceivedLikes = nextRank.Likes;
            }
            // The rank is saved before the win bonus below, so it leaves out those 3 likes.
            DatabaseManager.Instance.SaveNewHighScore(nextRank);
            DatabaseManager.Instance.SaveChangesToCurrentUser();

            StartCoroutine(GoBackToMain());

            // A win adds 3 received likes, stored by the second save just after.
            if (Gameplay.playerDidWon)
                DatabaseManager.CurrentUser.ReceivedLikes += 3;


            DatabaseManager.Instance.SaveChangesToCurrentUser();
        }
    }
}
