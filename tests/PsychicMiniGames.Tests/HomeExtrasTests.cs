/*
 * Covers home-page features outside the games: leaderboards online and offline, challenge unlock
 * boxes and the 50-games challenge, bonus links and claims, bonus-code redemption, the
 * double-points offer box and timer, What's New, the rating prompt, the notification request,
 * feedback links and score reset. Database writes the JSON file the Firebase service reads, and
 * LastIntent is the data of the newest intent the app started. Saved or global state is set before
 * a feature is triggered, often by calling the home page's own method through CallHome, and put
 * back where later tests would see it.
 */
using Android.Content;
using mauiNET8PsychicMiniGames;
using Microsoft.Maui.Networking;
using Xunit;

namespace PsychicMiniGames.Tests;

public class HomeExtrasTests
{
    static void Database(string json) => File.WriteAllText(Path.Combine(TestApp.DataFolder, "firebase-database.json"), json);

    /// <summary>
    /// [^1] takes the newest started intent, so each check reads the link from the tap just before
    /// it.
    /// </summary>
    static string LastIntent => Context.StartedIntents[^1].Data!.ToString();

    static void OpenBonuses() => TestApp.OpenPointsScreen("Bonuses", "tboxCurrentMultiplier");

    [Fact]
    public void LeaderboardsShowMonthlyAndAllTimeScoresAndNeedTheInternet()
    {
        TestApp.GoHome();
        // Today's date keeps the monthly entry inside the current month's board.
        string today = DateTime.UtcNow.ToString("yyMMdd");
        Database("{\"leaderboard\":{\"a\":\"Ann|5000\"},\"leaderboardMonthly\":{\"m\":\"Mo|900~" + today + "\"}}");
        var phone = TestApp.Phone;
        phone.Tap("Leaderboard");
        // Monthly is the first page shown; Next moves to all-time and Previous back.
        string screen = TestApp.WaitFor("Mo");
        Assert.Contains("tboxLeaderboardSubtitle Label \"Monthly Top Scores\"", screen);

        phone.Tap("Next");
        Assert.Contains("Ann", TestApp.WaitFor("tboxLeaderboardSubtitle Label \"All-Time Top Scores\""));
        phone.Tap("Previous");
        TestApp.WaitFor("tboxLeaderboardSubtitle Label \"Monthly Top Scores\"");

        TestApp.GoHome();
        // Offline, the first board label reads "Internet offline"; online is restored afterwards
        // for later tests.
        TestApp.Ui(() => GlobalVariables.boolOnline = false);
        phone.Tap("Leaderboard");
        Assert.Contains("tboxLB1 Label \"Internet offline\"", TestApp.WaitFor("Internet offline"));
        TestApp.Ui(() => GlobalVariables.boolOnline = true);
    }

    [Fact]
    public void ChallengesShowTheirStateAndANewUnlockOnceAndGameCountsUnlockPast50()
    {
        TestApp.GoHome();
        var data = GlobalVariables.sharedDataService;
        // Of several new unlocks the box shows the last in LoadChallenges' order, RedeemFirst.
        data.SaveBool("Challenges", "RedeemFirst", true);
        data.DeleteEntry("Challenges", "shownboolCH_RedeemFirst");
        var phone = TestApp.Phone;
        TestApp.OpenPointsScreen("Challenges", "'Redeem points'");
        string screen = phone.Show();
        Assert.Contains("checkBoxRedeemFirst CheckBox [x]", screen);
        // Showing the box records the shown flag, so the next visit opens with no box.
        Assert.True(data.GetBoolean("Challenges", "shownboolCH_RedeemFirst", false));
        phone.Tap("btnChallengeUnlockedClose");

        TestApp.OpenPointsScreen("Challenges", "checkBoxRedeemFirst CheckBox [x]");
        Assert.DoesNotContain("tboxChallengeName", phone.Show());

        // A later box shows in full, though the last one's close faded the container out.
        data.DeleteEntry("Challenges", "shownboolCH_RedeemFirst");
        TestApp.OpenPointsScreen("Challenges", "tboxChallengeName");
        // The container's opacity must be back at 1 after the previous close faded it.
        Assert.Equal(1, TestApp.Ui(() => TestApp.Field<VisualElement>(TestApp.Home, "layoutChallengeUnlocked").Opacity));
        phone.Tap("btnChallengeUnlockedClose");

        TestApp.GoHome();
        TestApp.Ui(() =>
        {
            GlobalVariables.boolOnline = true;
            // With 53 games saved and the 50-games challenge unset, LoadData unlocks it and adds
            // 5000 to the saved 100 points, giving 5100.
            GlobalVariables.boolCH_50G = false;
        });
        data.SaveInt("Scores", "TotalGames", 53);
        data.SaveInt("Scores", "TotalPoints", 100);
        TestApp.CallHome("LoadData");
        phone.Wait(100);
        Assert.True(data.GetBoolean("Challenges", "50G", false));
        Assert.Equal(5100, GlobalVariables.intPoints);
        // Resets the saved game count so later LoadData calls start from zero games.
        data.SaveInt("Scores", "TotalGames", 0);
    }

