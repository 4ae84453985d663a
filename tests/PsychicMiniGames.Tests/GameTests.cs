/*
 * Defines Game, a description of each game page with its scoring rule, and plays the five
 * charm-bearing games through the UI. The tests cover full games with saved scores and home quick
 * stats, the three charms, the rewarded bonus and replay, Manifestation bonuses, error-report
 * mail, stopped animation after leaving, the back prompt and the out-of-charm prompts. Ready
 * resets the globals and gives each charm slot the same count before a test. The theories run once
 * for each Game in CharmGames, and page state is read through TestApp.Field and the screen text.
 */
using mauiNET8PsychicMiniGames;
using Xunit;

namespace PsychicMiniGames.Tests;

/// <summary>A game page as the home page offers it, with the scoring rule its ShowResult applies.</summary>
public record Game(int Index, string Page, int Rounds, string[] Cards, int OddsAbove, string Key, string Tag, string Step = "")
{
    /// <summary>
    /// Any key not listed, Cognizance's included, falls to statsCognizance. Tests zero index 0 and
    /// put 1000 in index 1 before a game; the saved per-game total is then 1000 plus the game's
    /// points.
    /// </summary>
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

    /// <summary>What a round taps: the step before the choice where there is one, then any card that takes the tap.</summary>
    public string[] Targets => Step.Length > 0 ? Cards.Prepend(Step).ToArray() : Cards;

    /// <summary>
    /// Theory cases show the page name in test output.
    /// </summary>
    public override string ToString() => Page;
}

public class GameTests
{
    /// <summary>
    /// Voyance: 20 rounds with odds above 4. Six hits give 50 + 300 + (6 − 4) × 100 = 550 points.
    /// </summary>
    public static readonly Game Voyance = new(0, "ActivityVoyance", 20, new[] { "btn1", "btn2", "btn3", "btn4", "btn5" }, 4, "Voyance", "~VO");
    public static readonly Game Sentience = new(1, "ActivitySentience", 15, Enumerable.Range(1, 7).Select(i => "imgChakra" + i).ToArray(), 2, "Sentience", "~ST");
    public static readonly Game Scence = new(2, "ActivityScence", 12, new[] { "imgTop", "imgLeft", "imgRight", "imgBottom" }, 3, "Scence", "~SC");
    /// <summary>
    /// Remote taps btnArrowR before each choice, so its Targets start with that step.
    /// </summary>
    public static readonly Game Remote = new(4, "ActivityRemote", 8, new[] { "imgLocation1", "imgLocation2", "imgLocation3" }, 3, "Remote", "~RE", "btnArrowR");
    /// <summary>
    /// Influence scores under the Manifest key and the ~MA history tag.
    /// </summary>
    public static readonly Game Influence = new(5, "ActivityInfluence", 20, Enumerable.Range(1, 6).Select(i => "btn" + i).ToArray(), 4, "Manifest", "~MA");

    /// <summary>
    /// Cognizance is left out; CognizanceTests plays it separately.
    /// </summary>
    public static TheoryData<Game> CharmGames => new() { Voyance, Sentience, Scence, Remote, Influence };

    /// <summary>
    /// All three slots get the same count and are saved, so spending shows as a drop from that
    /// count. Slot 0 is the one the Time-Turner spends.
    /// </summary>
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

    /// <summary>
    /// A card takes a tap when its ImageButton line, indented by two spaces, doesn't end in
    /// (disabled). Guidance is judged by how many cards still take taps.
    /// </summary>
    static bool Takes(string screen, string card) =>
        screen.Split('\n').Any(line => line.StartsWith("  " + card + " ImageButton") && !line.EndsWith("(disabled)"));

    static int Round(string screen) => TestApp.NumberAfter(screen, "tboxRound Label \"Round");

    static int Score(string screen) => TestApp.NumberAfter(screen, "tboxScore Label \"Score");

