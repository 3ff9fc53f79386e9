using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sets up a hand at the table, deals it and, at its end, pays the winner and opens the vote.
/// </summary>
public class Gameplay : MonoBehaviour
{
    public static Gameplay Instance;

    /// <summary>
    /// Winner's and runner-up's ranks for the vote; isPlayer marks the person's seat.
    /// </summary>
    public static Rank P1Rank;
    public static Rank P2Rank;
    public static bool playerDidWon;

    public List<Player> playerList = new List<Player>();

    [Header("Table")]
    public FlowController flowController;
    public GameObject cardPrefab;
    public float secondsBeforeVoting = 3f;

    /// <summary>
    /// With the mock table each seat keeps its preset Hand and the table these cards.
    /// </summary>
    [Header("Mock Table")]
    public bool useMockTable;
    public List<Card> tableCards = new List<Card>();

    private bool processedWinner;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        foreach (Player p in playerList)
        {
            if (p.isAI)
            {
                p.Money = GlobalConfigs.StartingMoney;
            }
            else
            {
                p.playerName = DatabaseManager.CurrentUser.Name;
                p.characterId = DatabaseManager.CurrentUser.Avatar;
                p.Money = DatabaseManager.CurrentUser.Money;
            }
        }
        GlobalConfigs.CurrentPhase = GamePhase.PreFlop;

        if (!useMockTable)
        {
            Deal();
        }
        foreach (Player p in playerList)
        {
            p.Hand.ForEach(CreateCardObject);
        }
        tableCards.ForEach(CreateCardObject);

        // The AI's hand checks compare against the table through WinVerifier.
        flowController.winVerifier.table = tableCards;
        CardManipulator cardManipulator = flowController.cardManipulator;
        WorldUIController.Instance.SetupWorldUI(playerList);
        cardManipulator.SetupManipulator(tableCards);
        cardManipulator.GiveCardsToPlayers(playerList);

        GameEvents.GameFlow.OnGameStarted.Invoke();
        GameEvents.GameFlow.OnRiverFinished.AddListener(ProcessWinner);

        flowController.PlayRound(playerList);
    }

    void OnDestroy()
    {
        GameEvents.GameFlow.OnRiverFinished.RemoveListener(ProcessWinner);
    }

    /// <summary>
    /// Shuffles a 52-card deck, gives two cards to each seat and five to the table.
    /// </summary>
    private void Deal()
    {
        var deck = new List<Card>();
        for (int s = 0; s < 4; s++)
        {
            for (int c = 0; c < 13; c++)
            {
                deck.Add(new Card((CardType)c, (SuitType)s));
            }
        }
        deck.Shuffle();

        int next = 0;
        foreach (Player p in playerList)
        {
            p.Hand = new List<Card>() { deck[next], deck[next + 1] };
            next += 2;
        }
        tableCards = deck.GetRange(next, 5);
    }

    private void CreateCardObject(Card card)
    {
        card.gameObject = Instantiate(cardPrefab);
        card.gameObject.name = card.ToString();
        card.gameObject.transform.SetParent(transform);
        card.gameObject.transform.position = flowController.cardManipulator.cardOrigin.position;
        flowController.cardManipulator.HideCardImmediately(card);
    }

    /// <summary>
    /// Ends the hand once: stops the betting, gives the pot to the winner, counts the hand for the
    /// user, reveals the cards and, after a pause, opens the vote.
    /// </summary>
    public void ProcessWinner()
    {
        if (processedWinner)
        {
            return;
        }
        processedWinner = true;

        WinVerifier winVerifier = flowController.winVerifier;
        BetController betController = flowController.betController;
        winVerifier.SetPlayerHands(playerList, tableCards);
        WinnerInfo info = winVerifier.GetRealWinner(playerList);
        Debug.Log("Winner: " + info.winner.playerName + " by " + info.wonBy);

        flowController.StopAllCoroutines();
        GameOverlayController.Instance.ToggleAllButtons(false);
        GameOverlayController.Instance.ToggleBlackBar(false);
        GameOverlayController.Instance.ToggleBetOverlay(false);
        betController.FinishRound(playerList);
        info.winner.Money += betController.pot;
        betController.AddToPot(-betController.pot);

        Player person = playerList.Find(x => !x.isAI);
        playerDidWon = info.winner == person;
        User user = DatabaseManager.CurrentUser;
        user.GamesPlayed++;
        if (playerDidWon)
        {
            user.GamesWon++;
        }

        P1Rank = new Rank { Name = info.winner.playerName, avatar = info.winner.characterId, isPlayer = info.winner == person };
        P2Rank = new Rank { Name = info.runnerUp.playerName, avatar = info.runnerUp.characterId, isPlayer = info.runnerUp == person };

        flowController.cardManipulator.RevealAllPlayerCards(playerList);
        GameEvents.GameFlow.OnGameEnded.Invoke();

        var data = new VotingTransitionData()
        {
            winnerName = info.winner.playerName,
            runnerName = info.runnerUp.playerName,
            winnerAvatar = info.winner.characterId,
            runnerAvatar = info.runnerUp.characterId,
            winnerCards = info.winner.bestHand,
            runnerCards = info.runnerUp.bestHand,
            training = flowController.isTraining
        };
        StartCoroutine(GoToVoting(data));
    }

    private IEnumerator GoToVoting(VotingTransitionData data)
    {
        yield return new WaitForSeconds(secondsBeforeVoting);
        ScreenManager.Instance.GoToScreen(Screens.Voting, data);
    }
}
