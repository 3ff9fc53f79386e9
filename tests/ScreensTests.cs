/*
 * Runs the ranking and study screens and a few small components through the Game harness and
 * checks their results. These are the ranking lists, the study cards built from the company's
 * reading and video items and what picking one records, loading with no items or with odd
 * thumbnails, timed study increments, the startup log, and the timers, a chip animation, tweens,
 * time scale and render queue.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ScreensTests
{
    [Fact]
    public void RankingListsUsersByMoneyLikesAndWinsLeavingOutZeros()
    {
        var game = new Game();
        game.Run("click Ranking", "wait 1");
        // The load modal stays up for about a second before the lists appear.
        Assert.True(Game.Active("LoadModal"));
        game.Run("wait 1");
        Assert.False(Game.Active("LoadModal"));
        RankingScreen ranking = GameObject.Find("RankingScreen").GetComponent<RankingScreen>();
        // Each row is rank, name and value run together, and rows are joined by commas.
        string Rows(System.Collections.Generic.List<GameObject> rows) => string.Join(",", rows.Select(r => r.GetComponent<RankRow>()).Select(r => r.rankText.text + r.nameText.text + r.valueText.text));
        Assert.Equal("1Carla5200,2Elisa2300,3Ana1500,4Diego800", Rows(ranking.rankPlayers));
        Assert.Equal("1Carla300,2Elisa47,3Ana12,4Bruno3", Rows(ranking.rankLikes));
        Assert.Equal("1Carla14,2Elisa3,3Bruno2,4Ana1", Rows(ranking.rankSolucoes));
        Assert.True(Game.Active("ListaPontos"));
        game.Run("click AbaSolucoes");
        Assert.True(Game.Active("ListaSolucoes"));
        Assert.False(Game.Active("ListaPontos"));
    }

    [Fact]
    public void StudyCardIsRecordedSavedAndOpensItsLink()
    {
        var game = new Game();
        game.Run("click MaterialEstudo", "wait 1", "click Leitura", "wait 1");
        // This is checked through the captured console output, where the start of study is logged.
        Assert.Contains("Mixpanel: Track \"Iniciou Estudo\"", game.Log);
        StudyCard[] cards = Object.FindObjectsOfType<StudyCard>();
        Assert.Equal(new[] { "O que é o mix de marketing", "Os 4 Ps na prática", "Como definir o preço" }, cards.Select(c => c.title.text));
        Assert.Equal("50", cards[0].chipValue.text);
        Assert.Equal(230, cards[0].image.sprite.rect.width);
        Assert.False(Game.Active("LoadModal"));

        game.Run("click LeituraEstudoScreenCard(Clone)");
        // Picking a card adds its title to the user's study content, and after UpdateRank the
        // stored copy of that user holds exactly one item.
        Assert.Contains("O que é o mix de marketing", DatabaseManager.CurrentUser.StudyContent);
        DatabaseManager.Instance.UpdateRank();
        Assert.Single(DatabaseManager.UserList.Find(u => u.Name == "Ana").StudyContent);
        Assert.Equal("O que é o mix de marketing", Game.Text("StudyName"));
        game.Run("click ConfirmarEstudo");
        Assert.Contains("OpenURL: https://example.com/leitura/mix-de-marketing", game.Log);
        Assert.False(Game.Active("StudyModal"));

        game.Run("click Hamburger", "wait 1", "click MenuEstudo", "wait 1", "click Video", "wait 1");
        Assert.Equal(2, Object.FindObjectsOfType<StudyCard>().Length);
        game.Run("click Hamburger", "wait 1", "click MenuPerfil", "wait 2");
        // Three reading cards and two video cards make five items, so one studied item fills the
        // study bar to 1/5.
        Assert.Equal(1f / 5, GameObject.Find("BarraEstudo").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
    }

    [Fact]
    public void StudyScreensFinishLoadingWithoutItemsOrThumbnails()
    {
        var game = new Game();
        // With both study lists emptied, each screen must still close its load modal.
        DatabaseManager.CurrentCompany.ReadStudy.Clear();
        DatabaseManager.CurrentCompany.VideoStudy.Clear();
        game.Run("click MaterialEstudo", "wait 1", "click Leitura", "wait 1");
        Assert.False(Game.Active("LoadModal"));
        game.Run("click Hamburger", "wait 1", "click MenuEstudo", "wait 1", "click Video", "wait 1");
        Assert.False(Game.Active("LoadModal"));

        game = new Game();
        string small = System.IO.Path.GetTempFileName();
        System.IO.File.WriteAllBytes(small, new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 8, 0, 0, 0, 8 });
        // The first video gets another path as its thumbnail and the second gets a temporary file
        // of fixed bytes; loading must still finish with a card for every video, and the second
        // sprite must be 8 wide.
        DatabaseManager.CurrentCompany.VideoStudy[0]["ThumbURL"] = "data/nenhuma.png";
        DatabaseManager.CurrentCompany.VideoStudy[1]["ThumbURL"] = small;
        game.Run("click MaterialEstudo", "wait 1", "click Video", "wait 1");
        Assert.False(Game.Active("LoadModal"));
        StudyCard[] cards = Object.FindObjectsOfType<StudyCard>();
        Assert.Equal(DatabaseManager.CurrentCompany.VideoStudy.Select(v => v["Name"]), cards.Select(c => c.title.text));
        Assert.Equal(8, cards[1].image.sprite.rect.width);
        Assert.True(Object.FindObjectOfType<VideoStudyScreen>().finishedLoading);
        System.IO.File.Delete(small);
    }

    [Fact]
    public void StudyTimeCountsOnlyWhileTheScreenIsOpen()
    {
        var game = new Game();
        game.Run("click MaterialEstudo", "wait 1", "click Video", "wait 11");
        int Increments() => Regex.Matches(game.Log, "Increment \"TempoEstudo\" 5").Count;
        // Eleven seconds on the video screen log two increments of 5; after going home, twelve
        // more seconds add none.
        Assert.Equal(2, Increments());
        game.Run("click Hamburger", "wait 1", "click MenuInicio", "wait 12");
        Assert.Equal(2, Increments());
    }

    [Fact]
    public void AmazonTestsLogsTheCompanyTableAndCardTitles()
    {
        var game = new Game();
        string[] lines = game.Log.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
        // The log is split into lines with carriage returns removed, and it must hold a line
        // reading 1 plus a line for each of the company's card titles.
        Assert.Contains("1", lines);
        foreach (var card in DatabaseManager.CurrentCompany.CardText)
            Assert.Contains(card["Title"], lines);
    }

    [Fact]
    public void SmallComponentsCountMoveAndLock()
    {
        var game = new Game();
        // Right after startup, some OnGUI label reads 30.
        Assert.Contains("30", GUI.labels.Values);
        game.Run("click Jogar", "wait 1");
        Assert.Equal(0, GameObject.Find("Tempo0").GetComponent<UnityEngine.UI.Image>().fillAmount);

        game.Run("click Avancar");
        ControlButtons control = Object.FindObjectOfType<ControlButtons>();
        // A click on Avancar locks the control buttons, and the lock is gone a second later.
        Assert.False(control.canClick);
        game.Run("wait 1");
        Assert.True(control.canClick);

        GameObject destination = GameObject.Find("Baralho");
        destination.SetActive(false);
        FichaAnim chip = Object.Instantiate(BetController.Instance.FichaPrefab).GetComponent<FichaAnim>();
        chip.DestObj = destination;
        // The chip flies to a destination that was switched off beforehand: half a second in, it
        // is still drawn, and a second later it is gone and the destination is active again.
        game.Run("wait 0.5");
        Assert.True(chip.GetComponent<SpriteRenderer>().enabled);
        game.Run("wait 1");
        Assert.True(chip == null);
        Assert.True(destination.activeSelf);

        var mover = new GameObject("Mover").AddComponent<DOTMove>();
        mover.target = mover.transform;
        mover.duration = 1;
        mover.Play(new Vector3(10, 0, 0));
        var turner = mover.gameObject.AddComponent<DOTRotateToBlend>();
        turner.target = mover.transform;
        turner.duration = 1;
        turner.Play(new Vector3(0, 90, 0));
        // Run turns 1.1 seconds into 33 frames of 1/30, the ceiling of 33 less a small margin,
        // which is enough for both one-second tweens to end at x 10 and 90 degrees.
        game.Run("wait 1.1");
        Assert.Equal(10, mover.transform.position.x, 3);
        Assert.Equal(90, mover.transform.localEulerAngles.y, 3);

        Object.FindObjectOfType<TimeController>().TimeScale = 2;
        game.Run("wait 0.1");
        // A 0.1 second wait is three frames, which is enough for TimeController to pass its value
        // on to Time.timeScale.
        Assert.Equal(2, Time.timeScale);
        var queue = mover.gameObject.AddComponent<SetRenderQueue>();
        queue.renderQueue = 3100;
        queue.targetMaterials = new[] { new Material() };
        game.Run("wait 0.1");
        // A tenth of a second later, the material carries the render queue set on the component.
        Assert.Equal(3100, queue.targetMaterials[0].renderQueue);
    }
}
