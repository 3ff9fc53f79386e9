/*
 * Animates dealing, the flop, the turn, the river and the final showdown with DOTween, and counts
 * how many table cards are face up. Deal first with GiveCardsToPlayers, store the table cards with
 * SetupManipulator, then call the flop, turn and river methods in that order. Each of those moves
 * cards face down from cardOrigin and flips them after a short delay. AIBehaviour reads
 * RevealedCards to judge the betting stage, and RevealAllPlayerCards resets it to zero after the
 * showdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CardManipulator : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it is null for any code that runs before this component's Start.
    /// </summary>
    public static CardManipulator instance;

    public int RevealedCards; // This is necessary to evaluate how much cards are visible

    /// <summary>
    /// While this is false, RevealCard flips cards without counting them, so the local player's own
    /// two cards never add to RevealedCards.
    /// </summary>
    bool GavePlayersTheCards; //Check if has been dealt

    public List<GameObject> tableCardPositions = new List<GameObject>();

    public Transform cardOrigin;
    List<Card> cachedTableCards;

    void Start()
    {
        instance = this;
        GavePlayersTheCards = false;
    }

    #region Player Cards

    /*
     * Player Cards are every fixed item's card
     */

    //Gives all players the cards they'll be using
    public void GiveCardsToPlayers(List<Player> playerList)
    {
        // The coroutine is started by name, so the method must keep this exact name; the same
        // holds for the other StartCoroutine calls here.
        StartCoroutine("InternalFiveCardsToPlayers", playerList);
    }

    IEnumerator InternalFiveCardsToPlayers(List<Player> playerList)
    {
        GavePlayersTheCards = false;
        yield return new WaitForSeconds(.4f);

        DialogueManager.playDialogue(0);

        // Two passes each deal one card per player, 0.4 s apart; with four players, the first
        // reveal comes about 0.4 + 8 × 0.4 = 3.6 s after the call.
        for (int i = 0; i < playerList.Count; i++)
        {
            var player = playerList[i];
            var cardPositions = player.container.GetComponent<PlayerAvatar>().positions;
            var card = player.Hand[0];

            HideCardImmediately(card);


            card.gameObject.transform.position = cardOrigin.position;
            card.gameObject.transform.DOMove(cardPositions[0].position, .6f);

            // Index 2 is the seat whose cards are scaled up and shown face up, here and in the
            // reveal below.
            if(i == 2) {
                card.gameObject.transform.DOBlendableScaleBy(new Vector3(.6f,.6f,.6f), .6f);
            }

            yield return new WaitForSeconds(0.4f);
        }

        for (int i = 0; i < playerList.Count; i++)
        {
            var player = playerList[i];
            var cardPositions = player.container.GetComponent<PlayerAvatar>().positions;
            var card = player.Hand[1];

            HideCardImmediately(card);


            card.gameObject.transform.position = cardOrigin.position;
            card.gameObject.transform.DOMove(cardPositions[1].position, .6f);

            if (i == 2) {
                card.gameObject.transform.DOBlendableScaleBy(new Vector3(.6f, .6f, .6f), .6f);
            }

            yield return new WaitForSeconds(0.4f);
        }



        playerList[2].Hand.ForEach(x => { RevealCard(x); });

        // Waits 5 s only when the dialogue reports that it played, so counting stays off until
        // that wait ends.
        if (DialogueManager.playDialogue(1)) {
            yield return new WaitForSeconds(5f);
        }

        GavePlayersTheCards = true;
    }

    public void HideCardImmediately(Card card)
    {
        card.gameObject.transform.rotation = Quaternion.Euler(new Vector3(90, 270, 270));
    }

    public void RevealCard(Card card)
    {
        card.gameObject.transform.DORotate(new Vector3(270, 180, 0), 0.2f);


        // Counts only after the deal has finished: the flop brings it to 3, the turn to 4 and the
        // river to 5.
        if (GavePlayersTheCards) {
            RevealedCards++;
        }
    }

    #endregion

    #region Table Cards

    /* 
     * Table Cards aren't fixed items, so the logic used to manipulate
     * them are a little different
     */

    //Keeps the table cards used by the flop, turn and river
    public void SetupManipulator(List<Card> tableCards)
    {
        // Stores the caller's list itself; it needs at least five cards, and tableCardPositions
        // needs at least five slots.
        cachedTableCards = tableCards;
    }

    //Call this on the 'flop' phase
    public void PositionAndShowFlop()
    {
        if (cachedTableCards == null)
            Debug.LogError("Table Cards List empty");

        PositionTableFlop(cachedTableCards);
        StartCoroutine("RevealFlop", cachedTableCards);
    }

    //Call this on the 'turn' phase
    public void PositionAndShowTurn()
    {
        PositionTurn(cachedTableCards);
        StartCoroutine("RevealTurn", cachedTableCards);
    }

    //Call this on the 'river' phase
    public void PositionAndShowRiver()
    {
        PositionRiver(cachedTableCards);
        StartCoroutine("RevealRiver", cachedTableCards);
    }

    void PositionTableFlop(List<Card> tableCards)
    {
        for (int i = 0; i < 3; i++)
        {
            HideCardImmediately(tableCards[i]);
            tableCards[i].gameObject.transform.position = cardOrigin.position;
            Vector3 flop = tableCardPositions[i].transform.position;
            tableCards[i].gameObject.transform.DOMove(flop, 0.2f);
            tableCards[i].gameObject.transform.DOBlendableScaleBy(new Vector3(.15f, .15f, .15f), .2f);
        }
    }

    /// <summary>
    /// The 0.4 s wait lets the 0.2 s move finish before the cards flip.
    /// </summary>
    IEnumerator RevealFlop(List<Card> tableCards)
    {
        yield return new WaitForSeconds(.4f);
        for (int i = 0; i < 3; i++)
        {
            RevealCard(tableCards[i]);
        }
    }

    void PositionTurn(List<Card> tableCards)
    {

        HideCardImmediately(tableCards[3]);
        tableCards[3].gameObject.transform.position = cardOrigin.position;
        Vector3 turn = tableCardPositions[3].transform.position;
        tableCards[3].gameObject.transform.DOMove(turn, 0.2f);
        tableCards[3].gameObject.transform.DOBlendableScaleBy(new Vector3(.15f, .15f, .15f), .2f);
    }

    IEnumerator RevealTurn(List<Card> tableCards)
    {
        yield return new WaitForSeconds(.4f);
        RevealCard(tableCards[3]);
    }

    void PositionRiver(List<Card> tableCards)
    {

        HideCardImmediately(tableCards[4]);
        tableCards[4].gameObject.transform.position = cardOrigin.position;
        Vector3 river = tableCardPositions[4].transform.position;
        tableCards[4].gameObject.transform.DOMove(river, 0.2f);
        tableCards[4].gameObject.transform.DOBlendableScaleBy(new Vector3(.15f, .15f, .15f), .2f);

    }

    IEnumerator RevealRiver(List<Card> tableCards)
    {
        yield return new WaitForSeconds(.4f);
        RevealCard(tableCards[4]);
    }

    #endregion

    #region Game end behaviour
    public void RevealAllPlayerCards(List<Player> playerList)
    {
        StartCoroutine("InternalRevealAllPlayerCards", playerList);
    }

    IEnumerator InternalRevealAllPlayerCards(List<Player> playerList)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            // Seat 2's cards were already shown face up during the deal.
            if(i == 2) {
                // We don't need to reveal the player's card
                continue; 
            }

            var player = playerList[i];
            // Folded players keep their cards hidden; each reveal still increments RevealedCards
            // until the reset below.
            player.Hand.ForEach(x => { if (!player.folded) RevealCard(x);  });
            yield return new WaitForSeconds(.2f);
        }

        // Runs after the last wait, so the counter starts from zero for the next hand.
        RevealedCards = 0;
    }

    #endregion
}
