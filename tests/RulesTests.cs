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
        SceneManager.LoadScene("Main");
        List<Player> seats = Gameplay.Instance.playerList.Take(2).ToList();
        WorldUIController.Instance.SetupWorldUI(seats);
        BetController bets = BetController.Instance;
        seats.ForEach(p => { p.Money = 100; bets.SetupPlayer(p); });

        bets.UpdateCurrentBet(30);
        bets.DoBet(seats[0]);
        Assert.Equal(70, seats[0].Money);
        Assert.Equal(30, bets.highestBet);
        Assert.Equal("30", seats[0].avatar.playerBetText.text);
        Assert.True(bets.HasToRaiseOrPay(seats[1]));
        Assert.Equal(30, bets.HowMuchHasToPay(seats[1]));
        Assert.False(bets.CanEndTurn());

        bets.UpdateCurrentBet(bets.HowMuchHasToPay(seats[1]));
        bets.Pay(seats[1]);
        Assert.True(bets.CanEndTurn());
        bets.UpdateCurrentBet(20);
        bets.DoBet(seats[1]);
        Assert.False(bets.CanEndTurn());
        seats[0].folded = true;
        bets.GiveMoneyBack(seats[0]);
        Assert.Equal(100, seats[0].Money);
        Assert.True(bets.CanEndTurn());

        bets.FinishRound(seats);
        Assert.Equal(50, bets.pot);
        Assert.Equal("50", WorldUIController.Instance.potText.text);
        Assert.Equal(0, bets.betsDict[seats[1]]);
        Assert.Equal(0, bets.highestBet);
        Assert.Equal(50, seats[1].Money);
    }
}
