/*
 * Decides how computer players act in poker. A static pool of behaviour types is filled in Start
 * with two Agressive and two Passive entries, and GetRandomBehaviour draws from it without
 * replacement. Each player's drawn type then picks the branch taken in ShouldFold, ShouldCheck,
 * ShouldPay and ShouldBet. Those branches mix fixed odds with hand checks from WinVerifier and
 * with table state read from CardManipulator.RevealedCards and BetController.pot, so those
 * singletons must already be live.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIBehaviour : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives this component; each Start appends four more entries and nothing here
    /// clears it.
    /// </summary>
    public static List<AIType> behaviourList = new List<AIType>();

    public static AIBehaviour Instance;


    void Awake()
    {
        Instance = this;
    }


    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < 2; i++)
        {
            behaviourList.Add(AIType.Agressive);
        }
        for (int i = 0; i < 2; i++)
        {
            behaviourList.Add(AIType.Passive);
        }
    }

    /// <summary>
    /// Draws one type at random and removes it, so four draws after one Start hand out two
    /// Agressive and two Passive in random order; a fifth draw on the emptied list fails at the
    /// index lookup.
    /// </summary>
    public AIType GetRandomBehaviour()
    {
        int randomI = Random.Range(0, behaviourList.Count);
        Debug.Log(randomI);
        Debug.Log(behaviourList.Count);

        AIType result = behaviourList[randomI];
        behaviourList.Remove(result);

        return result;
    }


    /// <summary>
    /// Counts folded players across Gameplay's whole list and answers true once two or more have
    /// folded, whichever player is passed in.
    /// </summary>
    private bool isLastToFold(Player player) {
        int foldedPlayers = 0;

        for(int i = 0; i < Gameplay.Instance.playerList.Count; i++) {
            if(Gameplay.Instance.playerList[i].folded)
                foldedPlayers++;
        }

        return foldedPlayers >= 2;
    }

    public bool ShouldFold(Player player)
    {
        // Once two or more players are already out, no further player folds through this method.
        if(isLastToFold(player)) {
            return false;
        }

        switch (player.behaviour)
        {
            case AIType.Agressive:
                // RevealedCards counts only table cards flipped after the deal (see
                // CardManipulator), so above 4 means the river is showing; the aggressive player
                // then folds only without a pair or a flush.
                if (CardManipulator.instance.RevealedCards > 4)
                    return !(WinVerifier.instance.HasRepeatingCards(player, 2) || WinVerifier.instance.HasFlush(player));
                else
                    return false;

            case AIType.Random:
                // Integer Range excludes its maximum, so this draws 0 or 1: a 50% chance.
                return Random.Range(0, 2) > 0;
            case AIType.WillFold:
                // Draws 0 to 4, and four of those five values are above 0: an 80% chance.
                return Random.Range(0, 5) > 0;
            case AIType.Passive:
                // Both sides use integer maths: pot 100 gives 100 / 5 = 20, and Money 50 gives
                // (int)17.5 = 17, so 20 > 17 and the player then folds with about 65% odds.
                if (BetController.Instance.pot / 5 > (int) (player.Money * .35f) && Random.Range(0f, 1f) > .35f)
                    return true;
                // Before the flop (0 table cards), folds without a pair in 40% of draws; after the
                // flop (3 cards), a pair or a flush keeps the player in; from the turn on, it
                // takes three of a kind or a flush.
                if(CardManipulator.instance.RevealedCards < 2)
                    return !WinVerifier.instance.HasRepeatingCards(player, 2) && Random.Range(0f, 1f) > .6f;
                if (CardManipulator.instance.RevealedCards < 4)
                    return !(WinVerifier.instance.HasRepeatingCards(player, 2) || WinVerifier.instance.HasFlush(player));
                else
                    return !(WinVerifier.instance.HasRepeatingCards(player, 3) || WinVerifier.instance.HasFlush(player));
            default:
                return true;
        }
    }

    public bool ShouldCheck(Player player)
    {
        switch (player.behaviour)
        {
            case AIType.Agressive:
                return true;
            case AIType.Random:
                return Random.Range(0, 2) > 0;
            case AIType.WillFold:
                return Random.Range(0, 5) > 0;
            case AIType.Passive:
                return true;
            default:
                return false;
        }
    }

    public bool ShouldPay(Player player)
    {
        switch (player.behaviour)
        {
            case AIType.Agressive:
                return true;
            case AIType.Random:
                return Random.Range(0, 2) > 0;
            case AIType.WillFold:
                return Random.Range(0, 5) > 0;
            case AIType.Passive:
                return true;
            default:
                return false;

        }
    }

    public bool ShouldBet(Player player)
    {
        switch (player.behaviour)
        {
            case AIType.Agressive:

                // After the river, bets on a pair or a flush 75% of the time; earlier, a pair bets
                // 35% of the time and any other hand 10%.
                if (CardManipulator.instance.RevealedCards > 4)
                    return (WinVerifier.instance.HasRepeatingCards(player, 2) || WinVerifier.instance.HasFlush(player)) && Random.Range(0f, 1f) > .25f;
                else {
                    if(WinVerifier.instance.HasRepeatingCards(player, 2))
                        return Random.Range(0f, 1f) > .65f;
                    else
                        return Random.Range(0f, 1f) > .9f;
                }

            case AIType.Random:
                return Random.Range(0, 2) > 0;
            case AIType.WillFold:
                return Random.Range(0, 5) > 0;
            case AIType.Passive:
                // Passive bets only with a made hand: a pair before the flop, then three of a kind
                // or a flush.
                if (CardManipulator.instance.RevealedCards < 2)
                {
                    return WinVerifier.instance.HasRepeatingCards(player, 2);
                }
                else
                    return WinVerifier.instance.HasRepeatingCards(player, 3) || WinVerifier.instance.HasFlush(player);
            default:
                return false;
        }
    }



    /// <summary>
    /// Integer Range excludes the maximum, so this yields 1, 2 or 3.
    /// </summary>
    public int HowMuchToBet()
    {
        return Random.Range(1, 4);
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