    [Theory]
    [MemberData(nameof(CharmGames))]
    public void AGameEndsInItsResultAndSavesItsScores(Game game)
    {
        Ready(1);
        var data = GlobalVariables.sharedDataService;
        TestApp.Ui(() =>
        {
            // A zero top score, 1000 running points for this game and zero global points let the
            // saved totals be checked as 1000 plus points.
            game.Stats[0] = 0;
            game.Stats[1] = 1000;
            GlobalVariables.intPoints = 0;
            data.SaveInt("Scores", "TotalPoints", 0);
        });
        int games = GlobalVariables.intTotalGames;
        TestApp.OpenGame(game.Index, game.Page);

        string screen = TestApp.PlayToResult(game.Targets);
        int score = TestApp.NumberAfter(screen, "tboxFinalScore Label \"FINAL SCORE:");
        int points = game.Points(score, 1);
        Assert.Equal(score, Score(screen));
        Assert.Equal(game.Rounds, Round(screen));
        Assert.Contains("tboxFinalPoints Label \"TOTAL POINTS:   " + points + "\"", screen);
        Assert.Equal(1000 + points, TestApp.GetInt("Scores", "TotalPoints" + game.Key));
        Assert.EndsWith(game.Tag + points, data.GetString("Scores", "PointsHistory", ""));
        Assert.Equal(games + 1, GlobalVariables.intTotalGames);
        // intPoints is only bounded from below here, but the saved TotalPoints must match it
        // exactly.
        Assert.True(GlobalVariables.intPoints >= points);
        Assert.Equal(GlobalVariables.intPoints, TestApp.GetInt("Scores", "TotalPoints"));
        if (score > 0)
        {
            Assert.Equal(score, TestApp.GetInt("Scores", "TopScore" + game.Key));
        }

        // Continue leads home, where the quick stats show the new top score and total.
        TestApp.Phone.Tap("btnContinue");
        TestApp.WaitFor("== MainPage");
        TestApp.Phone.Tap("Start");
        TestApp.Phone.Wait(600);
        TestApp.GoPastPopups();
        // Next is tapped once per index to reach this game's quick-stats card.
        for (int i = 0; i < game.Index; i++)
        {
            TestApp.Phone.Tap("Next");
        }
        screen = TestApp.Phone.Show();
        Assert.Contains("tboxQuickHighScore Label \"" + (score > 0 ? score.ToString() : "-") + "\"", screen);
        Assert.Contains("tboxQuickXP Label \"" + (1000 + points) + "\"", screen);
    }

