/*
 * Covers the app's start and the device services behind GlobalVariables.sharedDataService. These
 * are key-value storage per library, sound effects, background music, the store rating, the
 * notification permission and pausing on sleep. Work that must run on the UI thread goes through
 * TestApp.Ui. The results are read from the sound pool's played list and the music player on
 * MainActivity, and from the intents recorded on Context.
 */
using Android.Content;
using Android.Media;
using mauiNET8PsychicMiniGames;
using Xunit;

namespace PsychicMiniGames.Tests;

public class StartTests
{
    [Fact]
    public void StartShowsTheHomePageAndTheScreenAnswersTapTypeAndBack()
    {
        var phone = TestApp.Phone;
        // The first screen shows the app title.
        Assert.Contains("tboxTitle Label \"Psychic Mini Games\"", TestApp.FirstScreen);
        TestApp.GoHome();

        phone.Tap("Options");
        // Options opens its menu, which has a Back button.
        string options = TestApp.WaitFor("toggleSound Button");
        Assert.Contains("btnBack Button \"Back\"", options);
        // Back is for the menu once the home layout has faded out.
        TestApp.WaitUntilGone("tboxTitle");

        // Back from Options is handled and returns to the home layout with its Start button.
        Assert.True(phone.Back());
        Assert.Contains("Button \"Start\"", TestApp.WaitUntilGone("toggleSound"));
    }

    [Fact]
    public void DeviceStorageKeepsValuesPerLibraryAndDeletes()
    {
        TestApp.GoHome();
        // Builds its own service instead of using the shared one.
        var storage = new MainActivity.SharedDataService();
        storage.SaveInt("TestLib", "count", 42);
        storage.SaveString("TestLib", "name", "Ada");
        storage.SaveBool("TestLib", "flag", true);
        // The same key in another library shows that libraries are kept apart.
        storage.SaveInt("OtherLib", "count", 7);

        // A new service reads what the device kept, as after a restart.
        var afterRestart = new MainActivity.SharedDataService();
        Assert.Equal(42, afterRestart.GetInt("TestLib", "count", 0));
        Assert.Equal("Ada", afterRestart.GetString("TestLib", "name", ""));
        Assert.True(afterRestart.GetBoolean("TestLib", "flag", false));
        // Each library is kept as its own JSON file under shared_prefs in the data folder.
        Assert.True(File.Exists(Path.Combine(TestApp.DataFolder, "shared_prefs", "TestLib.json")));

        // Deleting one key leaves the others in place, and a missing key returns the default
        // passed in.
        afterRestart.DeleteEntry("TestLib", "name");
        Assert.Equal("gone", afterRestart.GetString("TestLib", "name", "gone"));
        Assert.Equal(42, afterRestart.GetInt("TestLib", "count", 0));

        // Deleting a library removes all of its keys but leaves other libraries untouched.
        afterRestart.DeleteEntireLibrary("TestLib");
        Assert.Equal(0, afterRestart.GetInt("TestLib", "count", 0));
        Assert.Equal(7, afterRestart.GetInt("OtherLib", "count", 0));
    }

    [Fact]
    public void SoundPlaysOnlyWhenOnAndMusicFollowsTheSettings()
    {
        TestApp.GoHome();
        var sound = GlobalVariables.sharedDataService;
        TestApp.Ui(() =>
        {
            // Sounds are loaded before PlaySound. With sound off the call plays nothing, so only
            // one play is recorded.
            sound.LoadSounds();
            GlobalVariables.boolSoundOn = true;
            sound.PlaySound(GlobalVariables.FXReward, 1);
            GlobalVariables.boolSoundOn = false;
            sound.PlaySound(GlobalVariables.FXReward, 1);
            GlobalVariables.boolSoundOn = true;
        });
        Assert.Equal(new[] { GlobalVariables.FXReward }, MainActivity._soundPool!.Played);

        // Sets the soundtrack and music flags, starts music for the menu or a game, and returns
        // the chosen track. The player always loops, and plays only when music is on.
        int Track(bool inGame, bool calm, bool musicOn)
        {
            return TestApp.Ui(() =>
            {
                GlobalVariables.boolSoundtrackCalm = calm;
                GlobalVariables.boolMusicOn = musicOn;
                sound.InitBGMusic(inGame);
                Assert.True(MainActivity.mediaBackgroundMusic.Looping);
                Assert.Equal(musicOn, MainActivity.mediaBackgroundMusic.IsPlaying);
                return MainActivity.mediaBackgroundMusic.ResourceId;
            });
        }
        // On the menu, calm picks focus_on_target_calm and epic picks focus_on_target. In a game,
        // calm picks more_focus_fixed and epic picks new_soundtrack, and with music off the track
        // is still chosen but not played.
        Assert.Equal(Resource.Raw.focus_on_target_calm, Track(false, true, true));
        Assert.Equal(Resource.Raw.focus_on_target, Track(false, false, true));
        Assert.Equal(Resource.Raw.more_focus_fixed, Track(true, true, false));
        Assert.Equal(Resource.Raw.new_soundtrack, Track(true, false, true));

        TestApp.Ui(() => sound.StopBGMusic());
        Assert.False(MainActivity.mediaBackgroundMusic.IsPlaying);
        // Sets calm and music on again for later tests.
        TestApp.Ui(() =>
        {
            GlobalVariables.boolSoundtrackCalm = true;
            GlobalVariables.boolMusicOn = true;
        });
    }

    [Fact]
    public void RatingStartsTheStoreIntent()
    {
        TestApp.GoHome();
        TestApp.Ui(() => GlobalVariables.sharedDataService.RequestRating());
        // The last intent started is the one the rating request opened: a view action on the
        // market link to the app's details.
        var intent = Context.StartedIntents[^1];
        Assert.Equal(Intent.ActionView, intent.Action);
        Assert.Equal("market://details?id=com.solnedex.psychicminigames", intent.Data!.ToString());
    }

    [Fact]
    public void NotificationPermissionIsAskedAndTheAnswerSaved()
    {
        TestApp.GoHome();
        // Clears the saved flag, so the test can see it set after the request.
        GlobalVariables.sharedDataService.SaveBool("Options", "AskNotifications", false);
        TestApp.Ui(() => TestApp.Phone.Activity.RequestNotificationPermission());
        TestApp.Phone.Wait(100);
        // The activity asks for the post-notifications permission and saves that it asked.
        Assert.Contains(Android.Manifest.Permission.PostNotifications, Android.App.Activity.RequestedPermissions);
        Assert.True(GlobalVariables.sharedDataService.GetBoolean("Options", "AskNotifications", false));
    }

    [Fact]
    public void SleepStopsTheMusicAndPausesAnimationsAndResumeUndoesIt()
    {
        TestApp.GoHome();
        // Starts the menu music, so the sleep has something to stop.
        TestApp.Ui(() => GlobalVariables.sharedDataService.InitBGMusic(false));
        TestApp.Phone.Sleep();
        Assert.False(MainActivity.mediaBackgroundMusic.IsPlaying);
        Assert.True(GlobalVariables.IsAnimationPaused);

        // Resuming restarts the music and lifts the animation pause.
        TestApp.Phone.Resume();
        Assert.True(MainActivity.mediaBackgroundMusic.IsPlaying);
        Assert.False(GlobalVariables.IsAnimationPaused);
    }
}
