using mauiNET8PsychicMiniGames;
using Xunit;

namespace PsychicMiniGames.Tests;

/// <summary>A game page as the home page offers it, with the scoring rule its ShowResult applies.</summary>
public record Game(int Index, string Page, int Rounds, string[] Targets, string[] Cards, int OddsAbove, string Key, string Tag)
{
    public int[] Stats => Key switch
    {
        "Voyance" => GlobalVariables.statsVoyance,
        "Sentience" => GlobalVariables.statsSentience,
        "Scence" => GlobalVariables.statsScence,
        "Remote" => GlobalVariables.statsRemote,
        "Manifest" => GlobalVariables.statsManifest,
        _ => GlobalVariables.statsCognizance,
    };

    /// <summary>Base 50 and 50 a hit, 100 a hit above the odds, 500 for a perfect game, times the multiplier.</summary>
    public int Points(int score, double multiplier) =>
        Convert.ToInt32((50 + 50 * score + Math.Max(0, score - OddsAbove) * 100 + (score == Rounds ? 500 : 0)) * multiplier);

    public override string ToString() => Page;
}

public class GameTests
{
    public static readonly Game Voyance = new(0, "ActivityVoyance", 20, new[] { "btn1" }, new[] { "btn1", "btn2", "btn3", "btn4", "btn5" }, 4, "Voyance", "~VO");
    public static readonly Game Sentience = new(1, "ActivitySentience", 15, new[] { "imgChakra1" }, Enumerable.Range(1, 7).Select(i => "imgChakra" + i).ToArray(), 2, "Sentience", "~ST");
    public static readonly Game Scence = new(2, "ActivityScence", 12, new[] { "imgTop" }, new[] { "imgTop", "imgLeft", "imgRight", "imgBottom" }, 3, "Scence", "~SC");
    public static readonly Game Remote = new(4, "ActivityRemote", 8, new[] { "btnArrowR", "imgLocation1" }, new[] { "imgLocation1", "imgLocation2", "imgLocation3" }, 3, "Remote", "~RE");
    public static readonly Game Influence = new(5, "ActivityInfluence", 20, new[] { "btn1" }, Enumerable.Range(1, 6).Select(i => "btn" + i).ToArray(), 4, "Manifest", "~MA");

    public static TheoryData<Game> CharmGames => new() { Voyance, Sentience, Scence, Remote, Influence };

    static void Ready(int charms)
    {
        TestApp.GoHome();
        TestApp.Ui(() =>
        {
            GlobalVariables.boolOnline = true;
            GlobalVariables.boolDoublePointsDay = false;
            GlobalVariables.dblMultiplier = 1;
            GlobalVariables.intCharms[0] = GlobalVariables.intCharms[1] = GlobalVariables.intCharms[2] = charms;
            GlobalVariables.SaveCharms();
        });
    }

    [Theory]
    [MemberData(nameof(CharmGames))]
    public void BackAsksBeforeLeavingAndExitSavesNothing(Game game)
    {
        Ready(1);
        int games = GlobalVariables.intTotalGames;
        var phone = TestApp.Phone;
        TestApp.OpenGame(game.Index, game.Page);
        phone.Back();
        phone.Tap("Cancel");
        Assert.Contains("== " + game.Page, phone.Show());
        phone.Back();
        phone.Tap("Exit");
        TestApp.WaitFor("== MainPage");
        Assert.Equal(games, GlobalVariables.intTotalGames);
    }

    [Theory]
    [MemberData(nameof(CharmGames))]
    public void WithNoCharmLeftTheCharmOffersAPurchaseOnlineAndNeedsTheInternetOffline(Game game)
    {
        Ready(0);
        var phone = TestApp.Phone;
        TestApp.OpenGame(game.Index, game.Page);
        phone.Tap("btnCharmTimeTurner");
        TestApp.WaitFor("You are out of Time-Turner charms");
        phone.Tap("Confirm");
        phone.Wait(200);
        Assert.Equal(0, GlobalVariables.intCharms[0]);
        Assert.Equal(0, TestApp.GetInt("CharmStats", "TimeTurner"));

        TestApp.Ui(() => GlobalVariables.boolOnline = false);
        try
        {
            phone.Tap("btnCharmTimeTurner");
            TestApp.WaitFor("Internet Required");
        }
        finally
        {
            TestApp.Ui(() => GlobalVariables.boolOnline = true);
        }
    }
}
