using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The high score lists (local, and the server stand-in's pages) and the cards panel.</summary>
public class ScoreCardTests
{
    /// <summary>A fresh process whose save holds the manual user Ann (login registers her on the server stand-in as user 1),
    /// with its own empty card file.</summary>
    static void StartAsAnn()
    {
        PlayerPrefs.FilePath = SaveFile.Location;
        PlayerPrefs.SetString("UserNameV1", "Ann");
        PlayerPrefs.SetString("LoginMode", "Manual");
        PlayerPrefs.SetString("Alias", "Ann");
        Host.Start(PlayerPrefs.FilePath);
        Host.Wait(2);
        Assert.Equal(1, ApplicationModel.UserInfo.UserID);
    }

    /// <summary>A normal run from the menu, past the taunt.</summary>
    static void StartRun()
    {
        Host.Send("MenuScreenController", "StartGameNormal");
        Host.Wait(6);
        while (GameObject.Find("TauntScene(Clone)") != null) Host.Send("TauntScene(Clone)", "OnContinueClicked");
    }

    /// <summary>Plays (the hero held where it shoots) for some seconds and exits to the menu.</summary>
    static void PlayAndExit(float seconds)
    {
        Host.Touch(360, 300);
        Host.Wait(seconds);
        Host.Release();
        Host.Send("GameController", "ExitBtnClicked");
        Host.Wait(3);
        Assert.Equal(0, EngineHost.LoadedScene);
    }

    static void AddServerScores(string mode, int count, int from)
    {
        for (int i = 0; i < count; i++)
            GameServer.AddScore(GameServer.CreateUser("p" + mode + (from + i), "Manual", "p" + (from + i)), (from + i) * 10, mode);
    }

    static HighScoreRow[] Rows() { return Scene.Get("highScoreTableContainer").GetComponentsInChildren<HighScoreRow>(); }
    static string[] Column(System.Func<HighScoreRow, Text> c) { return Rows().Select(r => c(r).text).ToArray(); }

    static void Scroll()
    {
        Host.Wait(2.1f);
        Scene.Get("verticalScrollbar").GetComponent<Scrollbar>().value = 0.1f;
        Host.Send("MenuScreenController", "HighScoreScrollbarValueChanged");
        Host.Wait(0.5f);
    }

    [Fact]
    public void LocalListShowsTwoExitedRunsHighestFirstUnderTheAliasAndDoesNotPage()
    {
        StartAsAnn();
        StartRun();
        PlayAndExit(3);
        StartRun();
        PlayAndExit(12);
        Host.Send("MenuScreenController", "HighScoreBtnClicked");
        Host.Wait(2);
        Host.Send("MenuScreenController", "LoadLocalHighScore");
        int[] points = Column(r => r.pointsTxt).Select(int.Parse).ToArray();
        Assert.Equal(2, points.Length);
        Assert.True(points[0] > points[1]);
        Assert.Equal(new[] { "1", "2" }, Column(r => r.rankTxt));
        Assert.Equal(new[] { "Ann", "Ann" }, Column(r => r.aliasTxt));
        Assert.Equal(points.OrderBy(p => p), HighScoreService.Instance.GetLocalHighScores().OrderBy(p => p));
        // The local list is never paged from the server, which holds Ann's general score.
        GameServer.AddScore(1, 5, "general");
        Scroll();
        Assert.Equal(2, Rows().Length);
    }

    [Fact]
    public void GeneralListPagesOnScrollHighlightsThePlayerAndStopsAfterAnEmptyPage()
    {
        StartAsAnn();
        AddServerScores("general", 25, 1);
        GameServer.AddScore(1, 125, "general");
        GameServer.AddScore(1, 5, "daily");
        Host.Send("MenuScreenController", "HighScoreBtnClicked");
        Host.Wait(2);
        Assert.False(Scene.Active("friendsOptions"));
        Assert.False(Scene.Active("highScoreActivity"));
        Assert.Equal(Enumerable.Range(1, 20).Select(i => i + ""), Column(r => r.rankTxt));
        Assert.Equal("P25", Rows()[0].aliasTxt.text);
        Assert.Equal("250", Rows()[0].pointsTxt.text);
        // Ann's 125 is 14th; only her row is highlighted.
        Assert.Equal(new[] { 13 }, Enumerable.Range(0, 20).Where(i => Rows()[i].highlight.activeSelf));
        Assert.Equal("ANN", Rows()[13].aliasTxt.text);

        Scroll();
        Assert.Equal(26, Rows().Length);
        Assert.Equal(new[] { "21", "22", "23", "24", "25", "26" }, Column(r => r.rankTxt).Skip(20));
        Assert.Equal("10", Rows()[25].pointsTxt.text);

        Scroll();
        Assert.Equal(26, Rows().Length);
        // After the empty third page no page is asked for, though the server now has a fourth.
        AddServerScores("general", 60, 100);
        Scroll();
        Assert.Equal(26, Rows().Length);
        Assert.False(Scene.Active("highScoreActivity"));
    }

    [Fact]
    public void DailyListShowsOnlyDailyScoresAndPagesTheDailyList()
    {
        StartAsAnn();
        AddServerScores("daily", 21, 1);
        AddServerScores("general", 3, 50);
        Host.Send("MenuScreenController", "HighScoreBtnClicked");
        Host.Wait(2);
        Host.Send("MenuScreenController", "LoadDailyHighScore");
        Host.Wait(0.5f);
        Assert.Equal(20, Rows().Length);
        Assert.Equal("210", Rows()[0].pointsTxt.text);
        Scroll();
        Assert.Equal(Enumerable.Range(1, 21).Reverse().Select(i => i * 10 + ""), Column(r => r.pointsTxt));
    }

    /// <summary>Nobody is signed in, so the player has no friends: the "friends" option lists the player's own scores.</summary>
    [Fact]
    public void FriendsOptionListsOnlyThePlayerThenAllAgain()
    {
        StartAsAnn();
        AddServerScores("general", 3, 1);
        GameServer.AddScore(1, 15, "general");
        Host.Send("MenuScreenController", "HighScoreBtnClicked");
        Host.Wait(2);
        Assert.Equal(4, Rows().Length);
        Host.Send("MenuScreenController", "NextFriendOptionClicked");
        Host.Wait(0.5f);
        Assert.Equal(new[] { "ANN" }, Column(r => r.aliasTxt));
        Host.Send("MenuScreenController", "NextFriendOptionClicked");
        Host.Wait(0.5f);
        Assert.Equal(new[] { "P3", "P2", "ANN", "P1" }, Column(r => r.aliasTxt));
    }

    /// <summary>A page whose request fails is asked for again on the next scroll.</summary>
    [Fact]
    public void ServerDownShowsNoRowsEndsTheLoadingAndTheNextScrollAsksForThatPageAgain()
    {
        StartAsAnn();
        AddServerScores("general", 3, 1);
        GameServer.Online = false;
        Host.Send("MenuScreenController", "HighScoreBtnClicked");
        Host.Wait(2);
        Assert.Empty(Rows());
        Assert.False(Scene.Active("highScoreActivity"));
        GameServer.Online = true;
        Scroll();
        Assert.Equal(new[] { "1", "2", "3" }, Column(r => r.rankTxt));
    }

    [Fact]
    public void CardsPanelShowsFoundAndUnknownCardsAndFadesTheDetailsInAndOut()
    {
        StartAsAnn();
        CardsService.Instance.CardFound("4");
        Host.Send("MenuScreenController", "ShowCards");
        Host.Wait(2);
        GameObject table = Scene.Get("cardsTable");
        Assert.Equal(12, table.transform.childCount);
        Assert.Equal(11, table.GetComponentsInChildren<Text>().Count(t => t.text == "?"));
        Assert.Equal("Kim", Scene.Text("cardName"));

        Image fade = Scene.Get("cardDetailsPanelImage").GetComponent<Image>();
        Host.Send("cardPrefab(Clone)", "OnClick");
        Assert.True(Scene.Active("cardDetailsPanel"));
        Assert.Equal("Kim", Scene.Text("title"));
        Assert.Equal("The second boss. Likes rockets.", Scene.Text("description"));
        Host.Wait(0.6f);
        Assert.Equal(200f / 255f, fade.color.a, 3);
        Assert.True(Scene.Get("cardDetailsPanel").GetComponent<Button>().enabled);

        Host.Send("MenuScreenController", "HideCardDetails");
        Assert.False(Scene.Active("cardDetailsPanel"));
        Host.Wait(0.6f);
        Assert.Equal(0f, fade.color.a, 3);
        Assert.False(fade.enabled);
        Assert.False(Scene.Get("cardDetailsPanel").GetComponent<Button>().enabled);
    }

    /// <summary>A card is looted in a run and shows as found in the menu afterwards; its achievement goes to the Social
    /// stand-in for a player without a manual user, and not for a manual user.</summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CardPickedUpInARunShowsAsFoundAndReportsItsAchievementUnlessManual(bool manual)
    {
        if (manual) StartAsAnn();
        else { Host.Start(); Host.Wait(2); }
        StartRun();
        Host.Set("itemIdInput", "c3");
        Host.Send("GameController", "SpawnItem");
        Host.Touch(360, 640);
        Host.Wait(1);
        Assert.Equal(manual ? new string[0] : new[] { "card_found", "card_3" }, AchievementsService.Instance.Reported.Where(a => a.StartsWith("card")));
        if (manual) Assert.Empty(AchievementsService.Instance.Reported);
        PlayAndExit(1);
        Host.Send("MenuScreenController", "ShowCards");
        Host.Wait(2);
        Assert.Equal("Robin", Scene.Text("cardName"));
        Assert.Equal(11, Scene.Get("cardsTable").GetComponentsInChildren<Text>().Count(t => t.text == "?"));
    }
}
