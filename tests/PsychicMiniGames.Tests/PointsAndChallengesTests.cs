/*
 * Checks the point and challenge bookkeeping in GlobalVariables. It covers adding points, the
 * challenge rewards together with the daily streak, and the rolling 30-day total kept in the
 * MonthlyScores library under yyMMdd keys. All work runs inside TestApp.Ui on the UI thread, and
 * each test first sets the globals and stored values it depends on.
 */
using System.Globalization;
using mauiNET8PsychicMiniGames;
using Xunit;

namespace PsychicMiniGames.Tests;

public class PointsAndChallengesTests
{
    /// <summary>
    /// Builds the MonthlyScores key for a day counted back from today in UTC; 2 June 2026, for
    /// example, gives 260602.
    /// </summary>
    static string Today(int daysAgo = 0) => DateTime.UtcNow.AddDays(-daysAgo).ToString("yyMMdd", CultureInfo.InvariantCulture);

    [Fact]
    public void UpdatePointsAddsAndSavesOnlyOnline()
    {
        TestApp.GoHome();
        TestApp.Ui(() =>
        {
            GlobalVariables.intPoints = 1000;
            // Reads today's stored total first, because other tests may already have added to it.
            // A missing key reads as -1, hence the Math.Max below.
            int today = TestApp.GetInt("MonthlyScores", Today());
            // While offline, UpdatePoints leaves the balance alone.
            GlobalVariables.boolOnline = false;
            GlobalVariables.UpdatePoints(300);
            Assert.Equal(1000, GlobalVariables.intPoints);

            GlobalVariables.boolOnline = true;
            GlobalVariables.UpdatePoints(300);
            Assert.Equal(1300, GlobalVariables.intPoints);
            Assert.Equal(1300, TestApp.GetInt("Scores", "TotalPoints"));
            // The same 300 points are also added to today's monthly entry.
            Assert.Equal(Math.Max(today, 0) + 300, TestApp.GetInt("MonthlyScores", Today()));
        });
    }

    [Fact]
    public void ChallengesRewardTheFirstGameOnceAndCountGamesAndDays()
    {
        TestApp.GoHome();
        var data = GlobalVariables.sharedDataService;
        TestApp.Ui(() =>
        {
            // Start state: no challenge done, 3 games played, a 5-day streak, and the last game on
            // 1 June.
            GlobalVariables.boolOnline = true;
            GlobalVariables.boolCH_FirstGame = false;
            GlobalVariables.boolCH_7Days = false;
            GlobalVariables.boolCH_BTO = false;
            GlobalVariables.intTotalGames = 3;
            GlobalVariables.intPoints = 0;
            data.SaveInt("DayStats", "DaysInRow", 5);
            data.SaveString("DayStats", "LastGame", "06/01/2026");

            // A game on the next day pays 500 for the first-game challenge and raises total games
            // from 3 to 4. It also grows the streak to 6 and stores LastGame in MM/dd/yyyy form.
            GlobalVariables.CheckChallenges(false, new DateTime(2026, 6, 2));
            Assert.True(data.GetBoolean("Challenges", "FirstGame", false));
            Assert.Equal(500, GlobalVariables.intPoints);
            Assert.Equal(4, TestApp.GetInt("Scores", "TotalGames"));
            Assert.Equal(6, TestApp.GetInt("DayStats", "DaysInRow"));
            Assert.Equal("06/02/2026", data.GetString("DayStats", "LastGame", ""));

            // The seventh day in a row unlocks its challenge; the first game pays only once.
            GlobalVariables.CheckChallenges(false, new DateTime(2026, 6, 3));
            Assert.Equal(7, TestApp.GetInt("DayStats", "DaysInRow"));
            Assert.True(data.GetBoolean("Challenges", "7Days", false));
            Assert.Equal(500 + 2500, GlobalVariables.intPoints);

            // A second game on the same day keeps the count; beating the odds pays 500.
            GlobalVariables.CheckChallenges(true, new DateTime(2026, 6, 3));
            Assert.Equal(7, TestApp.GetInt("DayStats", "DaysInRow"));
            Assert.True(data.GetBoolean("Challenges", "BTO", false));
            Assert.Equal(500 + 2500 + 500, GlobalVariables.intPoints);
            // TotalGames counts every call, so three calls starting from 3 give 6.
            Assert.Equal(6, TestApp.GetInt("Scores", "TotalGames"));

            // Beating the odds pays once; a gap of two days or more starts the count again.
            GlobalVariables.CheckChallenges(true, new DateTime(2026, 6, 6));
            Assert.Equal(500 + 2500 + 500, GlobalVariables.intPoints);
            // From 3 June to 6 June is a three-day gap, so the streak starts again at 1.
            Assert.Equal(1, TestApp.GetInt("DayStats", "DaysInRow"));
        });
    }

    [Fact]
    public void MonthlyPointsTotalTheLast30DaysAndDropOlderDays()
    {
        TestApp.GoHome();
        var data = GlobalVariables.sharedDataService;
        TestApp.Ui(() =>
        {
            // Clears the library, so only the three entries below are summed.
            data.DeleteEntireLibrary("MonthlyScores");
            data.SaveInt("MonthlyScores", Today(), 100);
            data.SaveInt("MonthlyScores", Today(29), 50);
            // 30 days ago is outside the window, so the total is 100 + 50 = 150, and the 7000
            // entry is deleted instead of counted.
            data.SaveInt("MonthlyScores", Today(30), 7000);

            Assert.Equal(150, GlobalVariables.CalculateMonthlyPoints());
            Assert.Equal(-1, TestApp.GetInt("MonthlyScores", Today(30)));
            Assert.Equal(50, TestApp.GetInt("MonthlyScores", Today(29)));
        });
    }
}
