/*
 * Drives the home page through the shared TestApp harness: each test returns home with GoHome,
 * then taps or types on the phone that TestApp drives. It waits for the screen text to change,
 * then checks the screen dump along with the values in GlobalVariables and in the storage service.
 * All tests share one app and its stored data, so the tests that change music, sound or the day
 * streak set them back before they end.
 */
using mauiNET8PsychicMiniGames;
using Xunit;

namespace PsychicMiniGames.Tests;

public class HomePageTests
{
    [Fact]
    public void FirstStartAsksForANameAndLoadDataReadsTheDevice()
    {
        // The value is thrown away; Phone is read only for its effect on the harness before
        // FirstScreen is checked.
        _ = TestApp.Phone;
        // On the very first screen the points label reads zero and the name entry is shown.
        Assert.Contains("tboxIntuitionPoints Label \" Intuition Points: 0 \"", TestApp.FirstScreen);
        Assert.Contains("EditTextEnterName Entry", TestApp.FirstScreen);
        TestApp.GoHome();

        // Values are written straight into storage by library and key, so LoadData has something
        // to read back into GlobalVariables.
        var data = GlobalVariables.sharedDataService;
        data.SaveBool("Options", "MusicOn", false);
        data.SaveBool("Options", "SoundOn", false);
        data.SaveInt("Scores", "TotalPoints", 12345);
        data.SaveInt("Scores", "TopScoreRemote", 6);
        data.SaveInt("CharmStats", "5050", 4);
        data.SaveInt("DayStats", "DaysInRow", 7);
        // CallHome runs the page's LoadData by name, and the short wait lets it finish before the
        // checks.
        TestApp.CallHome("LoadData");
        TestApp.Phone.Wait(100);

        Assert.False(GlobalVariables.boolMusicOn);
        Assert.False(GlobalVariables.boolSoundOn);
        // TopScoreRemote lands in slot 0 of statsRemote and CharmStats key 5050 lands in slot 1 of
        // intCharms, so these slots are where LoadData puts them.
        Assert.Equal(6, GlobalVariables.statsRemote[0]);
        Assert.Equal(4, GlobalVariables.intCharms[1]);
        // With DaysInRow saved as 7, LoadData sets the multiplier to 1.7.
        Assert.Equal(1.7, GlobalVariables.dblMultiplier);
        // The saved 12345 is shown with a thousands separator, as 12,345.
        Assert.Contains("tboxIntuitionPoints Label \" Intuition Points: 12,345 \"", TestApp.Phone.Show());

        // Puts music, sound and the streak back and reloads, so later tests start with the usual
        // settings and the globals match storage.
        data.SaveBool("Options", "MusicOn", true);
        data.SaveBool("Options", "SoundOn", true);
        data.SaveInt("DayStats", "DaysInRow", 0);
        TestApp.CallHome("LoadData");
        TestApp.Phone.Wait(100);
    }

    [Fact]
    public void ChangeNameAsksAgainAndSavesTheValidatedName()
    {
        TestApp.GoHome();
        var phone = TestApp.Phone;
        phone.Tap("Options");
        phone.Wait(700);
        phone.Tap("Change Name");
        TestApp.WaitFor("EditTextEnterName Entry");

        // The name is cut to its first 25 characters, so the 41-character input keeps only "A name
        // that is far too lo", both in memory and in storage.
        phone.Type("EditTextEnterName", "A name that is far too long for the board");
        Assert.Equal("A name that is far too lo", GlobalVariables.strName);
        Assert.Equal("A name that is far too lo", GlobalVariables.sharedDataService.GetString("ID", "name", ""));
        // Saving a name also stores a uniqueID of at least 12 characters.
        Assert.True(GlobalVariables.sharedDataService.GetString("ID", "uniqueID", "").Length >= 12);

        // Done on an entry never typed in, whose text is null, gives the default name.
        phone.Tap("Change Name");
        // Field reads the page's private entry, so its Text can be set to null, which typing
        // cannot do.
        var entry = TestApp.Field<Entry>(TestApp.Home, "EditTextEnterName");
        TestApp.Ui(() =>
        {
            entry.Text = null;
            ((IEntryController)entry).SendCompleted();
        });
        Assert.Equal("Anonymous", GlobalVariables.strName);
        Assert.Equal("Anonymous", GlobalVariables.sharedDataService.GetString("ID", "name", ""));
        // After Done the name entry is taken off the screen.
        Assert.DoesNotContain("EditTextEnterName", phone.Show());
    }