    [Theory]
    [MemberData(nameof(CharmGames))]
    public void CharmsTheRewardedBonusAndReplay(Game game)
    {
        Ready(2);
        var phone = TestApp.Phone;
        var page = TestApp.OpenGame(game.Index, game.Page);

        // Abundance doubles this game's points; Guidance leaves two choices. A second tap in the
        // same round spends no second charm.
        phone.Tap("btnCharmDoublePoints");
        phone.Tap("btnCharmDoublePoints");
        // Remote needs its step tapped, and a second to settle, before its cards can be split.
        if (game.Step.Length > 0)
        {
            phone.Tap(game.Step);
            phone.Wait(1000);
        }
        // Split is tapped twice with pauses, yet the 5050 count of 1 shows a single charm spent,
        // and exactly two cards must still take taps.
        phone.Tap("btnCharmSplit");
        phone.Wait(600);
        phone.Tap("btnCharmSplit");
        phone.Wait(600);
        string screen = phone.Show();
        // The screen text is the failure message, to show what was on screen.
        Assert.True(game.Cards.Count(card => Takes(screen, card)) == 2, screen);
        Assert.Equal(1, TestApp.GetInt("CharmStats", "5050"));
        Assert.Equal(1, TestApp.GetInt("CharmStats", "Double"));

        // The Time-Turner replays a missed round: the round counter steps back by one, once.
        bool Answerable() => TestApp.Field<bool>(page, "boolButtonsEnabled") && !phone.Show().Contains("tboxFinalScore");
        // Up to 12 rounds are played looking for a miss, stopping once slot 0 drops from 2 to 1.
        for (int i = 0; i < 12 && GlobalVariables.intCharms[0] == 2; i++)
        {
            int round = TestApp.Field<int>(page, "intRounds");
            // Waits until the round counter moves on and the buttons are live again, tapping any
            // answerable target meanwhile.
            while (TestApp.Field<int>(page, "intRounds") == round || !Answerable())
            {
                if (Answerable())
                {
                    TestApp.TapAny(game.Targets);
                }
                phone.Wait(200);
            }
            // The Time-Turner is tried only after a missed round in which Guidance wasn't active.
            if (!TestApp.Field<bool>(page, "boolLastRoundWasHit") && !TestApp.Field<bool>(page, "bool5050"))
            {
                int rounds = TestApp.Field<int>(page, "intRounds");
                phone.Tap("btnCharmTimeTurner");
                phone.Tap("btnCharmTimeTurner");
                Assert.Equal(rounds - 1, TestApp.Field<int>(page, "intRounds"));
                Assert.Contains("tboxRound Label \"Round " + (rounds - 1) + " of", phone.Show());
                Assert.Equal(1, TestApp.GetInt("CharmStats", "TimeTurner"));
            }
        }
        // Holds only if a qualifying miss came within the 12 rounds.
        Assert.Equal(1, GlobalVariables.intCharms[0]);

        screen = TestApp.PlayToResult(game.Targets);
        // Abundance was used, so the multiplier is 2. In Voyance a score of 5 gives (50 + 250 +
        // 100) × 2 = 800.
        int points = game.Points(TestApp.NumberAfter(screen, "tboxFinalScore Label \"FINAL SCORE:"), 2);
        Assert.Contains("tboxMultiplier Label \"2x\"", screen);
        Assert.Contains("tboxFinalPoints Label \"TOTAL POINTS:   " + points + "\"", screen);

        // The rewarded video adds the points once more.
        TestApp.WaitFor("btnPlayRewarded ImageButton");
        // The reward equals the game's final points, added once; the second tap must leave the
        // total unchanged.
        int before = GlobalVariables.intPoints;
        phone.Tap("btnPlayRewarded");
        Assert.Contains("== toast: " + points + " Bonus Points awarded!", phone.Show());
        Assert.Equal(before + points, GlobalVariables.intPoints);
        phone.Tap("btnPlayRewarded");
        Assert.Equal(before + points, GlobalVariables.intPoints);

        // Replay resets the round and score, and the rewarded button must be enabled again for the
        // next result.
        phone.Tap("btnReplay");
        screen = TestApp.WaitFor("tboxRound Label \"Round 1 of " + game.Rounds + "\"", 3000);
        Assert.Equal(0, Score(screen));
        Assert.DoesNotContain("tboxFinalScore", screen);
        phone.Wait(300);
        Assert.True(TestApp.Ui(() => TestApp.Field<ImageButton>(page, "btnPlayRewarded").IsEnabled));
    }

    /// <summary>A draw that always gives the same number, so each round's answer is known.</summary>
    class Draws(int number) : Random
    {
        /// <summary>
        /// Both bounds are ignored, so every ranged draw returns the fixed number.
        /// </summary>
        public override int Next(int minValue, int maxValue) => number;
    }

