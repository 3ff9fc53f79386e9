/*
 * Checks the state right after a Game is built: Menu has replaced Splash, MenuScreen is active,
 * the user's name and money labels are filled, and the database manager holds the company and
 * users.
 */
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashHandsOverToMenuWithTheUsersNameAndMoney()
    {
        var game = new Game();

        Assert.True(SceneManager.GetSceneByName("Menu").isLoaded);
        Assert.False(SceneManager.GetSceneByName("Splash").isLoaded);
        Assert.True(Game.Active("MenuScreen"));
        Assert.Equal("Ana", Game.Text("UserName"));
        Assert.Equal("1500", Game.Text("UserMoney"));
        Assert.Equal("1500", Game.Text("Saldo"));
        Assert.Equal(0, DatabaseManager.CurrentCompany.ID);
        Assert.Equal(5, DatabaseManager.UserList.Count);
        Assert.Contains("Mixpanel: Identify \"jogador@empresa.com\"", game.Log);
    }
}
