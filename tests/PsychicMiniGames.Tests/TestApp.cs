using AndroidHost;
using CommunityToolkit.Maui.Views;
using mauiNET8PsychicMiniGames;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PsychicMiniGames.Tests;

/// <summary>The one app of the test run, started as the host starts it, on a data folder of its own.</summary>
public static class TestApp
{
    static readonly Lazy<Phone> phone = new(() =>
    {
        Environment.SetEnvironmentVariable("STANDIN_DATA", Path.Combine(Path.GetTempPath(), "pmg-tests-" + Guid.NewGuid().ToString("N")));
        var started = Phone.Start();
        FirstScreen = started.Show();
        return started;
    });

    public static Phone Phone => phone.Value;

    /// <summary>What the screen showed right after the very first start.</summary>
    public static string FirstScreen { get; private set; } = "";

    public static string DataFolder => Android.Device.DataFolder;

    public static T Ui<T>(Func<T> function) => Phone.Ui.Invoke(function);

    public static void Ui(Action action) => Phone.Ui.Invoke(action);

    public static MainPage Home => (MainPage)Ui(() => ((IShellContentController)((Shell)Phone.Window.Page!).CurrentItem.CurrentItem.CurrentItem).Page);

    /// <summary>Back to the home page's central menu, with every popup closed and the player named.</summary>
    public static string GoHome()
    {
        _ = Phone;
        GoPastPopups();
        // A game is left as a player leaves it: Continue on its result, else back and Exit.
        for (int i = 0; i < 20 && Phone.CurrentPage is not MainPage; i++)
        {
            string shown = Phone.Show();
            if (shown.Contains("btnContinue "))
            {
                Phone.Tap("btnContinue");
            }
            else if (shown.Contains("Button \"CONTINUE\""))
            {
                Phone.Tap("CONTINUE");
            }
            else
            {
                Phone.Back();
                if (Phone.Show().Contains("Button \"Exit\""))
                {
                    Phone.Tap("Exit");
                }
            }
            Phone.Wait(500);
            GoPastPopups();
        }
        Assert.IsType<MainPage>(Phone.CurrentPage);
        if (Phone.Show().Contains("EditTextEnterName"))
        {
            Phone.Type("EditTextEnterName", "Tester");
        }
        foreach (string box in new[] { "btnWhatsNewClose", "btnChallengeUnlockedClose", "btnOfferClose" })
        {
            if (Phone.Show().Contains(box))
            {
                Phone.Tap(box);
                Phone.Wait(600);
            }
        }
        // Each step waits for the menus' 500 ms fades, as a player would before pressing back.
        WaitForMenuFades();
        for (int i = 0; i < 6 && (!Phone.Show().Contains("Button \"Intuition Points\"") || Phone.Show().Contains("btnBack Button")); i++)
        {
            Phone.Back();
            WaitForMenuFades();
        }
        string screen = Phone.Show();
        Assert.True(screen.Contains("Button \"Intuition Points\""), screen);
        return screen;
    }

    static readonly string[] menus = { "layoutCentralLayout", "layoutIntuitionPoints", "layoutOptions", "layoutLeaderboards", "layoutStore", "layoutChallenges", "layoutBonus", "layoutGameSelection" };

    /// <summary>
    /// Waits until the home page's menus end their fades, however long a busy UI thread makes them:
    /// a menu's fade-out that a fade-in cuts short still hides the menu when it ends.
    /// </summary>
    static void WaitForMenuFades()
    {
        Phone.Wait(600);
        for (int i = 0; i < 50 && Ui(() => menus.Any(menu => Field<VisualElement>(Home, menu).AnimationIsRunning("FadeToAsync"))); i++)
        {
            Phone.Wait(100);
        }
    }

    /// <summary>Runs a method of the home page that no visible control reaches, on the UI thread.</summary>
    public static void CallHome(string method, params object?[] arguments) => Ui(() =>
        typeof(MainPage).GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!
            .Invoke(Home, arguments));