    [Fact]
    public void GameChoiceStepsThroughTheSixGamesAndPlayOpensTheChosenOne()
    {
        TestApp.GoHome();
        var phone = TestApp.Phone;
        phone.Tap("Start");
        // Start opens the game choice at Clairvoyance, together with its description.
        string screen = TestApp.WaitFor("tboxGameSelection Label \"Clairvoyance\"");
        Assert.Contains("Use your inner eye", screen);
        // Previous on the first game does not wrap around, so the choice stays on Clairvoyance.
        phone.Tap("Previous");
        Assert.Contains("tboxGameSelection Label \"Clairvoyance\"", phone.Show());

        // Six Next taps pass the five later games. The sixth tap stays on Manifestation because
        // the choice stops at the last game instead of wrapping.
        string[] games = { "Clairsentience", "Clairscence", "Claircognizance", "Remote Viewing", "Manifestation", "Manifestation" };
        foreach (string game in games)
        {
            phone.Tap("Next");
            Assert.Contains("tboxGameSelection Label \"" + game + "\"", phone.Show());
        }
        // Two Previous taps from Manifestation, the sixth game, land on the fourth,
        // Claircognizance. The indicator row marks it with the yellow dot in fourth place.
        for (int i = 0; i < 2; i++)
        {
            phone.Tap("Previous");
        }
        Assert.Contains("tboxIndicators Label \"⚪ ⚪ ⚪ 🟡 ⚪ ⚪\"", phone.Show());

        // Play opens the activity of the chosen game, Claircognizance.
        phone.Tap("Play");
        TestApp.WaitFor("== ActivityCognizance");
        phone.Back();
        // Back returns to the choice screen, and Exit goes on to the home menu, which shows
        // Options again with no loading bar.
        phone.Tap("Exit");
        screen = TestApp.WaitFor("Button \"Options\"");
        Assert.DoesNotContain("progressLoading", screen);
        phone.Tap("Options");
        TestApp.WaitFor("toggleMusic");
    }

    [Fact]
    public void OptionsToggleAndAreSaved()
    {
        TestApp.GoHome();
        var phone = TestApp.Phone;
        var data = GlobalVariables.sharedDataService;
        phone.Tap("Options");
        phone.Wait(700);
        // Music starts on the Calm setting.
        Assert.Contains("toggleMusic Button \"Calm\"", phone.Show());

        // Each tap moves music one step through Calm, Epic, Off and back to Calm, and saves it.
        // Epic clears MusicCalm, Off clears MusicOn and stops the player, and Calm sets MusicOn
        // and loads the calm track.
        phone.Tap("toggleMusic");
        Assert.Contains("toggleMusic Button \"Epic\"", phone.Show());
        Assert.False(data.GetBoolean("Options", "MusicCalm", true));
        phone.Tap("toggleMusic");
        Assert.Contains("toggleMusic Button \"Off\"", phone.Show());
        Assert.False(data.GetBoolean("Options", "MusicOn", true));
        Assert.False(MainActivity.mediaBackgroundMusic.IsPlaying);
        phone.Tap("toggleMusic");
        Assert.Contains("toggleMusic Button \"Calm\"", phone.Show());
        Assert.True(data.GetBoolean("Options", "MusicOn", false));
        Assert.Equal(Resource.Raw.focus_on_target_calm, MainActivity.mediaBackgroundMusic.ResourceId);

        // Sound and vibration are separate switches, and two taps on each turn them back on.
        phone.Tap("toggleSound");
        phone.Tap("toggleVibration");
        Assert.Contains("toggleSound Button \"Off\"", phone.Show());
        Assert.False(data.GetBoolean("Options", "SoundOn", true));
        Assert.False(data.GetBoolean("Options", "VibrateOn", true));
        phone.Tap("toggleSound");
        phone.Tap("toggleVibration");
        Assert.True(data.GetBoolean("Options", "SoundOn", false));
    }

    [Fact]
    public void BackLeavesTheCentralMenuToTheSystemAndStepsBackFromTheMenus()
    {
        TestApp.GoHome();
        var phone = TestApp.Phone;
        // On the central menu Back is not handled, so it returns false and is left to the system.
        Assert.False(phone.Back());

        // Waiting until tboxTitle is gone lets the home layout fade out before Store is tapped.
        phone.Tap("Intuition Points");
        TestApp.WaitFor("Button \"Store\"");
        TestApp.WaitUntilGone("tboxTitle");
        phone.Tap("Store");
        TestApp.WaitUntilGone("Button \"Store\"");
        // Back from the store is handled and returns to the Intuition Points menu with its Store
        // button.
        Assert.True(phone.Back());
        string screen = TestApp.WaitUntilGone("tboxTimeturnerTitle");
        Assert.Contains("Button \"Store\"", screen);
    }
}