    [Fact]
    public void BonusesOpenTheirLinksAndTheClaimSaysWhichBonus()
    {
        OpenBonuses();
        var phone = TestApp.Phone;
        // The current multiplier is shown in invariant culture with an x after it.
        Assert.Contains("tboxCurrentMultiplier Label \"" + GlobalVariables.dblMultiplier.ToString(System.Globalization.CultureInfo.InvariantCulture) + "x\"", phone.Show());

        // A claimed bonus's button is disabled for good, so the claims run through their handlers.
        TestApp.Click("BtnBonusRR_Clicked");
        // Each claim's dialog button starts an intent, whose link is read through LastIntent.
        phone.Tap("Get App");
        Assert.Equal("market://details?id=com.solnedex.areyoupsychic", LastIntent);
        TestApp.Click("BtnBonusSocial_Clicked");
        phone.Tap("View Insta");
        phone.Wait(100);
        Assert.Equal("https://www.instagram.com/examplestudio/", LastIntent);

        TestApp.Click("BtnBonusYouTube_Clicked");
        phone.Tap("Contact Us");
        phone.Tap("CONTACT US VIA EMAIL");
        phone.Wait(100);
        // The YouTube claim goes through email contact, with the bonus name in quotes inside the
        // mail link.
        Assert.Contains("'YouTube Subscription'", LastIntent);
        Assert.StartsWith("mailto:", LastIntent);
    }

    [Fact]
    public void ABonusCodeIsRedeemedOnceAndBadCodesAreRefused()
    {
        OpenBonuses();
        Database("{\"BonusCodes\":{\"ytb1234\":true}}");
        TestApp.Ui(() =>
        {
            GlobalVariables.boolOnline = true;
            GlobalVariables.intPoints = 0;
        });
        var phone = TestApp.Phone;

        // Types the code into the field found as abcdef1, submits, waits up to 3 s for the answer
        // and clears popups before the next try.
        string Redeem(string code, string answer)
        {
            phone.Tap("Redeem Code");
            TestApp.WaitFor("Submit Code");
            phone.Type("abcdef1", code);
            phone.Tap("Submit Code");
            string screen = TestApp.WaitFor(answer, 3000);
            TestApp.GoPastPopups();
            return screen;
        }

        // The upper-case code matches the lower-case entry, pays 5000 and marks the YouTube bonus.
        // Once used, the code is refused as unknown, and the three-letter code gets the shorter
        // refusal.
        Redeem("YTB1234", "5000 bonus points applied succesfully!");
        Assert.Equal(5000, GlobalVariables.intPoints);
        Assert.True(GlobalVariables.sharedDataService.GetBoolean("Challenges", "BonusYouTube", false));
        Redeem("ytb1234", "That code isn't valid or doesn't exist.");
        Redeem("abc", "That code isn't valid.");
        Assert.Equal(5000, GlobalVariables.intPoints);
    }

    [Fact]
    public void ADoublePointsDayShowsTheOfferBoxWithACountdown()
    {
        TestApp.GoHome();
        // Two hours into a 24-hour offer leaves 22 hours less the seconds since, so the countdown
        // reads 21: followed by the minutes.
        string recent = DateTime.UtcNow.AddHours(-2).ToString("yyMMddHHmmss");
        Database("{\"Offers\":{\"double\":\"" + recent + "\"}}");
        try
        {
            TestApp.CallHome("CheckOffers");
            string screen = TestApp.WaitFor("tboxOfferTimeRemaining Label \"Time Remaining: 21:");
            Assert.Contains("For 24-hours your base Multiplier is doubled", screen);
            // The home bonus timer counts down from the same expiry.
            TestApp.WaitFor("tboxBonusTimer2 Label \"Double-Points Bonus: 21:", 2500);
            TestApp.Phone.Tap("btnOfferClose");

            // A game stops the countdown; the return home starts it again.
            TestApp.OpenGame(0, "ActivityVoyance");
            // GoHome returns the screen text; that exact timer line must disappear within 2.5 s,
            // which shows the countdown ticks again.
            string timer = TestApp.GoHome().Split('\n').Single(line => line.Contains("tboxBonusTimer2"));
            TestApp.WaitUntilGone(timer, 2500);
        }
        finally
        {
            // The finally clears the day so later tests don't inherit it.
            TestApp.Ui(() => GlobalVariables.boolDoublePointsDay = false);
        }
    }

    [Fact]
    public void WhatsNewShowsOncePerVersion()
    {
        TestApp.GoHome();
        // Removing the entry for strWhatsNewVersion makes the box due again. Closing it records
        // the version, so the next LoadData shows nothing.
        GlobalVariables.sharedDataService.DeleteEntry("WhatsNewStat", GlobalVariables.strWhatsNewVersion);
        TestApp.CallHome("LoadData");
        Assert.Contains("New in " + GlobalVariables.strCurrentVersion, TestApp.WaitFor("tboxWhatsNewContent"));
        TestApp.Phone.Tap("btnWhatsNewClose");
        TestApp.Phone.Wait(600);
        TestApp.CallHome("LoadData");
        Assert.DoesNotContain("tboxWhatsNewContent", TestApp.Phone.Show());
    }

