/*
 * Drives poker hands on the Main and Training scenes through a Game harness, mostly by scripted
 * clicks and waits, and asserts on labels, players and stored user data. Some tests reach into the
 * Gameplay, FlowController, AIBehaviour and BetSlider singletons to set seats, hands or behaviours
 * directly and then check the outcome. PlayToVote carries a started hand through to the voting
 * stage, so the assertions after it see the vote and the settled money.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TableTests
{
    static void WaitForPersonsTurn(Game game)
    {
        // Polls in one-second waits for up to 120 seconds; the assertion after the loop fails the
        // test if SuaVez never appeared.
        for (int second = 0; second < 120 && !Game.Active("SuaVez"); second++)
            game.Run("wait 1");
        Assert.True(Game.Active("SuaVez"));
    }

    [Fact]
    public void HandWithASliderBetEndsAtTheVoteWithTheWinnerPaid()
    {
        var game = new Game();
        game.Run("click Jogar", "wait 1");
        Assert.True(SceneManager.GetSceneByName("Main").isLoaded);

        WaitForPersonsTurn(game);
        // The person's current stake is read before betting, so the new total can be checked as
        // stake plus the slider amount.
        int stake = int.Parse(Game.Text("Aposta2"));
        game.Run("click Apostar", "wait 0.1", "slide SliderAposta 0.5");
        int bet = int.Parse(Game.Text("ValorAposta"));
        int owed = int.Parse(Game.Text("ApostaMin"));
        int max = int.Parse(Game.Text("ApostaMax"));
        Assert.Equal(1500 - stake, max);
        // At slider 0.5 the cubic curve gives 0.5³ = 0.125 of the range above the owed amount,
        // rounded down to a multiple of five; for example, owed 10 and max 1490 give 10 + 185 =
        // 195.
        int expected = (int)(owed + 0.125f * (max - owed));
        Assert.Equal(expected - expected % 5, bet);
        game.Run("click Apostar", "wait 0.1");
        Assert.Equal((stake + bet).ToString(), Game.Text("Aposta2"));
        Assert.Equal(1500 - stake - bet, DatabaseManager.CurrentUser.Money);

        game.PlayToVote();

        Assert.False(SceneManager.GetSceneByName("Main").isLoaded);
        Assert.Equal(Gameplay.P1Rank.Name, Game.Text("NomeVencedor"));
        Assert.Equal(Gameplay.P2Rank.Name, Game.Text("NomeSegundo"));
        Assert.NotEqual("", Game.Text("NomeVencedor"));
        // Four AI seats at 1000 plus the person's 1500 must still be on the table, so settling the
        // pot may move money between seats but must not create or lose any.
        Assert.Equal(4 * 1000 + 1500, Gameplay.Instance.playerList.Sum(p => p.Money));
        Assert.Equal(Game.Person.Money, DatabaseManager.CurrentUser.Money);
        Assert.Equal(5, DatabaseManager.CurrentUser.GamesPlayed);
        // The expected count is one higher when the person won the hand than when they lost it.
        Assert.Equal(Gameplay.playerDidWon ? 2 : 1, DatabaseManager.CurrentUser.GamesWon);
    }

    [Fact]
    public void FoldingStillPlaysTheHandOutWithoutThePerson()
    {
        var game = new Game(3);
        game.Run("click Jogar");
        WaitForPersonsTurn(game);
        game.Run("click Desistir", "wait 0.1");
        Assert.True(Game.Person.folded);
        Assert.False(Game.Active("SuaVez"));

        game.PlayToVote();
        Assert.False(Gameplay.playerDidWon);
        Assert.False(Gameplay.P1Rank.isPlayer);
    }

    [Fact]
    public void NoMoveWithinTheTimeOutFoldsThePerson()
    {
        var game = new Game();
        game.Run("click Jogar");
        WaitForPersonsTurn(game);
        // The fold must land within a two-second window around GlobalConfigs.TimeOut measured from
        // opening the bet overlay, and not earlier.
        game.Run("click Apostar", "wait " + (GlobalConfigs.TimeOut - 1));
        Assert.False(Game.Person.folded);
        game.Run("wait 2");
        Assert.True(Game.Person.folded);
        Assert.False(Game.Active("ApostaOverlay"));
        Assert.Contains("Assento2 TimedOut", game.Log);
    }

    [Fact]
    public void AnotherMoveFromTheBetOverlayIsTakenOnce()
    {
        var game = new Game();
        game.Run("click Jogar");
        WaitForPersonsTurn(game);
        game.Run("click Apostar", "wait 0.1", "click Pagar", "wait 0.5");
        // Even after half a second of further play, the Pagar click from the overlay must produce
        // exactly one Pay action.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(game.Log, "Process: Pay"));
        Assert.False(Game.Active("ApostaOverlay"));
        Assert.False(Game.Active("SuaVez"));
    }

    [Fact]
    public void AnAIRaisesAtMostAllItsMoney()
    {
        var game = new Game();
        game.Run("click Jogar");
        // Waits in 0.1-second steps, ten seconds at most, until seat 3 shows a bet of 10, so the
        // hand is under way before the bot is changed.
        for (int i = 0; i < 100 && !(Game.Active("Aposta3") && Game.Text("Aposta3") == "10"); i++)
            game.Run("wait 0.1");
        var players = Gameplay.Instance.playerList;
        Player bot = players[0];
        Gameplay.Instance.flowController.Fold(players[3]);
        Gameplay.Instance.flowController.Fold(players[4]);
        bot.behaviour = AIType.Passive;
        // Giving the bot the value of the first table card makes a pair, and with only 5 money the
        // passive bot's raise must be capped at all of it, leaving 0 with exactly 5 in its bet.
        bot.Hand[0].Value = Gameplay.Instance.tableCards[0].Value;
        bot.Money = 5;
        game.Run("wait 4");
        Assert.Equal(0, bot.Money);
        Assert.Equal(5, BetController.Instance.betsDict[bot]);
    }

    [Fact]
    public void FourFoldsEndTheHandOnceAndPayTheLastSeat()
    {
        var game = new Game();
        game.Run("click Jogar");
        WaitForPersonsTurn(game);
        FlowController flow = Gameplay.Instance.flowController;
        var players = Gameplay.Instance.playerList;
        // Folding every seat except 2, the person's seat, makes the person the last one in; the
        // folded check skips seats that had already folded.
        foreach (int seat in new[] { 0, 1, 3, 4 })
        {
            if (!players[seat].folded)
                flow.Fold(players[seat]);
        }
        Assert.True(Gameplay.playerDidWon);
        Assert.True(Gameplay.P1Rank.isPlayer);
        // The person gets the whole pot back, ending at the starting 1500.
        Assert.Equal(1500, DatabaseManager.CurrentUser.Money);
        Assert.Equal(4 * 1000 + 1500, players.Sum(p => p.Money));
        Assert.False(Game.Active("SuaVez"));

        // A fold after the hand has ended must not settle it again, so the games-played count
        // stays at 5.
        flow.Fold(players[2]);
        Assert.Equal(5, DatabaseManager.CurrentUser.GamesPlayed);
        game.Run("wait 5");
        Assert.True(Game.Active("VotingScreen"));
    }

    [Fact]
    public void AIChoicesFollowTheirBehaviour()
    {
        var game = new Game();
        game.Run("click Jogar", "wait 1");
        AIBehaviour ai = AIBehaviour.Instance;
        Player bot = Gameplay.Instance.playerList[0];
        Assert.Equal(4, AIBehaviour.behaviourList.Count);
        // Sorting removes the draw order, so four draws must give two Agressive and two Passive
        // whatever their sequence.
        var drawn = Enumerable.Range(0, 4).Select(i => ai.GetRandomBehaviour()).OrderBy(x => x).ToList();
        Assert.Equal(new[] { AIType.Agressive, AIType.Agressive, AIType.Passive, AIType.Passive }, drawn);

        WinVerifier.instance.table = Gameplay.Instance.tableCards;
        // The bot's cards repeat the values of the first two table cards with a changed suit
        // (heart becomes spade, any other suit becomes heart), giving two pairs without
        // duplicating a table card.
        bot.Hand = new[] { WinVerifier.instance.table[0], WinVerifier.instance.table[1] }
            .Select(c => new Card(c.Value, c.Suit == SuitType.Heart ? SuitType.Spade : SuitType.Heart)).ToList();
        bot.behaviour = AIType.Passive;
        Assert.True(ai.ShouldBet(bot));
        bot.behaviour = AIType.Agressive;
        Assert.False(ai.ShouldFold(bot));
        // With all five table cards revealed, the aggressive bot holding two pairs must still stay
        // in and choose to check.
        CardManipulator.instance.RevealedCards = 5;
        Assert.False(ai.ShouldFold(bot));
        Assert.True(ai.ShouldCheck(bot));
        Assert.InRange(ai.HowMuchToBet(), 1, 3);

        // With seats 1 and 3 folded, even a WillFold bot must not fold.
        bot.behaviour = AIType.WillFold;
        Gameplay.Instance.playerList[1].folded = true;
        Gameplay.Instance.playerList[3].folded = true;
        Assert.False(ai.ShouldFold(bot));
    }

    [Fact]
    public void BetSliderRisesOnACubicCurveInStepsOfFive()
    {
        var game = new Game();
        game.Run("click Jogar", "wait 1");
        BetSlider slider = GameOverlayController.Instance.betSlider;
        float sent = -1;
        GameEvents.Interaction.OnBetSliderChange.AddListener(v => sent = v);

        // With min 10 and max 1000, value 0.5 gives 10 + 0.125 × 990 = 133.75, truncated to 133
        // and cut to the step of five, 130, which is both shown and sent to the listener.
        slider.SetupSlider(10, 1000);
        slider.slider.value = 0.5f;
        Assert.Equal("130", slider.betValue.text);
        Assert.Equal(130, sent);
        // Adding 2 to the value is clamped at 1, which maps to the full maximum.
        slider.AddToSliderVal(2f);
        Assert.Equal(1f, slider.slider.value);
        Assert.Equal("1000", slider.betValue.text);
        // Calling SetupSlider again with a new minimum resets the shown bet and the minimum label
        // to that minimum.
        slider.SetupSlider(25, 1000);
        Assert.Equal("25", slider.betValue.text);
        Assert.Equal("25", slider.minTExt.text);
    }

    [Fact]
    public void TrainingHandPlaysTheScriptToThePresetWinner()
    {
        var game = new Game();
        game.Run("click Treinar", "wait 1");
        Assert.True(SceneManager.GetSceneByName("Training").isLoaded);
        // The training hand deals a fixed pair of aces to the person, which the scripted hand
        // turns into the preset full house.
        Assert.Equal("Ace Spade, Ace Club", string.Join(", ", Game.Person.Hand.Select(c => c.Value + " " + c.Suit)));

        game.PlayToVote();

        Assert.Equal("Ana", Game.Text("NomeVencedor"));
        Assert.True(Gameplay.playerDidWon);
        Assert.True(Game.Active("DialogoTreinoTexto"));
        Assert.Contains("Winner: Ana by Full House", game.Log);
        Assert.True(Gameplay.Instance.playerList[1].folded);
        Assert.True(Gameplay.Instance.playerList[3].folded);
        Assert.False(Gameplay.Instance.playerList[0].folded);
        Assert.Equal(5, Gameplay.Instance.flowController.cardManipulator.tableCardPositions.Count);
    }

    [Fact]
    public void DialogueShowsLinesOnlyWhereAManagerIs()
    {
        var game = new Game();
        game.Run("click Jogar", "wait 1");
        // The Main scene has no dialogue manager, so playDialogue returns false there; after going
        // back to the menu and into Training, lines are shown.
        Assert.False(DialogueManager.playDialogue(8));
        game.Run("click MenuJogo", "click MenuInicio", "wait 2", "click Treinar", "wait 1");
        var lines = game.Run("wait 4");
        Assert.Contains("Dialogo: Estas são as suas cartas: combine-as com as da mesa.", lines);
        Assert.True(DialogueManager.playDialogue(9));
        Assert.Equal("Turn: a quarta carta da mesa.", Game.Text("Dialogo"));
    }
}