    [Fact]
    public void AManifestationReplayShowsOnlyTheBonusesItsOwnGameEarned()
    {
        Ready(1);
        var page = TestApp.OpenGame(Influence.Index, Influence.Page);
        var draw = page.GetType().GetField("r", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!;
        // The page's private field r is replaced through reflection so each round's outcome is
        // fixed.
        TestApp.Ui(() => draw.SetValue(page, new Draws(1)));
        string screen = TestApp.PlayToResult("btn1");
        // Every round is a hit here: (20 − 4) × 100 = 1600 beyond the odds, plus 500 for a perfect
        // game.
        Assert.Contains("tboxBTO Label \"+1600\"", screen);
        Assert.Contains("tboxPerfect Label \"+500\"", screen);

        TestApp.Phone.Tap("btnReplay");
        TestApp.WaitFor("tboxRound Label \"Round 1 of 20\"", 3000);
        // With the draw at 2 and btn1 still tapped, no round hits and the total is the base 50.
        // The result must not keep the first game's bonus lines.
        TestApp.Ui(() => draw.SetValue(page, new Draws(2)));
        screen = TestApp.PlayToResult("btn1");
        Assert.Contains("tboxFinalPoints Label \"TOTAL POINTS:   50\"", screen);
        Assert.Contains("tboxBTO Label \"-\"", screen);
        Assert.Contains("tboxPerfect Label \"-\"", screen);
    }

    [Fact]
    public void AnErrorReportMailsTheWholeExceptionText()
    {
        Ready(1);
        var page = TestApp.OpenGame(Sentience.Index, Sentience.Page);
        // ExceptionCatcher is private, so reflection calls it with a location, an exception whose
        // message holds '&', '#' and a newline, and 2 as its third argument.
        TestApp.Ui(() => page.GetType().GetMethod("ExceptionCatcher", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!
            .Invoke(page, new object[] { "OnCreate()", new InvalidOperationException("Salt & pepper #2\nnext line"), 2 }));
        TestApp.Phone.Tap("REPORT");
        TestApp.Phone.Wait(100);

        // A mail app reads the query up to any '#', split at each '&'.
        string link = Android.Content.Context.StartedIntents[^1].Data!.ToString();
        // Takes the text after '?', drops anything from the first '#', then splits fields at '&'
        // and each field at its first '='.
        var fields = link.Substring(link.IndexOf('?') + 1).Split('#')[0].Split('&').Select(field => field.Split('=', 2));
        string body = Uri.UnescapeDataString(fields.Single(field => field[0] == "body")[1]);
        Assert.StartsWith("mailto:", link);
        // The message survives whole only if its '&', '#' and newline were percent-escaped in the
        // body.
        Assert.Contains("Salt & pepper #2\nnext line", body);
    }

    [Fact]
    public void ALeftClairvoyancePageStopsItsAnimationLoops()
    {
        Ready(1);
        var page = TestApp.OpenGame(Voyance.Index, Voyance.Page);
        // The image is fetched before leaving, so its opacity can still be read after the page is
        // gone.
        var smoke = TestApp.Field<Image>(page, "imgSmoke");
        TestApp.Phone.Back();
        TestApp.Phone.Tap("Exit");
        TestApp.WaitFor("== MainPage");
        // The smoke loop sets the opacity every few milliseconds while it runs.
        bool still = false;
        // Polls for up to 10 s; three readings 250 ms apart that are all equal count as stopped.
        for (int waited = 0; !still && waited < 10000; waited += 500)
        {
            var opacities = Enumerable.Range(0, 3).Select(_ =>
            {
                TestApp.Phone.Wait(250);
                return TestApp.Ui(() => smoke.Opacity);
            }).ToList();
            still = opacities.Distinct().Count() == 1;
        }
        Assert.True(still);
    }

    [Theory]
    [MemberData(nameof(CharmGames))]
    public void BackAsksBeforeLeavingAndExitSavesNothing(Game game)
    {
        Ready(1);
        int games = GlobalVariables.intTotalGames;
        var phone = TestApp.Phone;
        TestApp.OpenGame(game.Index, game.Page);
        // Cancel keeps the page; Exit leaves without counting a game.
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
        // With no charms left, Time-Turner raises the purchase prompt online. Confirming it must
        // leave slot 0 at 0 and the TimeTurner use count at 0.
        phone.Tap("btnCharmTimeTurner");
        TestApp.WaitFor("You are out of Time-Turner charms");
        phone.Tap("Confirm");
        phone.Wait(200);
        Assert.Equal(0, GlobalVariables.intCharms[0]);
        Assert.Equal(0, TestApp.GetInt("CharmStats", "TimeTurner"));

        TestApp.Ui(() => GlobalVariables.boolOnline = false);
        // The finally restores online so a failed wait can't leave later tests offline.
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
