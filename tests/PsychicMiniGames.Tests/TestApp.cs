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
        while (Phone.CurrentPage is not MainPage)
        {
            Ui(() => Phone.CurrentPage.Navigation.PopAsync(false));
            Phone.Wait(100);
        }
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
        Phone.Wait(600);
        for (int i = 0; i < 6 && (!Phone.Show().Contains("Button \"Intuition Points\"") || Phone.Show().Contains("btnBack Button")); i++)
        {
            Phone.Back();
            Phone.Wait(700);
        }
        string screen = Phone.Show();
        Assert.True(screen.Contains("Button \"Intuition Points\""), screen);
        return screen;
    }

    /// <summary>Runs a method of the home page that no visible control reaches, on the UI thread.</summary>
    public static void CallHome(string method, params object?[] arguments) => Ui(() =>
        typeof(MainPage).GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!
            .Invoke(Home, arguments));

    /// <summary>Runs a click handler of the home page, as its event would.</summary>
    public static void Click(string handler) => CallHome(handler, null, EventArgs.Empty);

    /// <summary>Closes every open popup, as tapping its close button would.</summary>
    public static void GoPastPopups() => Ui(() =>
    {
        foreach (var popup in Popup.Open.ToList())
        {
            popup.Close();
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

    /// <summary>The value the device keeps for a key of a library, as the app would read it.</summary>
    public static int GetInt(string library, string key) => GlobalVariables.sharedDataService.GetInt(library, key, -1);
}
