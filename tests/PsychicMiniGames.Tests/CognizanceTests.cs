/*
 * Plays Cognizance from the home page and checks its result screen, saved scores and the home
 * quick stats, then how replay and the back button behave. Globals are set first so scoring runs
 * at multiplier 1 with no double-points day. The expected points come from Game.Points with this
 * game's 10 rounds and odds above 7. After the result the test returns home and taps Next once per
 * game index to reach the game's quick-stats card.
 */
using mauiNET8PsychicMiniGames;
using Xunit;

namespace PsychicMiniGames.Tests;

public class CognizanceTests
{
    /// <summary>
    /// Index 3, ten rounds, three lanes, odds above 7. A score of 9 gives 50 + 450 + (9 − 7) × 100
    /// = 700 points, and a perfect 10 gives 50 + 500 + 300 + 500 = 1350.
    /// </summary>
    static readonly Game Cognizance = new(3, "ActivityCognizance", 10, new[] { "btnLane1", "btnLane2", "btnLane3" }, 7, "Cognizance", "~CO");

    [Fact]
    public void AGameFromTheHomePageEndsInItsResultAndUpdatesTheQuickStats()
    {
        TestApp.GoHome();
        var data = GlobalVariables.sharedDataService;
        TestApp.Ui(() =>
        {
            GlobalVariables.boolOnline = true;
            GlobalVariables.boolDoublePointsDay = false;
            GlobalVariables.dblMultiplier = 1;
            GlobalVariables.statsCognizance[0] = 0;
            GlobalVariables.statsCognizance[1] = 0;
        });
        int games = GlobalVariables.intTotalGames;
        TestApp.OpenGame(3, "ActivityCognizance");

        string screen = TestApp.PlayToResult("btnLane2");
        int score = TestApp.NumberAfter(screen, "tboxFinalScore Label \"FINAL SCORE:");
        int points = Cognizance.Points(score, 1);
        Assert.Contains("tboxScore Label \"Score: " + score + "\"", screen);
        Assert.Contains("tboxRound Label \"Round 10 of 10\"", screen);
        Assert.Contains("tboxFinalPoints Label \"TOTAL POINTS:   " + points + "\"", screen);
        Assert.Equal(points, TestApp.GetInt("Scores", "TotalPointsCognizance"));
        Assert.EndsWith("~CO" + points, data.GetString("Scores", "PointsHistory", ""));
        Assert.Equal(games + 1, GlobalVariables.intTotalGames);
        Assert.Equal(GlobalVariables.intPoints, TestApp.GetInt("Scores", "TotalPoints"));
        // The saved top score is checked only for a positive score; with zero, the quick stats
        // show '-' instead.
        if (score > 0)
        {
            Assert.Equal(score, TestApp.GetInt("Scores", "TopScoreCognizance"));
        }

        TestApp.Phone.Tap("CONTINUE");
        TestApp.WaitFor("== MainPage");
        TestApp.Phone.Tap("Start");
        TestApp.Phone.Wait(600);
        TestApp.GoPastPopups();
        // Three Next taps move from the first game's card to index 3, this game's card.
        for (int i = 0; i < 3; i++)
        {
            TestApp.Phone.Tap("Next");
        }
        screen = TestApp.Phone.Show();
        Assert.Contains("tboxQuickHighScore Label \"" + (score > 0 ? score.ToString() : "-") + "\"", screen);
        Assert.Contains("tboxQuickXP Label \"" + points + "\"", screen);
    }

    [Fact]
    public void ReplayStartsAgainAndBackAsksBeforeLeaving()
    {
        TestApp.GoHome();
        var phone = TestApp.Phone;
        TestApp.OpenGame(3, "ActivityCognizance");
        phone.Tap("btnLane1");
        TestApp.WaitFor("tboxRound Label \"Round 2 of 10\"");

        // Cancel on the leave prompt must keep the game page showing.
        phone.Back();
        phone.Tap("Cancel");
        Assert.Contains("== ActivityCognizance", phone.Show());

        TestApp.PlayToResult("btnLane1");
        phone.Tap("REPLAY");
        string screen = phone.Show();
        Assert.Contains("tboxRound Label \"Round 1 of 10\"", screen);
        Assert.Contains("tboxScore Label \"Score: 0\"", screen);
        Assert.DoesNotContain("tboxFinalScore", screen);

        // Exiting after a replay saves nothing, so the total game count stays where it was.
        int games = GlobalVariables.intTotalGames;
        phone.Back();
        phone.Tap("Exit");
        TestApp.WaitFor("== MainPage");
        Assert.Equal(games, GlobalVariables.intTotalGames);
    }
}
