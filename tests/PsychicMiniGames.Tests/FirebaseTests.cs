/*
 * Drives SharedFirebaseService against a JSON file in the test data folder. Service writes the
 * database contents before creating the service, and Database reads the file back to see what a
 * call wrote. Covered are anonymous login, leaderboard ranking and deposits, monthly expiry, bonus
 * and upgrade code lists, 24-hour offers, redemptions, diagnostics and error reports, and reads of
 * a file that isn't JSON. Timestamps come from Stamp, relative to the current UTC time, so the age
 * rules hold whenever the tests run.
 */
using System.Globalization;
using System.Text.Json.Nodes;
using Firebase;
using Firebase.Auth;
using mauiNET8PsychicMiniGames;
using Xunit;

namespace PsychicMiniGames.Tests;

public class FirebaseTests
{
    static string DatabaseFile => Path.Combine(TestApp.DataFolder, "firebase-database.json");

    /// <summary>
    /// GoHome comes first so the app is up before the file is replaced. Each call overwrites the
    /// file, so a later Service call discards earlier contents.
    /// </summary>
    static MainActivity.SharedFirebaseService Service(string database)
    {
        TestApp.GoHome();
        File.WriteAllText(DatabaseFile, database);
        return new MainActivity.SharedFirebaseService();
    }

    static JsonNode Database() => JsonNode.Parse(File.ReadAllText(DatabaseFile))!;

    /// <summary>
    /// For example, Stamp(TimeSpan.FromDays(40), "yyMMdd") gives the UTC date forty days back. It
    /// is formatted with the invariant culture so the digits don't depend on the machine's
    /// settings.
    /// </summary>
    static string Stamp(TimeSpan ago, string format) => DateTime.UtcNow.Subtract(ago).ToString(format, CultureInfo.InvariantCulture);

    [Fact]
    public async Task LoginSignsInAnonymouslyAndInitialisesTheApp()
    {
        var service = Service("{}");
        Assert.True(await service.LoginUser());
        Assert.NotNull(FirebaseApp.Instance);
        Assert.False(string.IsNullOrEmpty(FirebaseAuth.Instance.CurrentUser!.Uid));
    }

    [Fact]
    public async Task LeaderboardRanksDepositsThePlayerAndDropsOldMonthlyEntries()
    {
        // Entries are name|score, and monthly ones add ~yyMMdd. The 40-day-old entry has the
        // largest score, so its absence from the monthly text shows that age, not score, removed
        // it.
        string today = Stamp(TimeSpan.Zero, "yyMMdd");
        string old = Stamp(TimeSpan.FromDays(40), "yyMMdd");
        var service = Service("{\"leaderboard\":{\"a\":\"Ann|5000\",\"b\":\"Bob|12000\",\"c\":\"Cy|800\"}," +
            "\"leaderboardMonthly\":{\"x\":\"Xe|900~" + today + "\",\"old\":\"Old|99999~" + old + "\"}}");
        TestApp.Ui(() =>
        {
            // With 3000 points and none spent, the player's entry is expected as Tester|3000 under
            // the username key.
            GlobalVariables.intPoints = 3000;
            GlobalVariables.intSpentPoints = 0;
            GlobalVariables.strName = "Tester";
            GlobalVariables.strUsername = "Tester260101";
        });

        Assert.True(await service.RetrieveLeaderboardAsync(true));

        string nl = Environment.NewLine;
        // Ranks descend by score, with a blank line after each. Names and scores go to separate
        // strings; 12000 is group-formatted in the current culture, while 800 needs no separator.
        Assert.Equal("1.      Bob" + nl + nl + "2.      Ann" + nl + nl + "3.      Cy" + nl + nl, GlobalVariables.strLBAllTime1);
        Assert.Equal(string.Format("{0:n0}", 12000) + nl + nl + string.Format("{0:n0}", 5000) + nl + nl + "800" + nl + nl, GlobalVariables.strLBAllTime2);
        Assert.StartsWith("1.      Xe", GlobalVariables.strLBMonthly1);
        Assert.DoesNotContain("Old", GlobalVariables.strLBMonthly1);
        var database = Database();
        Assert.Equal("Tester|3000", (string?)database["leaderboard"]!["Tester260101"]);
        Assert.Null(database["leaderboardMonthly"]!["old"]);

        // An empty database has no leaderboard, and retrieval reports false.
        Assert.False(await Service("{}").RetrieveLeaderboardAsync(true));
    }

    [Fact]
    public async Task DepositsBeatTheLowestScoreAndCleanUpRemovesLowerEntries()
    {
        // "bad" has no |score part, and it must survive the cleanup untouched.
        var service = Service("{\"leaderboard\":{\"a\":\"Ann|5000\",\"c\":\"Cy|800\",\"bad\":\"no score\"}}");
        await service.LoginUser();
        // With the lowest board score at 1000, the 900 deposit is refused and the 4000 one stored.
        // Afterwards Cy's 800 is gone, while Ann's 5000 and the unparseable entry stay.
        TestApp.Ui(() => GlobalVariables.intLowestLBScore = 1000);
        await service.DepositHighScore(900, "Low", "low1");
        await service.DepositHighScore(4000, "High", "high1");
        var board = Database()["leaderboard"]!;
        Assert.Null(board["low1"]);
        Assert.Equal("High|4000", (string?)board["high1"]);
        Assert.Null(board["c"]);
        Assert.Equal("no score", (string?)board["bad"]);

        TestApp.Ui(() => GlobalVariables.intLowestMonthlyScore = 0);
        // A monthly entry is stored with the given date after a '~'.
        await service.DepositMonthlyScore(700, "Month", "m1", "260102");
        Assert.Equal("Month|700~260102", (string?)Database()["leaderboardMonthly"]!["m1"]);
    }