    /// <summary>Runs a click handler of the home page, as its event would.</summary>
    public static void Click(string handler) => CallHome(handler, null, EventArgs.Empty);

    /// <summary>Opens a screen of the home page's Intuition Points menu and waits for what it shows.</summary>
    public static void OpenPointsScreen(string button, string shows)
    {
        GoHome();
        Phone.Tap("Intuition Points");
        Phone.Wait(600);
        GoPastPopups();
        Phone.Tap(button);
        WaitFor(shows);
    }

    /// <summary>Opens the home page's game of that index through Start, Next and Play.</summary>
    public static Page OpenGame(int index, string page)
    {
        GoHome();
        Phone.Tap("Start");
        Phone.Wait(600);
        GoPastPopups();
        for (int i = 0; i < index; i++)
        {
            Phone.Tap("Next");
        }
        Phone.Tap("Play");
        WaitFor("== " + page, 8000);
        WaitFor("tboxRound Label \"Round 1 of");
        // The first round's buttons take a moment to fade in.
        Phone.Wait(2500);
        return Phone.CurrentPage;
    }

    /// <summary>Taps the targets in turn, whenever they take a tap, until the result popup shows.</summary>
    public static string PlayToResult(params string[] targets)
    {
        for (int waited = 0; waited < 120000; waited += 200)
        {
            string screen = Phone.Show();
            if (screen.Contains("tboxFinalScore"))
            {
                return screen;
            }
            TapAny(targets);
            Phone.Wait(200);
        }
        throw new TimeoutException("No result popup");
    }

    /// <summary>Taps each target that is on the screen; one that a tap before it took away is passed over.</summary>
    public static void TapAny(params string[] targets)
    {
        foreach (string target in targets)
        {
            if (Phone.Show().Contains("  " + target + " "))
            {
                try
                {
                    Phone.Tap(target);
                }
                catch (InvalidOperationException)
                {
                }
            }
        }
    }

    /// <summary>The number that the screen shows after the given text, such as the final score.</summary>
    public static int NumberAfter(string screen, string text)
    {
        int start = screen.IndexOf(text) + text.Length;
        return int.Parse(new string(screen.Substring(start).TrimStart(' ', ':').TakeWhile(char.IsDigit).ToArray()));
    }

    /// <summary>A field of a page, as its code holds it.</summary>
    public static T Field<T>(object page, string name) => Ui(() =>
        (T)page.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)!.GetValue(page)!);

    /// <summary>Closes every open popup, as tapping its close button would.</summary>
    public static void GoPastPopups() => Ui(() =>
    {
        foreach (var popup in Popup.Open.ToList())
        {
            popup.Close();
        }
        foreach (var alert in Microsoft.Maui.AlertDialogs.Open.ToList())
        {
            alert.SetResult(false);
        }
    });

    /// <summary>Waits until the screen shows the text, up to the time given.</summary>
    public static string WaitFor(string text, int milliseconds = 5000)
    {
        string screen = Phone.Show();
        for (int waited = 0; !screen.Contains(text) && waited < milliseconds; waited += 100)
        {
            Phone.Wait(100);
            screen = Phone.Show();
        }
        Assert.Contains(text, screen);
        return screen;
    }

    /// <summary>Waits until the screen no longer shows the text, up to the time given.</summary>
    public static string WaitUntilGone(string text, int milliseconds = 5000)
    {
        string screen = Phone.Show();
        for (int waited = 0; screen.Contains(text) && waited < milliseconds; waited += 100)
        {
            Phone.Wait(100);
            screen = Phone.Show();
        }
        Assert.DoesNotContain(text, screen);
        return screen;
    }

    /// <summary>The value the device keeps for a key of a library, as the app would read it.</summary>
    public static int GetInt(string library, string key) => GlobalVariables.sharedDataService.GetInt(library, key, -1);
}
