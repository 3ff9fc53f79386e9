/*
 * Drives the menu through the Game harness with scripted clicks and waits. It checks navigation
 * and the side menu, the scene swaps into and out of play and training, the profile figures for
 * two users, saving a chosen character and the badge popups.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    static void UseUser(string name)
    {
        // Picks the current user by name from the loaded list; with no match, Find gives the
        // default value.
        DatabaseManager.CurrentUser = DatabaseManager.UserList.Find(u => u.Name == name);
    }

    [Fact]
    public void NavigationShowsOnlyTheTargetOrTheSoonModal()
    {
        var game = new Game();
        game.Run("click Configs");
        Assert.True(Game.Active("SoonModal"));
        game.Run("click FecharEmBreve");
        // Screens.None is asked for directly rather than by a click, and it also brings up the
        // coming-soon modal, as the Configs button did.
        ScreenManager.Instance.GoToScreen(Screens.None);
        Assert.True(Game.Active("SoonModal"));
        game.Run("click FecharEmBreve", "click Perfil", "wait 1");
        Assert.True(Game.Active("UserScreen"));
        Assert.False(Game.Active("MenuScreen"));
        Assert.False(Game.Active("Cover"));

        game.Run("click Hamburger", "wait 1");
        // The side menu has slid in to x 0, and it slides back out to -650 once an entry is
        // chosen.
        Assert.Equal(0, GameObject.Find("SideMenu").transform.localPosition.x);
        game.Run("click MenuRanking", "wait 1");
        Assert.True(Game.Active("RankingScreen"));
        Assert.False(Game.Active("UserScreen"));
        Assert.Equal(-650, GameObject.Find("SideMenu").transform.localPosition.x);
        game.Run("click MenuPerfil", "wait 1");
        Assert.True(Game.Active("RankingScreen"));

        // The five-second wait lets play start; going home afterwards leaves Main unloaded and the
        // current screen back at None.
        game.Run("click Hamburger", "wait 1", "click MenuInicio", "wait 1", "click Jogar", "wait 5", "click MenuJogo", "wait 1", "click MenuInicio", "wait 2");
        Assert.False(SceneManager.GetSceneByName("Main").isLoaded);
        Assert.Equal(Screens.None, ScreenManager.Instance.currentScreen);
        Assert.True(Game.Active("MenuScreen"));

        // Training loads its own scene, not Main, while the menu screen stays present.
        game.Run("click Jogar", "wait 5", "click Treinar", "wait 2");
        Assert.False(SceneManager.GetSceneByName("Main").isLoaded);
        Assert.True(SceneManager.GetSceneByName("Training").isLoaded);
        Assert.Equal(Screens.Treinar, ScreenManager.Instance.currentScreen);
        Assert.True(Game.Active("MenuScreen"));
    }

    [Fact]
    public void ProfileCountsUpToTheUsersFigures()
    {
        var game = new Game();
        var shown = game.Run("click Perfil", "wait 3");
        // Four games, 1 won and 3 lost, give 25% and 75%; the clubs bar is checked to three
        // decimals at 4 of its 13 cards.
        Assert.Equal("1", Game.Text("Vitorias"));
        Assert.Equal("3", Game.Text("Derrotas"));
        Assert.Equal("10", Game.Text("CartasLiberadas"));
        Assert.Equal("12", Game.Text("Likes"));
        Assert.Equal("25%", Game.Text("PercentualVitorias"));
        Assert.Equal("75%", Game.Text("PercentualDerrotas"));
        Assert.Equal(4f / 13, GameObject.Find("BarraPaus").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
        Assert.Contains("CharacterName: Executiva", shown);

        DatabaseManager.CurrentUser.StudyContent.Add("O que é o mix de marketing");
        UseUser("Diego");
        game.Run("click Hamburger", "wait 1", "click MenuPerfil", "wait 3");
        // The next user has no games, so the percentages show a bare 0 with no percent sign; a
        // study bar at 0 shows that the item added just before belongs to the previous user only.
        Assert.Equal("0", Game.Text("PercentualVitorias"));
        Assert.Equal("0", Game.Text("PercentualDerrotas"));
        Assert.Equal("0", Game.Text("Vitorias"));
        Assert.Equal(0, GameObject.Find("BarraEstudo").GetComponent<UnityEngine.UI.Image>().fillAmount);
    }

    [Fact]
    public void ChosenCharacterIsSavedAndShownOnTheProfile()
    {
        var game = new Game();
        game.Run("click Perfil", "wait 1", "click TrocarPersonagem", "wait 1");
        Assert.True(Game.Active("CharSelectScreen"));
        // Choosing Criativo stores avatar 2 and removes the first character's clone; after
        // UpdateRank, the stored user with the same name holds avatar 2 as well.
        var shown = game.Run("click Criativo", "wait 1");
        Assert.True(Game.Active("UserScreen"));
        Assert.Equal(2, DatabaseManager.CurrentUser.Avatar);
        Assert.Contains("CharacterName: Criativo", shown);
        Assert.Null(GameObject.Find("Personagem0(Clone)"));
        DatabaseManager.Instance.UpdateRank();
        Assert.Equal(2, DatabaseManager.UserList.Find(u => u.Name == "Ana").Avatar);
    }

    [Fact]
    public void BadgesOpenCompleteOrIncompleteAndToggle()
    {
        var game = new Game();
        UseUser("Carla");
        game.Run("click Perfil", "wait 1", "click Medalha2");
        Assert.Equal("Completo", Game.Text("BadgeTitle"));
        Assert.Equal("Receba 255 likes nas votações.", Game.Text("BadgeDescription"));
        game.Run("click Medalha2");
        Assert.False(Game.Active("BadgePopup"));
        game.Run("click Medalha0");
        Assert.Equal("Incompleto", Game.Text("BadgeTitle"));
        game.Run("click FecharBadge", "click Medalha1");
        Assert.Equal("Completo", Game.Text("BadgeTitle"));
        // Unlocking all thirteen values in every suit turns badge 0 from incomplete to complete,
        // so that badge follows the unlocked cards.
        foreach (var suit in DatabaseManager.CurrentUser.CardsUnlocked.Values)
            suit.UnionWith(System.Linq.Enumerable.Range(0, 13));
        game.Run("click FecharBadge", "click Medalha0");
        Assert.Equal("Completo", Game.Text("BadgeTitle"));
        game.Run("click FecharBadge");
        Assert.False(Game.Active("BadgePopup"));
    }
}