    [Fact]
    public async Task BonusCodesPayByTheirPrefixOnceAndUnknownCodesPayNothing()
    {
        // BonusCodes and UpgradeCodes are separate lists: PopulateCodeList(0) loads the bonus list
        // and PopulateCodeList(1) loads the upgrade list.
        var service = Service("{\"BonusCodes\":{\"iac1234\":true,\"rwd5678\":true},\"UpgradeCodes\":{\"upg0001\":true}}");
        Assert.True(await service.PopulateCodeList(0));

        // An iac code pays 5000, sets the social bonus in the globals and the saved challenges,
        // and is deleted from the database so it pays once. An rwd code pays 1000, and an unlisted
        // one pays 0.
        Assert.Equal(5000, await service.CheckBonusCode("iac1234"));
        Assert.True(GlobalVariables.boolBO_Social);
        Assert.True(GlobalVariables.sharedDataService.GetBoolean("Challenges", "BonusInsta", false));
        Assert.Null(Database()["BonusCodes"]!["iac1234"]);
        Assert.Equal(1000, await service.CheckBonusCode("rwd5678"));
        Assert.Equal(0, await service.CheckBonusCode("nope123"));

        // Upgrade codes are a list of their own, and none of them is a bonus.
        Assert.True(await service.PopulateCodeList(1));
        Assert.Equal(0, await service.CheckBonusCode("upg0001"));
    }

    [Fact]
    public async Task OffersOfTheLast24HoursTurnOnTheirDay()
    {
        // Two hours old is inside the 24-hour window; thirty hours is outside it.
        string recent = Stamp(TimeSpan.FromHours(2), "yyMMddHHmmss");
        string stale = Stamp(TimeSpan.FromHours(30), "yyMMddHHmmss");
        await Service("{}").LoginUser();

        Assert.True(await Service("{\"Offers\":{\"double\":\"" + recent + "\"}}").CheckOffers(DateTime.UtcNow));
        Assert.True(GlobalVariables.boolDoublePointsDay);
        Assert.False(GlobalVariables.boolDiscountDay);
        // timeBonusExpiry holds the offer's own timestamp, equal to the second.
        Assert.Equal(recent, GlobalVariables.timeBonusExpiry.ToString("yyMMddHHmmss", CultureInfo.InvariantCulture));

        // A stale double beside a recent discount turns on only the discount, and it clears the
        // double flag left by the previous check.
        Assert.True(await Service("{\"Offers\":{\"double\":\"" + stale + "\",\"discount\":\"" + recent + "\"}}").CheckOffers(DateTime.UtcNow));
        Assert.True(GlobalVariables.boolDiscountDay);
        Assert.False(GlobalVariables.boolDoublePointsDay);

        // Only stale offers, or no offers at all, make CheckOffers return false.
        Assert.False(await Service("{\"Offers\":{\"double\":\"" + stale + "\"}}").CheckOffers(DateTime.UtcNow));
        Assert.False(await Service("{}").CheckOffers(DateTime.UtcNow));
        TestApp.Ui(() => GlobalVariables.boolDiscountDay = false);

        var service = Service("{}");
        // DepositAdminOffer isn't awaited, so the test pauses before reading the file.
        service.DepositAdminOffer("double", recent);
        await Task.Delay(200);
        Assert.Equal(recent, (string?)Database()["Offers"]!["double"]);
    }

    [Fact]
    public async Task RedemptionsReportsAndErrorsAreWritten()
    {
        var service = Service("{}");
        TestApp.Ui(() => GlobalVariables.strUsername = "Tester260101");
        // RedeemPoints isn't awaited either. Type 1 files the line under Redemptions/Trees with a
        // key the test doesn't know, so the values are searched.
        service.RedeemPoints(1, "Tester|tester@mail.example|150000");
        await Task.Delay(200);
        Assert.Contains("Tester|tester@mail.example|150000", Database()["Redemptions"]!["Trees"]!.AsObject().Select(p => (string?)p.Value));

        Assert.True(await service.SubmitDiagnosticReport("points ok"));
        // The diagnostic report is keyed by the current username.
        Assert.Equal("points ok", (string?)Database()["Diagnostics"]!["Tester260101"]);

        Assert.True(await service.ReportError("Method()", "boom"));
        // Errors are stored as "username | method | message". An empty message isn't reported, and
        // the call returns false.
        Assert.Contains("Tester260101 | Method() | boom", Database()["Errors"]!.AsObject().Select(p => (string?)p.Value));
        Assert.False(await service.ReportError("Method()", ""));
    }

    [Fact]
    public async Task ACancelledReadEndsInEachMethodsCatch()
    {
        await Service("{}").LoginUser();
        // Content that isn't JSON makes each read fail, so each method returns false from its
        // catch. The file is then reset to {} for later tests.
        var service = Service("this is not a database");
        Assert.False(await service.RetrieveLeaderboardAsync(true));
        Assert.False(await service.CheckOffers(DateTime.UtcNow));
        Assert.False(await service.PopulateCodeList(0));
        File.WriteAllText(DatabaseFile, "{}");
    }
}
