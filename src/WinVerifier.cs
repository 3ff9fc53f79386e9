/*
 * Ranks poker hands from each player's hole cards plus the shared table cards, then picks a winner
 * and a runner-up. SetPlayerHands must run first: it stores the table, which the hand checks read,
 * fills each player's handData with one entry per combination found, strongest category first, and
 * puts the strongest combination's cards in bestHand. GetRealWinner drops folded players and runs
 * GetWinner twice, once for the winner and once without them for the runner-up. GetWinner knocks
 * players out through Challange, which compares one hand category at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


[Serializable]
public class HandData
{
    public HandType handType;
    public List<Card> cards;
    public HandData(HandType type, List<Card> cards)
    {
        this.handType = type;
        this.cards = cards;
    }

}

/// <summary>
/// Result of GetRealWinner; runnerUp equals winner when no other unfolded player exists, and wonBy
/// holds the label shown for the win.
/// </summary>
public class WinnerInfo
{
    public Player winner;
    public Player runnerUp = null;
    public string wonBy;
}

public class WinVerifier : MonoBehaviour
{

    /// <summary>
    /// Set in Start, so it stays null until this component has started.
    /// </summary>
    public static WinVerifier instance;

    /// <summary>
    /// Working list, replaced on each SetPlayerHands or GetRealWinner call and shrunk as GetWinner
    /// removes players.
    /// </summary>
    public List<Player> contestants = new List<Player>();
    /// <summary>
    /// Board cards read by the hand checks; SetPlayerHands assigns it before running them.
    /// </summary>
    public List<Card> table;
    public string lastEliminatedBy;

    /// <summary>
    /// Singular labels per hand type, used for wonBy when the winner holds one combination of the
    /// top type.
    /// </summary>
    public Dictionary<HandType, string> victoryReasonDict = new Dictionary<HandType, string>()
    {
        { HandType.StraightFlush, "Straigh Flush"},
        { HandType.Quads, "Quatro Iguais"},
        { HandType.FullHouse, "Full House"},
        { HandType.Flush, "Flush"},
        { HandType.Straight, "Sequência"},
        { HandType.Trips, "Trinca" },
        { HandType.Pair, "Par"},
        { HandType.HighCard, "Carta Mais Alta"}
    };

    /// <summary>
    /// Plural labels, used when the winner holds two combinations of the top type, so two Pair
    /// entries read "2 Pares".
    /// </summary>
    public Dictionary<HandType, string> victoryPluralReasonDict = new Dictionary<HandType, string>()
    {
        { HandType.StraightFlush, "Straigh Flush"},
        { HandType.Quads, "Quatro Iguais"},
        { HandType.FullHouse, "Full House"},
        { HandType.Flush, "Flush"},
        { HandType.Straight, "Sequências"},
        { HandType.Trips, "Trincas" },
        { HandType.Pair, "Pares"},
        { HandType.HighCard, "Carta Mais Alta"}
    };

    void Start()
    {
        instance = this;
    }
    /// <summary>
    /// Expects each player's bestHand and handData to start empty: the checks run strongest to
    /// weakest, each appending any match to handData, while SetPlayerHand copies cards into
    /// bestHand only while it is still empty, so bestHand ends up with the strongest match.
    /// </summary>
    public void SetPlayerHands(List<Player> playerList, List<Card> tableCards)
    {

        // A copy, so removals from contestants leave the caller's list untouched.
        contestants = new List<Player>(playerList);
        table = tableCards;

        for (int i = 0; i < contestants.Count; i++)
        {
            Player player = contestants[i];
            // Shared by all checks for this player: matches are appended to it and HasFullHouse
            // clears it first, which is why SetPlayerHand copies it card by card.
            List<Card> cardsOfTheHand = new List<Card>();

            if (HasStraightFlush(player, cardsOfTheHand))
                SetPlayerHand(player, cardsOfTheHand);

            // Every check still runs after a match, so a full house also leaves Trips and Pair
            // entries further down handData.
            if (HasQuads(player, cardsOfTheHand))
                SetPlayerHand(player, cardsOfTheHand);

            if (HasFullHouse(player, cardsOfTheHand))
                SetPlayerHand(player, cardsOfTheHand);

            if (HasFlush(player, cardsOfTheHand))
                SetPlayerHand(player, cardsOfTheHand);

            if (HasStraight(player, cardsOfTheHand))
                SetPlayerHand(player, cardsOfTheHand);

            if (HasTrips(player, cardsOfTheHand))
                SetPlayerHand(player, cardsOfTheHand);

            if (HasPair(player, cardsOfTheHand))
                SetPlayerHand(player, cardsOfTheHand);


            // Board and hole cards together, used for the high-card entry.
            List<Card> cardList = new List<Card>();
            cardList.AddRange(tableCards);
            cardList.AddRange(player.Hand);

            // No combination found: bestHand gets the single highest card after the descending
            // sort, and the HighCard entry shares that same list object.
            if (player.bestHand.Count == 0)
            {
                cardList.Sort((a, b) => b.Value.CompareTo(a.Value));
                player.bestHand.Add(cardList.First());
                player.handData.Add(new HandData(HandType.HighCard, player.bestHand));

            }
            else
            {

                // Otherwise the HighCard entry holds every card outside the strongest combination;
                // with seven cards and a pair of Kings, the other five become kickers.
                var distinctCards = player.handData[0].cards.Distinct();
                List<Card> remainingCards = cardList.FindAll(x => !distinctCards.Contains(x));
                player.handData.Add(new HandData(HandType.HighCard, remainingCards));
            }
        }

    }

    /// <summary>
    /// Mutates the list it is given: the first player becomes the contender and is removed, then
    /// each challenger is tested category by category from StraightFlush down to Pair. A decided
    /// comparison removes the challenger, possibly making it the new contender, and sets i to -1,
    /// which the loop increment turns into 0, so the scan restarts over the shrunken list; the last
    /// contender standing is returned.
    /// </summary>
    Player GetWinner(List<Player> contestants)
    {

        contestants.TrimExcess();

        Player firstContender = contestants[0];

        contestants.Remove(firstContender);

        //Randomizes the order of the other contestants so the result is not always the same whith the same amount of players
        contestants.Shuffle();

        Player challenger = null;

        //Comparações ocorrem da esquerda pra direita com o jogador mais à esquerda contra todo mundo à direita

        for (int i = 0; i < contestants.Count; i++)
        {
            challenger = contestants[i];

            //-------------- Looks for hand with straight flush (sequence of same suit)

            if (Challange(firstContender, challenger, ref contestants, HandType.StraightFlush, ref firstContender))
                i = -1;
            //-------------- Looks for hand with Quads (4 same value card)

            else if (Challange(firstContender, challenger, ref contestants, HandType.Quads, ref firstContender))
                i = -1;

            //-------------- Looks for hand with Full House (3x2 same value card)

            else if (Challange(firstContender, challenger, ref contestants, HandType.FullHouse, ref firstContender))
                i = -1;

            //-------------- Looks for hand with Flush (5 same suite)

            else if (Challange(firstContender, challenger, ref contestants, HandType.Flush, ref firstContender))
                i = -1;

            //-------------- Looks for hand with Straight (5 cards in sequence)

            else if (Challange(firstContender, challenger, ref contestants, HandType.Straight, ref firstContender))
                i = -1;

            //-------------- Looks for hand with Trips (3x1 same value card)

            else if (Challange(firstContender, challenger, ref contestants, HandType.Trips, ref firstContender))
                i = -1;

            //-------------- Looks for hand with Pairs (2 same value card)

            else if (Challange(firstContender, challenger, ref contestants, HandType.Pair, ref firstContender))
                i = -1;

            //-------------- Compares the highest hand card between players
            else
            {
                // Every category tied, so only the higher top hole card decides; equal top cards
                // make GetHighestHand return null, neither branch runs, the contender is kept and
                // the loop moves to the next challenger.
                Player temp = GetHighestHand(firstContender, challenger);


                if (temp == firstContender)
                {
                    contestants.Remove(challenger);
                    i = -1;
                }
                else if (temp == challenger)
                {
                    contestants.Remove(firstContender);
                    firstContender = challenger;
                    i = -1;
                }

            }

        }

        // With one player passed in the loop never runs and that player is returned; at least one
        // player is required for contestants[0].
        return firstContender;

    }

    //
    // Declares current winner and runner up
    //
    public WinnerInfo GetRealWinner(List<Player> playerList)
    {
        // A copy, so the folded filter and GetWinner's removals leave playerList untouched.
        contestants = new List<Player>(playerList);

        Player winnerPlayer = null, concurrentPlayer = null;

        for (int i = 0; i < contestants.Count; i++)
        {
            // Removing shifts later items, so i is reset to -1 and the scan restarts from the
            // first player.
            if(contestants[i].folded)
            {
                contestants.Remove(contestants[i]);
                i = -1;
            }
        }
        // Needs at least one unfolded player; with exactly one, the else branch makes that player
        // both winner and runner-up.
        if (contestants.Count > 1)
        {

            winnerPlayer = GetWinner(contestants);
            contestants.Remove(winnerPlayer);  

            // Rebuilt from playerList because GetWinner consumed the working list; the runner-up
            // is the winner among everyone else still in.
            contestants = new List<Player>(playerList);
            contestants.Remove(winnerPlayer);

            for (int i = 0; i < contestants.Count; i++)
            {
                if (contestants[i].folded)
                {
                    contestants.Remove(contestants[i]);
                    i = -1;
                }
            }
            concurrentPlayer = GetWinner(contestants);
        }
        else
        {
            winnerPlayer = contestants[0];
            concurrentPlayer = winnerPlayer;
        }

        // When both searches gave the same player, the first other unfolded player in playerList
        // order becomes runner-up.
        if(winnerPlayer == concurrentPlayer)
        {
            foreach(Player player in playerList)
            {
                if (player.folded || player == winnerPlayer)
                    continue;

                concurrentPlayer = player;

                break;
            }
        }

        if (concurrentPlayer == null)
            concurrentPlayer = winnerPlayer;

        // Counts entries of the top category; HasRepeatingCards records at most two per type, so
        // two pairs make amount 2 and wonHow "2 Pares".
        HandType topHandType = winnerPlayer.handData[0].handType;
        int amount = 0;
        foreach(var handType in winnerPlayer.handData.FindAll(x => x.handType == topHandType))
        {
            amount++;
        }

        string wonHow = victoryReasonDict[winnerPlayer.handData[0].handType];
        if (amount > 1)
        {
            wonHow = Mathf.Clamp(amount, 0, 2).ToString() + " " + victoryPluralReasonDict[winnerPlayer.handData[0].handType];
        }

        // When no bestHand card is one of the winner's own hole cards, bestHand is replaced by the
        // higher hole card.
        bool noHoleCardInBestHand = true;
        for (int i = 0; i < winnerPlayer.bestHand.Count; i++)
        {
            for (int j = 0; j < winnerPlayer.Hand.Count; j++)
            {
                if (winnerPlayer.bestHand[i] == winnerPlayer.Hand[j])
                {
                    noHoleCardInBestHand = false;
                    break;
                }
            }
        }
      
        // High-card wins likewise show only the winner's better hole card; with equal values
        // Hand[1] is taken, and Hand must hold at least two cards.
        if (topHandType == HandType.HighCard || noHoleCardInBestHand)
        {
            winnerPlayer.bestHand.Clear();

            if (winnerPlayer.Hand[0].Value > winnerPlayer.Hand[1].Value)
                winnerPlayer.bestHand.Add(winnerPlayer.Hand[0]);
            else
                winnerPlayer.bestHand.Add(winnerPlayer.Hand[1]);
        }

        // Same reduction for the runner-up's bestHand.
        noHoleCardInBestHand = true;
        for (int i = 0; i < concurrentPlayer.bestHand.Count; i++)
        {
            for (int j = 0; j < concurrentPlayer.Hand.Count; j++)
            {
                if (concurrentPlayer.bestHand[i] == concurrentPlayer.Hand[j])
                {
                    noHoleCardInBestHand = false;
                    break;
                }
            }
        }

        if (concurrentPlayer.handData[0].handType == HandType.HighCard || noHoleCardInBestHand)
        {
            concurrentPlayer.bestHand.Clear();

            if (concurrentPlayer.Hand[0].Value > concurrentPlayer.Hand[1].Value)
                concurrentPlayer.bestHand.Add(concurrentPlayer.Hand[0]);
            else
                concurrentPlayer.bestHand.Add(concurrentPlayer.Hand[1]);
        }
        winnerPlayer.bestHand = winnerPlayer.bestHand.Distinct().ToList();
        concurrentPlayer.bestHand = concurrentPlayer.bestHand.Distinct().ToList();

        WinnerInfo wi = new WinnerInfo()
        {
            winner = winnerPlayer,
            runnerUp = concurrentPlayer,
            wonBy = wonHow
        };

        // A one-card bestHand replaces the label with "Highest Card" even when handData named a
        // stronger type, as with a pair made wholly from the board.
        if (winnerPlayer.bestHand.Count == 1)
            wi.wonBy = "Highest Card";

        return wi;

    }


    /// <summary>
    /// Decides one category between the contender and a challenger. More entries of handType wins
    /// outright, so two pairs beat one; with equal counts the entries' cards[0] values are summed
    /// by index, so Kings (11) against Queens (10) goes to the Kings. A decision removes the
    /// challenger from contestants and, if the challenger won, also makes it nextContestant; equal
    /// counts and sums, including both having none, return false so the caller tries the next
    /// category.
    /// </summary>
    public bool Challange(Player first, Player second, ref List<Player> contestants, HandType handType , ref Player nextContestant)
    {
        var firstH = first.handData.FindAll(x => x.handType == handType);
        var secondH = second.handData.FindAll(x => x.handType == handType);
        if (firstH.Count < secondH.Count)
        {
            nextContestant = second;
            contestants.Remove(second);
            return true;
        }
        else if (firstH.Count > secondH.Count)
        {
            contestants.Remove(second);
            return true;
        }
        else if (firstH.Count == secondH.Count)
        {
            int highest1 = 0, highest2 = 0;
            for (int i = 0; i < firstH.Count; i++)
            {
                highest1 += (int)firstH[i].cards[0].Value;
                highest2 += (int)secondH[i].cards[0].Value;
            }
            if (highest1 > highest2) {
                contestants.Remove(second);
                return true;
            }
            else if (highest1 < highest2)
            {
                nextContestant = second;
                contestants.Remove(second);
                return true;
            }
        }


        return false;
    }
    int GetHighestFromCombo(List<HandData> list)
    {
        return list.Max(x => x.cards.Max(y => (int)y.Value));
    }

    /// <summary>
    /// Copies card by card, so bestHand never shares the caller's list, which later checks clear
    /// and extend.
    /// </summary>
    void SetPlayerHand(Player player, List<Card> cards)
    {
        if (player.bestHand.Count == 0)
        {
            foreach (Card card in cards)
            {
                player.bestHand.Add(card);
            }
        }
    }
    /// <summary>
    /// Splits board and hand into same-value groups, highest value first, then needs a group of
    /// exactly three plus another group of two or more. Example: K K K 5 5 5 2 gives groups KKK,
    /// 555 and 2, and records K K K 5 5.
    /// </summary>
    public bool HasFullHouse(Player player, List<Card> cards)
    {

        // Discards matches left by earlier checks; SetPlayerHand has already copied any it needed.
        cards.Clear();

        List<Card> combinedCards = new List<Card>(player.Hand);
        combinedCards.AddRange(table);

        combinedCards = combinedCards.OrderByDescending(x => x.Value).ToList();

        //
        // Separar os jogadores em cartas repetidas
        //

        List<List<Card>> repeatedCardsGroups = new List<List<Card>>();

        // Each pass takes every card equal to the highest remaining value, so groups come out in
        // descending order.
        while (combinedCards.Count > 0)
        {
            List<Card> temp = combinedCards.FindAll(x => x.Value == combinedCards[0].Value);

            for (int i = 0; i < temp.Count; i++)
            {
                combinedCards.Remove(temp[i]);
            }

            repeatedCardsGroups.Add(temp);
        }

        //
        // Procurar por uma trinca ou dois pares
        //
        //Procura três repetidos
        List<Card> trips = new List<Card>();

        // Only groups of exactly 3 count as trips, and the highest such group is used.
        for (int i = 0; i < repeatedCardsGroups.Count; i++)
        {
            if (repeatedCardsGroups[i].Count == 3)
            {
                trips.AddRange(repeatedCardsGroups[i]);
                // Removing the triple keeps the pair search below from picking the same group
                // again.
                repeatedCardsGroups.RemoveAt(i);
                break;
            }
        }
        //Procura fulll house
        List<Card> fullHouse = new List<Card>();

        // The highest remaining pair, or two cards of a second triple, complete the full house.
        for (int i = 0; i < repeatedCardsGroups.Count; i++)
        {
            if (repeatedCardsGroups[i].Count >= 2)
            {
                fullHouse.AddRange(repeatedCardsGroups[i].Take(2));
                repeatedCardsGroups.RemoveAt(i);
                break;
            }

        }
        if (trips.Count == 3 && fullHouse.Count == 2)
        {
            cards.AddRange(trips);
            cards.AddRange(fullHouse);
            // ToList stores a copy, so cards later checks append to the shared list stay out of
            // this entry.
            player.handData.Add(new HandData(HandType.FullHouse, cards.ToList()));
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Group sizes must match exactly, so four of a kind is not also reported as trips or a pair.
    /// </summary>
    public bool HasQuads(Player player, List<Card> cards)
    {
        return HasRepeatingCards(player, cards, 4, HandType.Quads);
    }
    public bool HasTrips(Player player, List<Card> cards)
    {
        return HasRepeatingCards(player, cards, 3, HandType.Trips);
    }

    public bool HasPair(Player player, List<Card> cards)
    {
        return HasRepeatingCards(player, cards, 2, HandType.Pair);
    }
    public bool HasRepeatingCards(Player player, int MinReps)
    {

        int repCount1 = 0, repCount2 = 0, repCount3 = 0;

        for (int i = 0; i < player.Hand.Count; i++)
        {
            int t = 0;
            for (int j = 0; j < table.Count; j++)
            {

                if (player.Hand[i].Value == table[j].Value)
                    t++;
            }

            if (t == 1)
                repCount1++;

            if (t == 2)
                repCount2++;

            if (t == 3)
                repCount3++;
        }

        if (MinReps >= 2)
            if (repCount1 > 0)
                return true;

        if (MinReps >= 3)
            if (repCount2 > 0)
                return true;

        if (MinReps >= 4)
            if (repCount3 > 0)
                return true;

        return false;

    }

    public bool HasFlush(Player player)
    {
        List<Card> combinedCards = new List<Card>(player.Hand);
        combinedCards.AddRange(table);

        var myGroups = combinedCards.GroupBy(x => x.Suit).Where(x => x.Count() >= 5);

        return myGroups.Count() > 0;
    }

    /// <summary>
    /// Sorts ascending and grows a run of consecutive values, restarting at a gap; an Ace is placed
    /// before the lowest card when a Two is present, so 2 3 4 5 K A builds A 2 3 4 5.
    /// </summary>
    public bool HasStraight(Player player, List<Card> cards)
    {
        List<Card> combinedCards = new List<Card>(player.Hand);
        combinedCards.AddRange(table);

        combinedCards = combinedCards.OrderBy(x => x.Value).ToList();
        List<Card>aceCheck = new List<Card>();
		if (combinedCards [combinedCards.Count - 1].Value == CardType.Ace) {
			for (int i = 0; i < combinedCards.Count; i++) {
				if (combinedCards [i].Value == CardType.Two) {
					aceCheck.Add (combinedCards [combinedCards.Count - 1]);
					break;
				}
			}
			aceCheck.Add (combinedCards [0]);
		} else
			aceCheck.Add (combinedCards[0]);
		for (int i = 0; i < combinedCards.Count-1; i++) 
		{
			// Equal values leave the run unbroken, so a pair inside a straight does not reset it.
			if ((int)combinedCards [i + 1].Value - (int)combinedCards [i].Value == 0)
				continue;

			if ((int)combinedCards [i + 1].Value - (int)combinedCards [i].Value == 1) {
				aceCheck.Add (combinedCards [i + 1]);
			} else if (aceCheck.Count <= 4) {
				aceCheck.Clear();
				aceCheck.Add (combinedCards [i + 1]);
			}
			if (aceCheck.Count == 5)
				break;
		}
		if (aceCheck.Count < 5)
			return false;
		// Highest card first, as Challange compares it; A-2-3-4-5 then starts with the Five.
		aceCheck.Reverse();
		player.handData.Add (new HandData(HandType.Straight, aceCheck));
		cards.AddRange (aceCheck);
		return true;
    }
    /// <summary>
    /// Only groups of exactly reps cards count. At most two groups are recorded, the highest,
    /// because the loop breaks after the second. Example: three pairs yield two Pair entries.
    /// </summary>
    public bool HasRepeatingCards(Player player, List<Card> cards, int reps, HandType handType)
    {

		List<Card> combinedCards = new List<Card>(player.Hand);
        combinedCards.AddRange(table);

        // Example with reps 2: K K 8 8 3 3 Q records K K then 8 8 and appends all four cards, so
        // bestHand for two pair holds both pairs.
        var myGroups = combinedCards.GroupBy(x => x.Value).Where(x => x.Count() == reps).OrderByDescending(x => x.Key);
        if (myGroups.Count() == 0)
            return false;

        int t = 0;
        foreach (var group in myGroups)
        {
            player.handData.Add(new HandData(handType ,group.ToList()));
            foreach (Card card in group)
            {
                cards.Add(card);
            }
            t++;

            if (t > 1)
                break;
        }
        return true;
    }

    bool HasFlush(Player player, List<Card> list)
    {
        List<Card> combinedCards = new List<Card>(player.Hand);
        combinedCards.AddRange(table);

        // A suit with five or more cards counts; its five highest are recorded, highest first.
        var myGroups = combinedCards.GroupBy(x => x.Suit).Where(x => x.Count() >= 5);


        if (myGroups.Count() == 0)
            return false;

        // With seven cards only one suit can reach five, so First takes the only match.
        List<Card> flush = myGroups.First().OrderByDescending(x => x.Value).Take(5).ToList();
        player.handData.Add(new HandData(HandType.Flush, flush));
        list.AddRange(flush);
        return true;

    }

    /// <summary>
    /// Five cards of one suit in a run, highest first; the Ace also ends A-2-3-4-5.
    /// </summary>
    bool HasStraightFlush(Player player, List<Card> list)
    {
        List<Card> combinedCards = new List<Card>(player.Hand);
        combinedCards.AddRange(table);

        // Each suit with five or more cards is tried in turn; the first one holding a run is
        // recorded.
        foreach (var suit in combinedCards.GroupBy(x => x.Suit).Where(x => x.Count() >= 5))
        {
            List<Card> ordered = suit.OrderByDescending(x => x.Value).ToList();
            // Aces appear again after the lowest card so they can close A-2-3-4-5.
            ordered.AddRange(suit.Where(x => x.Value == CardType.Ace));

            List<Card> run = new List<Card>();
            // Example, one suit holding A 5 4 3 2: ordered is A 5 4 3 2 A; 5 breaks the step from
            // A (9), then 4, 3 and 2 follow, and the last Ace gives (0 - 12 + 13) % 13 = 1,
            // completing 5 4 3 2 A.
            for (int i = 0; i < ordered.Count && run.Count < 5; i++)
            {
                // One step down, counting the Two to Ace step as one.
                if (run.Count > 0 && ((int)run[run.Count - 1].Value - (int)ordered[i].Value + 13) % 13 != 1)
                    run.Clear();
                run.Add(ordered[i]);
            }

            if (run.Count == 5)
            {
                player.handData.Add(new HandData(HandType.StraightFlush, run));
                list.AddRange(run);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Compares only each player's highest hole card, ignoring board cards and second hole cards;
    /// equal highest cards return null.
    /// </summary>
    Player GetHighestHand(Player player1, Player player2)
    {
        CardType higher1 = GetHighestCard(player1);
        CardType higher2 = GetHighestCard(player2);

        if (higher1 == higher2) //empata
        {
            return null;
        }
        else if (higher1 > higher2)
        {

            return player1;
        }
        else
        {
            return player2;

        }

    }

    CardType GetHighestCard(Player player)
    {
        return player.Hand.Max(x => x.Value);
    }

    void LogEliminated(Player eliminated, Player eliminator, string cause)
    {
        Log.Msg(string.Format("Elim: {0} by: {1} | {2}", eliminated.container.name, eliminator.container.name, cause));
    }
}