    [Fact]
    public void TheRatingPromptAppearsOnceAThresholdAndSureOpensTheStore()
    {
        TestApp.GoHome();
        var data = GlobalVariables.sharedDataService;
        // Deleting the RatingStatus library clears every rating flag, and LoadData reloads them.
        data.DeleteEntireLibrary("RatingStatus");
        TestApp.CallHome("LoadData");
        var phone = TestApp.Phone;
        // At 11 games the prompt appears. Not now records Asked11, so a second request at 11 stays
        // silent.
        TestApp.Ui(() => GlobalVariables.intTotalGames = 11);
        TestApp.CallHome("requestRating");
        phone.Tap("Not now");
        Assert.True(data.GetBoolean("RatingStatus", "Asked11", false));
        TestApp.CallHome("requestRating");
        Assert.DoesNotContain("Share the Love", phone.Show());

        // At 20 games the prompt is asked again. Sure opens the store link, and closing records
        // ProductRated.
        TestApp.Ui(() => GlobalVariables.intTotalGames = 20);
        TestApp.CallHome("requestRating");
        phone.Tap("Sure!");
        Assert.Equal("market://details?id=com.solnedex.psychicminigames", LastIntent);
        phone.Tap("Close");
        Assert.True(data.GetBoolean("RatingStatus", "ProductRated", false));
        TestApp.Ui(() => GlobalVariables.intTotalGames = 0);
    }

    [Fact]
    public void TheFirstGameStartAsksOnceForNotifications()
    {
        TestApp.GoHome();
        // With the flag cleared and the recorded permission list emptied, the first Start shows
        // the request. Got it asks for PostNotifications alone and saves AskNotifications, so the
        // next Start skips it.
        TestApp.Ui(() => GlobalVariables.boolAskedNotificationPermission = false);
        Android.App.Activity.RequestedPermissions.Clear();
        var phone = TestApp.Phone;
        phone.Tap("Start");
        phone.Tap("Got it");
        phone.Wait(100);
        Assert.Equal(new[] { Android.Manifest.Permission.PostNotifications }, Android.App.Activity.RequestedPermissions);
        Assert.True(GlobalVariables.sharedDataService.GetBoolean("Options", "AskNotifications", false));

        TestApp.GoHome();
        phone.Tap("Start");
        Assert.DoesNotContain("Get Notified", phone.Show());
    }

    [Fact]
    public void FeedbackAndBugReportsOpenTheirAddresses()
    {
        TestApp.GoHome();
        var phone = TestApp.Phone;
        phone.Tap("Options");
        // Waits for the Options page to open before tapping its buttons.
        phone.Wait(700);
        phone.Tap("Feedback");
        phone.Tap("MESSAGE US VIA FACEBOOK");
        phone.Wait(100);
        Assert.Equal("https://m.me/SolneDexSoftware", LastIntent);
        phone.Tap("Report a Bug");
        phone.Tap("CONTACT US VIA EMAIL");
        phone.Wait(100);
        Assert.Contains("subject=PMG Bug Feedback", LastIntent);
    }

    [Fact]
    public void ResetScoresClearsEveryTopScoreOnlyAfterConfirming()
    {
        TestApp.GoHome();
        var data = GlobalVariables.sharedDataService;
        // Two top scores are set, rating flags cleared and 11 games reached, so a cancelled reset
        // runs where a rating prompt is due.
        data.SaveInt("Scores", "TopScoreManifest", 9);
        data.SaveInt("Scores", "TopScoreVoyance", 5);
        data.DeleteEntireLibrary("RatingStatus");
        TestApp.CallHome("LoadData");
        TestApp.Ui(() => GlobalVariables.intTotalGames = 11);
        var phone = TestApp.Phone;
        phone.Tap("Options");
        phone.Wait(700);
        phone.Tap("Reset Scores");
        phone.Tap("Cancel");
        Assert.Equal(9, TestApp.GetInt("Scores", "TopScoreManifest"));
        // Cancel leaves the rating prompt to come.
        Assert.False(data.GetBoolean("RatingStatus", "Asked11", false));
        // The game count drops to 0 before the confirmed reset.
        TestApp.Ui(() => GlobalVariables.intTotalGames = 0);

        phone.Tap("Reset Scores");
        phone.Tap("Reset");
        Assert.Contains("== toast: Scores Reset", phone.Show());
        // Reset stores -1 as each saved top score and zeroes index 0 of the in-memory stats.
        Assert.Equal(-1, TestApp.GetInt("Scores", "TopScoreManifest"));
        Assert.Equal(-1, TestApp.GetInt("Scores", "TopScoreVoyance"));
        Assert.Equal(0, GlobalVariables.statsManifest[0]);
    }
}
