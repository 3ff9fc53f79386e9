/*
 * Tests hand ranking and betting on objects made directly instead of through the Game harness.
 * Seat builds an AI player holding the given cards, Cards parses short card strings, and Showdown
 * resets the simulation, hands a new WinVerifier the hands and the table, and returns its verdict.
 * The betting test loads the Main scene itself and walks one BetController through a round.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RulesTests
{
    static Card C(CardType value, SuitType suit)
    {
        return new Card(value, suit);
    }

    static Player Seat(params Card[] hand)
    {
        return new Player { isAI = true, Hand = hand.ToList(), container = new GameObject("Seat") };
    }

    /// <summary>
    /// Cards as "Ah 10s" without the 10: values 2-9, T, J, Q, K, A; suits h, d, c, s.
    /// </summary>
    static Card[] Cards(string text)
    {
        // Each code is two characters, value then suit, and each character's position in these
        // strings is cast straight to the enum, so both enums must follow this order: "Kd" gives
        // value index 11 and suit index 1.
        return text.Split(' ').Select(c => C((CardType)"23456789TJQKA".IndexOf(c[0]), (SuitType)"hdcs".IndexOf(c[1]))).ToArray();
    }

    static WinnerInfo Showdown(List<Player> players, params Card[] table)
    {
        Simulation.Reset();
        WinVerifier verifier = new GameObject("WinVerifier").AddComponent<WinVerifier>();
        verifier.SetPlayerHands(players, table.ToList());
        return verifier.GetRealWinner(players);
    }

    static readonly Card[] table = { C(CardType.Two, SuitType.Club), C(CardType.Seven, SuitType.Diamond), C(CardType.Nine, SuitType.Spade), C(CardType.Jack, SuitType.Heart), C(CardType.Four, SuitType.Heart) };

    [Fact]
    public void ShowdownRanksTheHandsAndNamesHowTheWinnerWon()
    {
        Player pair = Seat(C(CardType.Nine, SuitType.Heart), C(CardType.Three, SuitType.Club));
        Player trips = Seat(C(CardType.Seven, SuitType.Heart), C(CardType.Seven, SuitType.Spade));
        Player nothing = Seat(C(CardType.King, SuitType.Diamond), C(CardType.Five, SuitType.Club));
        WinnerInfo info = Showdown(new List<Player> { pair, trips, nothing }, table);
        // Trace on the table 2c 7d 9s Jh 4h: the two 7s make three of a kind with the table's 7
        // and beat the 9 that pairs the table's 9, while King high comes last; bestHand keeps just
        // the three sevens.
        Assert.Same(trips, info.winner);
        Assert.Same(pair, info.runnerUp);
        Assert.Equal("Trinca", info.wonBy);
        Assert.Equal(3, trips.bestHand.Count);

        Player twoPairs = Seat(C(CardType.Nine, SuitType.Heart), C(CardType.Seven, SuitType.Club));
        pair = Seat(C(CardType.Jack, SuitType.Club), C(CardType.Three, SuitType.Club));
        info = Showdown(new List<Player> { pair, twoPairs }, table);
        Assert.Same(twoPairs, info.winner);
        Assert.Equal("2 Pares", info.wonBy);

        Player straight = Seat(C(CardType.Eight, SuitType.Heart), C(CardType.Ten, SuitType.Club));
        info = Showdown(new List<Player> { straight, Seat(C(CardType.Four, SuitType.Club), C(CardType.Four, SuitType.Spade)) }, table);
        Assert.Same(straight, info.winner);
        Assert.Equal("Sequência", info.wonBy);
    }

    [Fact]
    public void StrongHandsAreFoundAndRankedByTheirHighestCards()
    {
        // first hand, second hand, table, the winner's seat and how it won
        var cases = new[]
        {
            ("As 2d", "6c 2h", "3c 4d 5s Kh 9h", 1, "Sequência"),
            ("3h 7h", "Ks Kd", "2h 5h 9h Jh Kc", 0, "Flush"),
            ("3h Ah", "Kh Qh", "2h 7h 9h Jc 4s", 0, "Flush"),
            ("8s 9s", "As Qs", "5s 6s 7s Kd 2c", 0, "Straigh Flush"),
            ("5d 9s", "7d 7h", "9c 9d 5s 5h 7c", 0, "Full House"),
            ("2d Js", "9d 4h", "3c 3d 8s 8h 2c", 0, "Highest Card"),
        };
        // Traces: a 2 to 6 straight beats the ace-low one; a heart flush beats three Kings; of two
        // heart flushes, the ace-high one wins; 5 to 9 in spades beats a plain spade flush; nines
        // full beats sevens full; and with both hands sharing the board's 8s and 3s, the Jack
        // beats the 9 and is named as highest card.
        foreach (var (first, second, tableCards, winner, wonBy) in cases)
        {
            var players = new List<Player> { Seat(Cards(first)), Seat(Cards(second)) };
            WinnerInfo info = Showdown(players, Cards(tableCards));
            Assert.True(players[winner] == info.winner, first + " / " + second + " on " + tableCards);
            Assert.Equal(wonBy, info.wonBy);
        }
    }

    [Fact]
    public void HighCardAndFoldsDecideTheRunnerUp()
    {
        Player king = Seat(C(CardType.King, SuitType.Diamond), C(CardType.Five, SuitType.Club));
        Player queen = Seat(C(CardType.Queen, SuitType.Diamond), C(CardType.Three, SuitType.Club));
        Player ace = Seat(C(CardType.Ace, SuitType.Spade), C(CardType.Six, SuitType.Club));
        ace.folded = true;
        WinnerInfo info = Showdown(new List<Player> { queen, ace, king }, table);
        Assert.Same(king, info.winner);
        Assert.Same(queen, info.runnerUp);
        Assert.Equal("Highest Card", info.wonBy);
        // The folded ace is left out, so King high wins, Queen high comes second, and bestHand
        // holds only the King.
        Assert.Equal(new[] { king.Hand[0] }, king.bestHand);

        queen.folded = true;
        info = Showdown(new List<Player> { queen, ace, king }, table);
        Assert.Same(king, info.winner);
        Assert.Same(king, info.runnerUp);
    }

    [Fact]
    public void StakesArePaidRefundedEvenedAndSweptIntoThePot()
    {
        Simulation.Reset();
        Scenes.Register();
        // Outside a frame the scene is built at once, so the instances read on the next lines are
        // already in place.
        SceneManager.LoadScene("Main");
        List<Player> seats = Gameplay.Instance.playerList.Take(2).ToList();
        WorldUIController.Instance.SetupWorldUI(seats);
        BetController bets = BetController.Instance;
        seats.ForEach(p => { p.Money = 100; bets.SetupPlayer(p); });

        bets.UpdateCurrentBet(30);
        // DoBet takes the stake set by UpdateCurrentBet: 100 - 30 leaves 70, and the second seat
        // now owes 30, so the turn cannot end.
        bets.DoBet(seats[0]);
        Assert.Equal(70, seats[0].Money);
        Assert.Equal(30, bets.highestBet);
        Assert.Equal("30", seats[0].avatar.playerBetText.text);
        Assert.True(bets.HasToRaiseOrPay(seats[1]));
        Assert.Equal(30, bets.HowMuchHasToPay(seats[1]));
        Assert.False(bets.CanEndTurn());

        // Paying the 30 evens the stakes; a further 20 from the second seat then opens a new gap.
        bets.UpdateCurrentBet(bets.HowMuchHasToPay(seats[1]));
        bets.Pay(seats[1]);
        Assert.True(bets.CanEndTurn());
        bets.UpdateCurrentBet(20);
        bets.DoBet(seats[1]);
        Assert.False(bets.CanEndTurn());
        seats[0].folded = true;
        // GiveMoneyBack returns the folded seat's 30, and with that seat out the turn can end.
        bets.GiveMoneyBack(seats[0]);
        Assert.Equal(100, seats[0].Money);
        Assert.True(bets.CanEndTurn());

        // Only the second seat's stakes remain, 30 + 20 = 50; FinishRound moves them to the pot
        // and sets that seat's stake and the highest bet to 0.
        bets.FinishRound(seats);
        Assert.Equal(50, bets.pot);
        Assert.Equal("50", WorldUIController.Instance.potText.text);
        Assert.Equal(0, bets.betsDict[seats[1]]);
        Assert.Equal(0, bets.highestBet);
        Assert.Equal(50, seats[1].Money);
    }
}
