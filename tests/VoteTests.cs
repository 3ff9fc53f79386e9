/*
 * Plays hands to the voting screen and checks the vote flow: choosing and zooming a hand, casting
 * a vote, the likes that arrive in the remaining time, the Rank and User records saved to
 * DynamoDB, and the Likes ranking. It also checks card zoom by tap position and that each hand's
 * challenge question is carried into its vote.
 */
using System.Linq;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.DataModel;
using Xunit;

public class VoteTests
{
    /// <summary>
    /// Loads an item through the callback form of LoadAsync, copies the result into a local and
    /// returns it; if the callback has not set it, the default of T is returned.
    /// </summary>
    static T Load<T>(object key)
    {
        T found = default(T);
        new DynamoDBContext(new AmazonDynamoDBClient("", "", null)).LoadAsync<T>(key, x => found = x.Result);
        return found;
    }

    [Fact]
    public void FiveVotesShowTheChoiceSaveTheRankAndAddTheLikes()
    {
        var game = new Game();
        game.Run("click Treinar");
        game.PlayToVote();
        Assert.True(Game.Active("Destaque1"));
        Assert.False(Game.Active("Cartas2"));

        game.Run("click SelecionarP2");
        Assert.True(Game.Active("Cartas2"));
        Assert.False(Game.Active("Cartas1"));
        var zoomed = game.Run("click ZoomP2");
        Assert.True(Game.Active("CardSwipeScreen"));
        Assert.False(Game.Active("VotingScreen"));
        Assert.Contains(zoomed, line => line.StartsWith("CardTitle: "));
        // The second Votar click must not count again, so the winner holds one like.
        game.Run("click Voltar", "click SelecionarP1", "click Votar", "click Votar");
        Assert.True(Game.Active("VotingScreen"));
        Assert.Equal(1, Gameplay.P1Rank.Likes);

        // After seven more seconds the other votes come in, five in all: three for the winner and
        // two for the runner-up.
        game.Run("wait 7");
        Assert.Equal("Ana", Game.Text("FaixaVencedor"));
        Assert.Equal(3, Gameplay.P1Rank.Likes);
        Assert.Equal(2, Gameplay.P2Rank.Likes);
        Rank saved = Load<Rank>(Scenes.PersonEmail);
        // The stored rank adds this vote's 3 likes to the 12 it held before.
        Assert.Equal(12 + 3, saved.Likes);
        // Every card of the person's best hand is recorded once across the saved CardsUsed groups.
        Assert.Equal(Game.Person.bestHand.Count, saved.CardsUsed.Values.Sum(x => x.Count));
        // The user's received likes reach 18, the value the ranking row must show under AbaLikes.
        Assert.Equal(12 + 3 + 3, Load<User>(Scenes.PersonEmail).ReceivedLikes);

        game.Run("wait 4");
        Assert.True(Game.Active("MenuScreen"));
        game.Run("click Ranking", "wait 1", "click AbaLikes");
        Assert.Contains(Game.Active("ListaLikes") ? UnityEngine.Object.FindObjectsOfType<RankRow>() : new RankRow[0],
            row => row.nameText.text == "Ana" && row.valueText.text == "18");
    }

    [Fact]
    public void ZoomOpensTheTappedCardOfAShortHand()
    {
        var game = new Game();
        Gameplay.P1Rank = new Rank();
        Gameplay.P2Rank = new Rank();
        ScreenManager.Instance.GoToScreen(Screens.Voting, new VotingTransitionData
        {
            winnerCards = { new Card(CardType.Two, SuitType.Club), new Card(CardType.Three, SuitType.Club), new Card(CardType.Four, SuitType.Club) },
            runnerCards = { new Card(CardType.Ace, SuitType.Spade), new Card(CardType.King, SuitType.Spade) }
        });
        game.Run("wait 1");
        VotingScreen voting = UnityEngine.Object.FindObjectOfType<VotingScreen>();

        // The hands are centred, 400 to a card, on a row that starts at the screen's left edge.
        UnityEngine.Input.mousePosition = new UnityEngine.Vector3(600, 0);
        voting.ZoomInCardsP1();
        Assert.Equal("Mercado - 2 Paus", Game.Text("CardTitle"));
        game.Run("click Voltar", "click SelecionarP2");
        UnityEngine.Input.mousePosition = new UnityEngine.Vector3(800, 0);
        voting.ZoomInCardsP2();
        Assert.Equal("Packing - A Espadas", Game.Text("CardTitle"));
    }

    [Fact]
    public void TheVoteShowsTheTablesChallenge()
    {
        var game = new Game(12);
        game.Run("click Jogar", "wait 2");
        string question = Game.Text("DesafioTexto");
        Assert.Contains(question, DatabaseManager.CurrentCompany.Questions);
        // Each turn of the person is answered with Desistir, so the hand reaches the vote quickly.
        game.PlayToVote(() => "click Desistir");
        game.Run("wait 0.1");
        Assert.Equal(question, Game.Text("DesafioVotacaoTexto"));

        // The next table must draw a different question from the company's list.
        game.Run("click Votar", "wait 12", "click Jogar", "wait 2");
        string second = Game.Text("DesafioTexto");
        Assert.NotEqual(question, second);
        game.PlayToVote(() => "click Desistir");
        game.Run("wait 0.1");
        Assert.Equal(second, Game.Text("DesafioVotacaoTexto"));
        game.Run("click ZoomP1", "wait 2", "click Voltar", "wait 1");
        // After the zoom and back, about three seconds in all, the countdown must read between 26
        // and 28.
        Assert.InRange(int.Parse(Game.Text("CronometroTexto")), 26, 28);
    }
}
