/*
 * Checks the card texts and the suits screen through the Game harness: the big cards take their
 * suit names, titles and bodies from the current company, and in the suits screen some cards turn
 * face up and open their big card while others stay turned back and open nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CardsTests
{
    [Fact]
    public void BigCardsTakeTheirTextsFromTheCompany()
    {
        var game = new Game();
        // This is called from the test outside a frame, so the Menu scene is built at once and
        // replaces the loaded scenes; the wait then lets its scripts start.
        SceneManager.LoadScene("Menu");
        game.Run("wait 1");
        // There is one big card for each of the thirteen values in each of the four suits.
        Assert.Equal(52, BigCardManager.bigCardsList.Count);
        CardText two = BigCardManager.Instance.GetCard(SuitType.Club, CardType.Two).gameObject.GetComponent<CardText>();
        Assert.Equal("Estratégia", two.suitTitle.text);
        Assert.Equal("Mercado - 2 Paus", two.title.text);
        Assert.Equal(DatabaseManager.CurrentCompany.CardText[0]["Text"], two.text.text);
        CardText ace = BigCardManager.Instance.GetCard(SuitType.Diamond, CardType.Ace).gameObject.GetComponent<CardText>();
        Assert.Equal("Comunicação", ace.suitTitle.text);
        Assert.Equal("Branding - 1 Ouros", ace.title.text);
        Assert.Equal("Packing - A Espadas", BigCardManager.Instance.GetCard(SuitType.Spade, CardType.Ace).gameObject.GetComponent<CardText>().title.text);
    }

    [Fact]
    public void OnlyUnlockedCardsTurnAndOpenTheirBigCard()
    {
        var game = new Game();
        game.Run("click MeusNaipes", "wait 1");
        Assert.Equal("Estratégia", Game.Text("NomePaus"));
        Assert.Equal("Comunicação", Game.Text("NomeOuros"));
        game.Run("click NaipePaus", "wait 2");
        Assert.Equal("Estratégia", Game.Text("SuitTitle"));
        Assert.False(Game.Active("CartasCopas"));
        // Face up means a y angle of 180, checked to one decimal; the Three stays at 0, and
        // further down it opens no big card.
        Assert.Equal(180, GameObject.Find("Paus_Two").transform.localEulerAngles.y, 1);
        Assert.Equal(0, GameObject.Find("Paus_Three").transform.localEulerAngles.y);
        Assert.Equal(1f, GameObject.Find("MiniPaus").GetComponent<UnityEngine.UI.Image>().color.a);
        Assert.Equal(.5f, GameObject.Find("MiniCopas").GetComponent<UnityEngine.UI.Image>().color.a);

        var shown = game.Run("click Paus_Two");
        Assert.Contains("CardTitle: Mercado - 2 Paus", shown);
        Assert.False(Game.Active("MeusNaipesCardsScreen"));
        game.Run("click Voltar", "click Paus_Three");
        Assert.True(Game.Active("MeusNaipesCardsScreen"));
        Assert.False(Game.Active("CardSwipeScreen"));

        game.Run("click MiniOuros", "wait 2");
        Assert.Equal(180, GameObject.Find("Ouros_Three").transform.localEulerAngles.y, 1);
        Assert.Equal(0, GameObject.Find("Ouros_Two").transform.localEulerAngles.y);
    }
}
