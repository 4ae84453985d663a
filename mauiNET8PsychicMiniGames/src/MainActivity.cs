/*
 * Runs the Android launch activity of a MAUI game and defines the three platform services that
 * OnCreate registers with DependencyService. SharedDataService handles key-value storage in
 * SharedPreferences and audio through SoundPool and MediaPlayer. SharedFirebaseService handles
 * anonymous sign-in, bonus codes, timed offers, redemptions, error reports and two leaderboards.
 * SharedAdService loads and shows AdMob interstitial and rewarded ads. State is shared through
 * static fields (_soundPool, mediaBackgroundMusic, _adInterstitial) and through GlobalVariables,
 * which the services both read and write. Firebase reads all go through GetFirebaseSnapshot, and
 * leaderboard reads work out the 20th-place cutoff before the player's own score is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.OS;
using Android.Runtime; // Required for GeneratedEnumAttribute
using Android.Util;
using Android.Views;
using Android_PsychicMiniGames.Ads;

using Com.Google.Android.Gms.Ads;
using Android.Gms.Ads.Hack;

using Firebase;
using Firebase.Auth;
using Firebase.Crashlytics;
using Firebase.Database;

using Microsoft.Maui;

using Application = Android.App.Application;
using Task = System.Threading.Tasks.Task;
using Environment = System.Environment;

namespace mauiNET8PsychicMiniGames;

/// <summary>
/// ConfigurationChanges lists rotation, size, density and UI-mode changes, so the activity receives
/// them itself instead of being destroyed and recreated, and the static audio and ad state survives
/// a rotation.
/// </summary>
[Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
public class MainActivity : MauiAppCompatActivity, Com.Google.Android.Gms.Ads.Initialization.IOnInitializationCompleteListener
{

    /// <summary>
    /// Stays null until SharedDataService.LoadSounds runs. If PlaySound is called earlier, the null
    /// access throws inside PlaySound's empty catch and no sound plays.
    /// </summary>
    public static Android.Media.SoundPool? _soundPool;
    /// <summary>
    /// Starts as a bare player with no source. InitBGMusic stops and releases it, then replaces it
    /// with a player created from a raw resource track.
    /// </summary>
    public static MediaPlayer mediaBackgroundMusic = new MediaPlayer();
    /// <summary>
    /// Does its setup in this order: window flags, ad SDK start, service registration, the
    /// permission message hook, logging of notification extras, and finally notification channels.
    /// </summary>
    protected override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // Fullscreen hides the status bar, and KeepScreenOn stops the display from sleeping while
        // the activity is in front.
        this.Window?.AddFlags(WindowManagerFlags.Fullscreen | WindowManagerFlags.KeepScreenOn);

        // Passes this activity as the completion listener. OnInitializationComplete then
        // broadcasts "init", which SharedAdService turns into its AdInitComplete event.
        Com.Google.Android.Gms.Ads.MobileAds.Initialize(this, this);

        // Registration lets shared code resolve these platform classes through
        // DependencyService.Get. SharedAdService subscribes to "init" in its constructor, so only
        // an instance that exists when OnInitializationComplete sends the message will raise
        // AdInitComplete.
        Microsoft.Maui.Controls.DependencyService.Register<SharedDataService>();
        Microsoft.Maui.Controls.DependencyService.Register<SharedFirebaseService>();
        Microsoft.Maui.Controls.DependencyService.Register<SharedAdService>();

        // MainPage sends "RequestPermissions" to trigger the runtime notification prompt. The
        // subscription is tied to this activity instance.
        Microsoft.Maui.Controls.MessagingCenter.Subscribe<MainPage>(this, "RequestPermissions", (sender) => { this.RequestNotificationPermission(); });

        //process the notification if there is one
        if (Intent.Extras != null)
        {
            // Extras are present when the activity is opened from a notification. Here every key
            // is only logged; nothing in this method acts on the payload.
            foreach (var key in Intent.Extras.KeySet())
            {
                // Bundle.GetString returns null for extras whose value is not a string, so those
                // are logged with an empty value.
                var value = Intent.Extras.GetString(key);
                Log.Debug("Key: {0} Value: {1}", key, value);
            }
        }

        //create notification channel
        CreateNotificationChannel();
    }

    /// <summary>
    /// Each call opens the SharedPreferences file named by library in private mode, so different
    /// libraries keep separate key sets. Writes use Commit, which writes to disk synchronously; its
    /// success flag is not checked.
    /// </summary>
    public class SharedDataService : Dependencies.ISharedDataService
    {


        public void DeleteEntireLibrary(string library)
        {
            // The null-conditional chain means a missing preferences object or editor does nothing
            // instead of throwing.
            ISharedPreferencesEditor? editor = Application.Context.GetSharedPreferences(library, FileCreationMode.Private)?.Edit();
            // Clear only takes effect on Commit, and it removes every key in that library, not
            // just the ones this app wrote.
            editor?.Clear();
            editor?.Commit();

        }

        /// <summary>
        /// Removing a key that is not present is harmless; the Commit still runs.
        /// </summary>
        public void DeleteEntry(string library, string key)
        {
            ISharedPreferencesEditor? editor = Application.Context.GetSharedPreferences(library, FileCreationMode.Private)?.Edit();
            editor?.Remove(key);
            editor?.Commit();
        }

        /// <summary>
        /// defaultValue is returned when the key is absent. Unlike the delete methods, the getters
        /// have no null-conditional, so a null preferences object would throw here.
        /// </summary>
        public bool GetBoolean(string library, string key, bool defaultValue)
        {
            return Application.Context.GetSharedPreferences(library, FileCreationMode.Private).GetBoolean(key, defaultValue);
        }

        public int GetInt(string library, string key, int defaultValue)
        {
            return Application.Context.GetSharedPreferences(library, FileCreationMode.Private).GetInt(key, defaultValue);
        }

        /// <summary>
        /// Returns defaultValue when the key is missing, which may be null if the caller passes
        /// null.
        /// </summary>
        public string GetString(string library, string key, string defaultValue)
        {
            return Application.Context.GetSharedPreferences(library, FileCreationMode.Private).GetString(key, defaultValue);
        }

        /// <summary>
        /// Makes a pool that plays at most 10 streams at once on the music stream. Each Load
        /// returns a sample ID immediately while decoding continues in the background, and the IDs
        /// are stored in GlobalVariables for later PlaySound calls. Calling this again replaces the
        /// pool, and IDs from the old pool do not apply to the new one.
        /// </summary>
        public void LoadSounds()
        {
            //sound pool stuff
            _soundPool = new SoundPool(10, Android.Media.Stream.Music, 0);

            // The last argument is the load priority. Every sample uses 1, so none is preferred
            // over another.
            GlobalVariables.FXReward = _soundPool.Load(Application.Context, Resource.Raw.coin_drop, 1);
            GlobalVariables.mediaButtonClick = _soundPool.Load(Application.Context, Resource.Raw.button_back, 1);
            GlobalVariables.mediaBackSound = _soundPool.Load(Application.Context, Resource.Raw.back_sound, 1);
            GlobalVariables.mediaTransition = _soundPool.Load(Application.Context, Resource.Raw.new_fade, 1);
            GlobalVariables.FXHitLow = _soundPool.Load(Application.Context, Resource.Raw.hit_low, 1);
            GlobalVariables.FXHitMid = _soundPool.Load(Application.Context, Resource.Raw.hit_mid, 1);
            GlobalVariables.FXHitHigh = _soundPool.Load(Application.Context, Resource.Raw.hit_high, 1);
            GlobalVariables.FXPowerup = _soundPool.Load(Application.Context, Resource.Raw.powerup, 1);
            GlobalVariables.FXPowerdown = _soundPool.Load(Application.Context, Resource.Raw.powerdown, 1);


        }

        /// <summary>
        /// Plays only when boolMusicOn is set. After StopBGMusic has paused the player, Start
        /// resumes from the paused position rather than from the beginning.
        /// </summary>
        public void PlayBGMusic()
        {
            Console.WriteLine("Play BGMusic called");
            try
            {
                if (GlobalVariables.boolMusicOn && mediaBackgroundMusic != null)
                {
                    Console.WriteLine("Attempting to play...");
                    mediaBackgroundMusic?.Start();
                    // IsPlaying is read only to log the outcome; a start that did not take effect
                    // is not retried.
                    if (mediaBackgroundMusic.IsPlaying)
                        Console.WriteLine("BGMusic is apparently playing...");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error playing bg music: " + e);
            }
        }

        /// <summary>
        /// Picks a track from two flags. Outside a game it uses focus_on_target, or
        /// focus_on_target_calm when boolSoundtrackCalm is set. In a game it uses more_focus_fixed
        /// when calm, otherwise new_soundtrack. For example, inGame true with boolSoundtrackCalm
        /// false selects new_soundtrack. It then rebuilds the player and starts it through
        /// PlayBGMusic.
        /// </summary>
        public void InitBGMusic(bool inGame)
        {

            GlobalVariables.Log("Initializing MediaPlayer");
            // This first value is overwritten in both branches below, so only the branch result
            // counts.
            var track = Resource.Raw.focus_on_target;
            if (!inGame)
            {
                track = Resource.Raw.focus_on_target;

                if (GlobalVariables.boolSoundtrackCalm)
                {
                    track = Resource.Raw.focus_on_target_calm;
                }
            }
            else
            {
                track = Resource.Raw.more_focus_fixed;

                if (!GlobalVariables.boolSoundtrackCalm)
                {
                    track = Resource.Raw.new_soundtrack;
                }
            }
            try
            {
                // Stopping and releasing the old player frees its native resources before a new
                // one is made. Otherwise each track change would leave a player holding audio
                // resources.
                if (mediaBackgroundMusic != null)
                {
                    Console.WriteLine("Destroying existing player");
                    mediaBackgroundMusic?.Stop();
                    mediaBackgroundMusic?.Release();
                    mediaBackgroundMusic = null;
                }

                // MediaPlayer.Create prepares the player from the raw resource and returns null on
                // failure. In that case the Looping assignment throws, and the catch below logs
                // the error.
                mediaBackgroundMusic = MediaPlayer.Create(Application.Context, track);
                if (mediaBackgroundMusic != null)
                    Console.WriteLine("Media Player exists");
                else
                    Console.WriteLine("Media Player is null");

                Console.WriteLine("Media Player Source set");
                // Looping makes the track repeat until it is paused or released.
                mediaBackgroundMusic.Looping = true;
                PlayBGMusic();
            }
            catch (Exception e)
            {
                GlobalVariables.Log("Could not init MediaPlayer: " + e);
            }
        }

        /// <summary>
        /// The same volume is applied to the left and right channels. The arguments are priority 1,
        /// loop 0 (play once) and rate 1f (normal speed). Any exception, including a null pool, is
        /// ignored, and boolSoundOn off also means silence.
        /// </summary>
        public void PlaySound(int sound, float volume)
        {
            try
            {
                if (GlobalVariables.boolSoundOn)
                    _soundPool.Play(sound, volume, volume, 1, 0, 1f);
            }

            catch
            {
            }
        }

        /// <summary>
        /// The editor call is null-conditional, but GetSharedPreferences is not, so a null
        /// preferences object throws here rather than being skipped.
        /// </summary>
        public void SaveBool(string library, string key, bool value)
        {
            ISharedPreferencesEditor? editor = Application.Context.GetSharedPreferences(library, FileCreationMode.Private).Edit();
            editor?.PutBoolean(key, value);
            editor?.Commit();
        }
        public void SaveInt(string library, string key, int value)
        {
            ISharedPreferencesEditor? editor = Application.Context.GetSharedPreferences(library, FileCreationMode.Private).Edit();
            editor?.PutInt(key, value);
            editor?.Commit();
        }
        public void SaveString(string library, string key, string value)
        {
            ISharedPreferencesEditor? editor = Application.Context.GetSharedPreferences(library, FileCreationMode.Private).Edit();
            editor?.PutString(key, value);
            editor?.Commit();
        }

        /// <summary>
        /// Uses Pause rather than Stop, so a player paused here can continue through PlayBGMusic
        /// without being prepared again.
        /// </summary>
        public void StopBGMusic()
        {
            try
            {
                mediaBackgroundMusic.Pause();
                Console.WriteLine("BG Music paused, apparently...");
            }

            catch (Exception e)
            {
                Console.WriteLine("Could not pause bg music: " + e);
            }
        }

        /// <summary>
        /// First tries the store app's market scheme. If no installed activity handles it,
        /// ActivityNotFoundException falls through to the web listing. NewTask is required because
        /// the intent is started from the application context, not from an activity.
        /// </summary>
        public void RequestRating()
        {
            try
            {
                Intent intent = new Intent(Intent.ActionView,
                Android.Net.Uri.Parse("market://details?id=com.solnedex.psychicminigames"));

                intent.AddFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://play.google.com/store/apps/details?id=com.solnedex.psychicminigames"));
                intent.AddFlags(ActivityFlags.NewTask);

                Application.Context.StartActivity(intent);
            }
        }

        /// <summary>
        /// Adds device memory to each message in whole megabytes, dividing bytes by 1048576. For
        /// example, a TotalMem of 3221225472 bytes is logged as 3072. The message goes to the
        /// Crashlytics log and to the console. Every exception is swallowed, so logging never
        /// breaks the caller.
        /// </summary>
        public void Log(string s)
        {
            long totalMemory = 0;
            long availableMemory = 0;
            try
            {
                var actManager = (ActivityManager?)Application.Context.GetSystemService(Context.ActivityService);
                var memInfo = new ActivityManager.MemoryInfo();
                // If the ActivityManager is null, memInfo keeps its zero fields and the message
                // shows 0/0MB.
                actManager?.GetMemoryInfo(memInfo);

                totalMemory = memInfo.TotalMem / 1048576L;
                availableMemory = memInfo.AvailMem / 1048576L;

                FirebaseCrashlytics.Instance.Log(s + " Total/Available Memory: " +
                    totalMemory + "/" + availableMemory + "MB");
                System.Console.WriteLine("LOG: " + s + " Total/Available Memory: " +
                    totalMemory + "/" + availableMemory + "MB");
            }

            catch { }
        }
    }

    /// <summary>
    /// Keeps per-instance state between calls. fbUserId is set by LoginUser. listCodes is filled by
    /// PopulateCodeList and then read by CheckBonusCode. The two leaderboard lists are refilled by
    /// each retrieval, and their counts decide whether a 20th-place cutoff exists. Most methods
    /// return false, -1 or nothing on failure instead of throwing.
    /// </summary>
    public class SharedFirebaseService : Dependencies.ISharedFirebaseService
    {
        private const string FirebaseURL = "https://game-database.example";
        private string fbUserId = "";
        /// <summary>
        /// Set to true after a fetch reaches the database reference, even when the node held no
        /// codes.
        /// </summary>
        public bool boolPopulatedCodeList = false;
        private List<string> listCodes = new List<string>();
        /// <summary>
        /// 1 selects the UpgradeCodes node; any other value selects BonusCodes.
        /// </summary>
        private int intCodeType = 0;
        private List<string> listLeaderboard = new List<string>();
        private List<string> listMonthlyLeaderboard = new List<string>();
        public bool boolPopulated = false;
        public bool boolUpdateMode = false;

        /// <summary>
        /// Sets up the Firebase app when no default instance exists, then signs in anonymously and
        /// keeps the user's Uid. Many methods below call this before each database operation, so a
        /// sign-in request is made on every such call. Any exception is logged and reported as
        /// false.
        /// </summary>
        public async Task<bool> LoginUser()
        {
            GlobalVariables.Log("SharedFirebaseService: LoginUser");
            try
            {
                GlobalVariables.Log("Attempting login");

                // Initialize Firebase app if not already initialized
                if (FirebaseApp.Instance == null)
                {
                    GlobalVariables.Log("Firebase Instance = null. Attempting to initialize...");
                    // The options carry only an API key. The app is initialized once, and later
                    // calls find FirebaseApp.Instance already set.
                    var options = new FirebaseOptions.Builder()
                        .SetApiKey("YOUR_FIREBASE_API_KEY")
                        .Build();
                    FirebaseApp.InitializeApp(Application.Context, options);
                }
                else
                    GlobalVariables.Log("Firebase Instance already exists");



                var auth = FirebaseAuth.Instance;
                var authResult = await auth.SignInAnonymouslyAsync();

                // A non-null result is treated as success, and its User.Uid is stored for the rest
                // of this instance's life.
                if (authResult != null)
                {
                    GlobalVariables.Log("Login success");
                    this.fbUserId = authResult.User.Uid;
                    return true;
                }
                else
                {
                    GlobalVariables.Log("Login failed");
                    return false;
                }
            }
            catch (Exception ex)
            {
                GlobalVariables.Log("Error: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Collects the child keys, not the values, of the chosen node into listCodes. The list is
        /// replaced first, so a failed fetch leaves it empty rather than stale. A missing or empty
        /// node still returns true, with an empty list.
        /// </summary>
        public async Task<bool> PopulateCodeList(int codeType)
        {
            try
            {
                intCodeType = codeType;
                listCodes = new List<string>();

                FirebaseDatabase db = FirebaseDatabase.GetInstance(FirebaseApp.Instance);
                DatabaseReference? upgradesRef;

                string strNode = "UpgradeCodes";
                // For example, codeType 1 reads UpgradeCodes, while 0 or 2 read BonusCodes.
                if (intCodeType != 1)
                {
                    strNode = "BonusCodes";
                }
                upgradesRef = db?.GetReference(strNode);

                if (upgradesRef != null)
                {
                    DataSnapshot? snapshot = await GetFirebaseSnapshot(upgradesRef);

                    if (snapshot != null && snapshot.Exists())
                    {
                        // Each child key is one code, so duplicate codes cannot appear in the
                        // list.
                        foreach (DataSnapshot item in snapshot.Children.ToEnumerable())
                        {
                            string key = item.Key;
                            listCodes.Add(key);
                        }
                    }

                    boolPopulatedCodeList = true;

                    return true;
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error populating code list: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Matches code against listCodes, which PopulateCodeList must fill first; otherwise
        /// nothing matches and the result is 0. A match is rewarded by its first three characters:
        /// iac, ytb and ayp give 5000 and set a one-time bonus flag that is saved at once, rwd
        /// gives 1000, and other prefixes give 0. The matched code is then deleted from BonusCodes.
        /// Any exception returns -1.
        /// </summary>
        public async Task<int> CheckBonusCode(string code)
        {
            try
            {
                // The sign-in result is ignored; if it failed, the delete below may throw and the
                // method returns -1.
                await LoginUser();

                int intReward = 0;

                foreach (string codeCheck in listCodes)
                {
                    // The comparison is exact and case-sensitive, so "IAC…" does not match a
                    // stored "iac…".
                    if (codeCheck.Equals(code)) //bonus is being awarded
                    {
                        // A matched code shorter than three characters makes Substring throw, and
                        // the method returns -1 instead of a reward.
                        string strCheck = code.Substring(0, 3);
                        if (strCheck.Equals("iac"))
                        {
                            intReward = 5000;
                            GlobalVariables.boolBO_Social = true;
                            SaveBonuses();
                        }
                        if (strCheck.Equals("ytb"))
                        {
                            intReward = 5000;
                            GlobalVariables.boolBO_YT = true;
                            SaveBonuses();
                        }
                        if (strCheck.Equals("ayp"))
                        {
                            intReward = 5000;
                            GlobalVariables.boolBO_RR = true;
                            SaveBonuses();
                        }
                        if (strCheck.Equals("rwd"))
                            intReward = 1000;

                        //remove bonus code from list so it can't be claimed again
                        await FirebaseDatabase.GetInstance(FirebaseApp.Instance)
                                .GetReference("BonusCodes")
                                .Child(code)
                                .RemoveValueAsync();
                    }
                }

                // 0 means no listed code matched, or the prefix carried no reward.
                return intReward;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Writes all three bonus flags to the Challenges library on every call, so the stored
        /// values always mirror the current GlobalVariables state.
        /// </summary>
        private void SaveBonuses()
        {
            ISharedPreferencesEditor? prefEditor = Application.Context.GetSharedPreferences("Challenges", FileCreationMode.Private)?.Edit();
            prefEditor?.PutBoolean("BonusRR1000", GlobalVariables.boolBO_RR);
            prefEditor?.PutBoolean("BonusInsta", GlobalVariables.boolBO_Social);
            prefEditor?.PutBoolean("BonusYouTube", GlobalVariables.boolBO_YT);
            prefEditor?.Commit();
        }

        /// <summary>
        /// Writes the deposit string under Redemptions and the chosen cause. Because the method is
        /// async void, callers cannot await it or see failures; exceptions are only logged here.
        /// </summary>
        public async void RedeemPoints(int cause, string deposit)
        {
            try
            {
                string strPath = "Foodbank";

                // Causes 0 to 3 map to Foodbank, Trees, Carbon and Vaccine. Any other value keeps
                // the Foodbank default.
                if (cause == 0)
                    strPath = "Foodbank";

                if (cause == 1)
                    strPath = "Trees";

                if (cause == 2)
                    strPath = "Carbon";

                if (cause == 3)
                    strPath = "Vaccine";

                if (await LoginUser())
                {
                    DatabaseReference db = FirebaseDatabase.GetInstance(FirebaseApp.Instance)
                        .GetReference("Redemptions")
                        .Child(strPath);

                    // The key is the UTC time to the second as twelve digits, two each for year,
                    // month, day, hour, minute and second. Two redemptions for the same cause
                    // within one second overwrite each other.
                    string now = DateTime.UtcNow.ToString("yyMMddHHmmss");

                    await db.Child(now).SetValueAsync(deposit);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error redeeming points: " + ex.Message);
            }
        }

        /// <summary>
        /// Writes the now string under Offers and strOfferType. CheckOffers later parses the
        /// "double" and "discount" children with the yyMMddHHmmss pattern, so now must follow that
        /// pattern for the offer to be read back.
        /// </summary>
        public async void DepositAdminOffer(string strOfferType, string now)
        {
            try
            {
                if (await LoginUser())
                {
                    GlobalVariables.Log("Depositing offer time");


                    await FirebaseDatabase.GetInstance(FirebaseApp.Instance)
                            .GetReference("Offers")
                            .Child(strOfferType)
                            .SetValueAsync(now);

                    GlobalVariables.Log("Offer deposit success");
                }
            }
            catch (Exception e)
            {
                GlobalVariables.Log("Offer deposit failed: " + e.Message);
            }
        }

        /// <summary>
        /// Reads the double-points start time first. If it lies less than 24 hours before now, the
        /// method sets that flag, clears the discount flag and returns true without looking at the
        /// discount. Otherwise it checks the discount the same way. This method does not sign in. A
        /// value that fails to parse throws, and the method returns false without checking the
        /// rest.
        /// </summary>
        public async Task<bool> CheckOffers(DateTime now)
        {
            try
            {
                GlobalVariables.Log("Checking offers...");

                FirebaseDatabase db = FirebaseDatabase.GetInstance(FirebaseApp.Instance);
                DatabaseReference offersRef = db.GetReference("Offers");

                // GetValue(true) returns the raw stored value. A missing node gives null, and the
                // ?? turns that into an empty string, which skips this offer.
                string strResultDouble = (await GetFirebaseSnapshot(offersRef.Child("double")))?
                    .GetValue(true)?
                    .ToString() ?? string.Empty;

                GlobalVariables.Log("Double Offer result: " + strResultDouble);
                if (!string.IsNullOrEmpty(strResultDouble))
                {
                    DateTime then = DateTime.ParseExact(strResultDouble, "yyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);

                    GlobalVariables.Log("Offer THEN: " + then.ToString());
                    TimeSpan ts = now.Subtract(then);
                    GlobalVariables.Log("Now minus then: " + ts.ToString() + " Hours: " + ts.TotalHours.ToString());

                    // Example: a start at 10:00 with now at 09:00 the next day gives 23 hours, so
                    // the offer is active; at 10:30 it gives 24.5, so it is not. A start later
                    // than now gives a negative span, which also counts as active.
                    if (ts.TotalHours < 24)
                    {
                        GlobalVariables.boolDoublePointsDay = true;
                        GlobalVariables.boolDiscountDay = false;
                        // Stores the offer's start time, then, not a computed end time.
                        GlobalVariables.timeBonusExpiry = then;
                        GlobalVariables.Log("Double points: true");
                        return true;
                    }
                }

                string strResultDiscount = (await GetFirebaseSnapshot(offersRef.Child("discount")))?
                    .GetValue(true)?
                    .ToString() ?? string.Empty;

                GlobalVariables.Log("Discount Offer result: " + strResultDiscount);
                if (!string.IsNullOrEmpty(strResultDiscount))
                {
                    DateTime then = DateTime.ParseExact(strResultDiscount, "yyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);

                    GlobalVariables.Log("Offer THEN: " + then.ToString());
                    TimeSpan ts = now.Subtract(then);
                    GlobalVariables.Log("Now minus then: " + ts.ToString() + " Hours: " + ts.TotalHours.ToString());

                    if (ts.TotalHours < 24)
                    {
                        GlobalVariables.boolDoublePointsDay = false;
                        GlobalVariables.boolDiscountDay = true;
                        GlobalVariables.timeBonusExpiry = then;
                        GlobalVariables.Log("Discount day: true");
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                GlobalVariables.Log("Error retrieving offers: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Signs in, reads every leaderboard entry as "name|points", sorts them highest first and
        /// calls GetLowestLeaderboardScore, which also writes the player's score. It then builds
        /// two parallel display strings for the top 20 and stores them in GlobalVariables. Sign-in
        /// failure or an empty board returns false, and any malformed entry throws and also returns
        /// false.
        /// </summary>
        public async Task<bool> RetrieveLeaderboardAsync(bool boolFromLBPage)
        {
            try
            {
                string resultstring1 = "";
                string resultstring2 = "";

                // The list is reset first because GetLowestLeaderboardScore reads its Count.
                listLeaderboard = new List<string>();

                if (await LoginUser())
                {
                    FirebaseDatabase db = FirebaseDatabase.GetInstance(FirebaseApp.Instance);
                    DatabaseReference? leaderboardRef = db?.GetReference("leaderboard");

                    if (leaderboardRef != null)
                    {
                        DataSnapshot? snapshot = await GetFirebaseSnapshot(leaderboardRef);
                        if (snapshot != null && snapshot.Exists())
                        {
                            foreach (DataSnapshot item in snapshot.Children.ToEnumerable())
                            {
                                string value = item.Value.ToString();
                                listLeaderboard.Add(value);
                            }

                            List<KeyValuePair<string, int>> keyList = new List<KeyValuePair<string, int>>();

                            foreach (var item in listLeaderboard)
                            {
                                // For example, "Ann|1500" gives the pair ("Ann", 1500). An entry
                                // with no "|" throws on entry[1].
                                string[] entry = item.Split("|");
                                int points = Convert.ToInt32(entry[1]);
                                keyList.Add(new KeyValuePair<string, int>(entry[0], points));
                            }

                            // OrderByDescending is a stable sort, so tied scores keep their
                            // snapshot order.
                            keyList = keyList.OrderByDescending(x => x.Value).ToList();

                            // The cutoff and deposit use the list as fetched, so a score written
                            // during this call does not appear in the strings built below.
                            await GetLowestLeaderboardScore(keyList);

                            int i = 1;
                            foreach (KeyValuePair<string, int> oEntry in keyList)
                            {
                                string key = oEntry.Key;

                                // Newlines are removed so each name takes exactly one line and
                                // stays level with its score in the second column.
                                if (key.Contains("\n"))
                                {
                                    key = key.Replace("\n", string.Empty);
                                }

                                // Only ranks 1 to 20 are written. Later entries are still looped
                                // over but add nothing.
                                if (i < 21)
                                {
                                    // Column one holds the rank and name, column two the score.
                                    // Each entry adds a blank line in both columns, keeping them
                                    // aligned. The "{0:n0}" format adds group separators with no
                                    // decimals under the current culture, so 1234567 shows as
                                    // 1,234,567 in English.
                                    resultstring1 = resultstring1 + i.ToString() + ".      " + key + Environment.NewLine + Environment.NewLine;
                                    resultstring2 = resultstring2 + string.Format("{0:n0}", oEntry.Value) + Environment.NewLine + Environment.NewLine;
                                    i++;
                                }
                            }

                            boolPopulated = true;
                            GlobalVariables.strLBAllTime1 = resultstring1;
                            GlobalVariables.strLBAllTime2 = resultstring2;

                            // The monthly board is fetched only on request, and it relies on the
                            // sign-in already done here.
                            if (boolFromLBPage)
                            {
                                GlobalVariables.Log("boolFromLB = " + boolFromLBPage.ToString());
                                await RetrieveMonthlyLBAsync();
                            }


                            return true;
                        }

                        GlobalVariables.Log("No leaderboard data found.");

                    }

                    return false;
                }
                return false;

            }
            catch (Exception e)
            {
                GlobalVariables.Log("Retrieve LB Failed: " + e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Reads the monthly board, where each value is "name|score~yyMMdd". Entries 0 to 30 whole
        /// days old are kept, and older ones are deleted from the database one at a time. The rest
        /// are ranked, passed to GetLowestMonthlyLBScore (which writes the player's monthly score),
        /// and the top 20 are formatted into GlobalVariables. It does not sign in itself, and all
        /// errors are only logged.
        /// </summary>
        public async Task RetrieveMonthlyLBAsync()
        {
            GlobalVariables.Log("RetrieveMonthlyLBAsync called");

            try
            {

                string resultstring1 = "";
                string resultstring2 = "";
                listMonthlyLeaderboard = new List<string>();
                string strDelimiter = "|";

                DateTime now = DateTime.UtcNow;

                FirebaseDatabase db = FirebaseDatabase.GetInstance(FirebaseApp.Instance);
                DatabaseReference? monthlyLeaderboardRef = db?.GetReference("leaderboardMonthly");

                if (monthlyLeaderboardRef != null)
                {
                    DataSnapshot? snapshot = await GetFirebaseSnapshot(monthlyLeaderboardRef);
                    // Only null is checked, not Exists, so an empty node leads to empty display
                    // strings.
                    if (snapshot != null)
                    {
                        GlobalVariables.Log("Monthly Snapshot Exists");

                        foreach (DataSnapshot item in snapshot.Children.ToEnumerable())
                        {
                            string value = item.Value.ToString();
                            System.Console.WriteLine("Monthly LB content: " + value);

                            // The date is the text after "~", parsed as a date at midnight. A
                            // value without "~" or with a bad date throws and ends the whole
                            // method in the catch.
                            DateTime postDay = DateTime.ParseExact(
                                value.Split("~")[1],
                                "yyMMdd",
                                System.Globalization.CultureInfo.InvariantCulture
                            );

                            // Days is the whole-day part of the span from UTC now. For example, a
                            // post 30 days and 23 hours old has Days 30 and is kept, while one 31
                            // days old is removed.
                            if (now.Subtract(postDay).Days < 31)
                            {
                                listMonthlyLeaderboard.Add(value);
                                System.Console.WriteLine("Adding monthly value: " + value);
                            }
                            else
                            {
                                try
                                {
                                    // Each removal has its own try, so one failed delete does not
                                    // stop the scan of the remaining entries.
                                    await monthlyLeaderboardRef.Child(item.Key).RemoveValueAsync();
                                }
                                catch (Exception ex)
                                {
                                    System.Console.WriteLine("Error deleting old monthly leaderboard entry: " + ex.Message);
                                }
                            }
                        }

                        // For example, "Bo|820~" followed by a six-digit day gives the pair ("Bo",
                        // 820), which is then sorted highest first.
                        var keyList = listMonthlyLeaderboard
                            .Select(n =>
                            {
                                var nameAndScore = n.Split(strDelimiter);
                                var scoreAndDaypost = nameAndScore[1].Split("~");
                                int score = Convert.ToInt32(scoreAndDaypost[0]);
                                return new KeyValuePair<string, int>(nameAndScore[0], score);
                            })
                            .OrderByDescending(x => x.Value)
                            .ToList();

                        await GetLowestMonthlyLBScore(keyList);

                        int i = 1;
                        // Take(20) limits the output to the top 20, matching the all-time board.
                        foreach (KeyValuePair<string, int> oEntry in keyList.Take(20))
                        {
                            if (i < 21)
                            {
                                string key = oEntry.Key.Replace("\n", string.Empty);
                                resultstring1 = resultstring1 + i.ToString() + ".      " + key + Environment.NewLine + Environment.NewLine;
                                resultstring2 = resultstring2 + string.Format("{0:n0}", oEntry.Value) + Environment.NewLine + Environment.NewLine;
                                i++;
                            }
                        }

                        GlobalVariables.strLBMonthly1 = resultstring1;
                        GlobalVariables.strLBMonthly2 = resultstring2;
                    }
                    else
                    {
                        GlobalVariables.Log("No monthly leaderboard data found.");

                    }
                }
            }
            catch (Exception e)
            {
                GlobalVariables.Log("Error retrieving monthly leaderboard: " + e.Message);

            }
        }

        /// <summary>
        /// Refreshes both cutoffs and writes the player's scores without building display strings.
        /// It signs in once and reuses the result for both halves. Each half has its own try, so a
        /// failure in the all-time part does not skip the monthly part. Unlike
        /// RetrieveMonthlyLBAsync, this pass neither filters out nor deletes monthly entries older
        /// than 31 days.
        /// </summary>
        public async Task UpdateLeaderboardModeAsync()
        {
            bool result = await LoginUser();

            try
            {
                // Reset before the fetch because GetLowestLeaderboardScore reads this list's
                // Count.
                listLeaderboard = new List<string>();

                if (result)
                {
                    DatabaseReference? leaderboardRef = FirebaseDatabase.GetInstance(FirebaseApp.Instance)?.GetReference("leaderboard");

                    if (leaderboardRef != null)
                    {
                        DataSnapshot? snapshot = await GetFirebaseSnapshot(leaderboardRef);
                        if (snapshot != null)
                        {
                            foreach (DataSnapshot item in snapshot.Children.ToEnumerable())
                            {
                                string value = item.Value.ToString();
                                listLeaderboard.Add(value);
                            }

                            var keyList = listLeaderboard
                                .Select(n =>
                                {
                                    // Uses the same "name|points" parse as
                                    // RetrieveLeaderboardAsync, and an entry without "|" throws
                                    // into the catch below.
                                    var nameAndScore = n.Split("|");
                                    int score = Convert.ToInt32(nameAndScore[1]);
                                    return new KeyValuePair<string, int>(nameAndScore[0], score);
                                })
                                .OrderByDescending(x => x.Value)
                                .ToList();

                            await GetLowestLeaderboardScore(keyList);
                        }
                    }
                }
            }

            catch (Exception e)
            {
                GlobalVariables.Log("Error updating regular leaderboard: " + e.Message);

            }

            try
            {
                listMonthlyLeaderboard = new List<string>();

                if (result)
                {
                    DatabaseReference? monthlyLeaderboardRef = FirebaseDatabase.GetInstance(FirebaseApp.Instance)?.GetReference("leaderboardMonthly");

                    if (monthlyLeaderboardRef != null)
                    {
                        DataSnapshot? snapshot = await GetFirebaseSnapshot(monthlyLeaderboardRef);
                        if (snapshot != null)
                        {
                            foreach (DataSnapshot item in snapshot.Children.ToEnumerable())
                            {
                                string value = item.Value.ToString();
                                listMonthlyLeaderboard.Add(value);
                            }

                            var keyList = listMonthlyLeaderboard
                                .Select(n =>
                                {
                                    var nameAndScore = n.Split("|");
                                    // Monthly values carry "~day" after the score, so the score is
                                    // split out before conversion.
                                    var scoreAndDaypost = nameAndScore[1].Split("~");
                                    int score = Convert.ToInt32(scoreAndDaypost[0]);
                                    return new KeyValuePair<string, int>(nameAndScore[0], score);
                                })
                                .OrderByDescending(x => x.Value)
                                .ToList();

                            await GetLowestMonthlyLBScore(keyList);
                        }
                    }
                }
            }

            catch (Exception e)
            {
                GlobalVariables.Log("Error updating monthly leaderboard: " + e.Message);

            }
        }

        /// <summary>
        /// With 20 or more entries, the cutoff is the 20th-highest score, at index 19 of the sorted
        /// list. With fewer, it is 0, meaning the board has room. It then submits the player's
        /// total, intPoints plus intSpentPoints, when positive. Example: 25 entries with a 20th
        /// score of 3000 give a cutoff of 3000. Every exception is ignored.
        /// </summary>
        public async Task GetLowestLeaderboardScore(List<KeyValuePair<string, int>> list)
        {
            System.Console.WriteLine("Get lowest score called");
            try
            {
                // The count comes from listLeaderboard while the value comes from list. Both
                // callers build list from listLeaderboard, so the two sizes agree.
                if (listLeaderboard.Count > 19)
                {
                    GlobalVariables.intLowestLBScore = list[19].Value;
                }
                else
                {
                    GlobalVariables.intLowestLBScore = 0;
                }

                if (GlobalVariables.intPoints + GlobalVariables.intSpentPoints > 0)
                {
                    //Deposit score
                    await DepositHighScore(GlobalVariables.intPoints + GlobalVariables.intSpentPoints, GlobalVariables.strName, GlobalVariables.strUsername);
                }
            }

            catch
            {
            }
        }

        /// <summary>
        /// Works like GetLowestLeaderboardScore for the monthly board. The cutoff is the 20th
        /// monthly score, or 0 below 20 entries. The submitted amount is
        /// GlobalVariables.CalculateMonthlyPoints, stamped with today's UTC date as yyMMdd.
        /// </summary>
        public async Task GetLowestMonthlyLBScore(List<KeyValuePair<string, int>> list)
        {
            GlobalVariables.Log("Get lowest monthly called");

            try
            {
                if (listMonthlyLeaderboard.Count > 19)
                {
                    GlobalVariables.intLowestMonthlyScore = list[19].Value;
                }
                else
                {
                    GlobalVariables.intLowestMonthlyScore = 0;
                }

                int monthlyPoints = GlobalVariables.CalculateMonthlyPoints();

                if (monthlyPoints > 0)
                {
                    await DepositMonthlyScore(monthlyPoints, GlobalVariables.strName, GlobalVariables.strUsername,
                                                DateTime.UtcNow.ToString("yyMMdd"));
                }
            }

            catch
            {
            }
        }

        /// <summary>
        /// Writes "name|points" under the player's uniqueID, so each player has one entry that is
        /// overwritten. The write happens only when the cutoff is 0 or points are strictly above
        /// it. It then prunes scores below the cutoff whether or not the write happened.
        /// </summary>
        public async Task DepositHighScore(int intPoints, string strName, string uniqueID)
        {
            try
            {
                if (await LoginUser())
                {
                    // Example with a cutoff of 3000: 3000 is not written, and 3001 replaces the
                    // player's entry.
                    if (GlobalVariables.intLowestLBScore == 0 || (GlobalVariables.intLowestLBScore > 0 && intPoints > GlobalVariables.intLowestLBScore))
                    {
                        await FirebaseDatabase.GetInstance(FirebaseApp.Instance)
                        .GetReference("leaderboard")
                        .Child(uniqueID)
                        .SetValueAsync(strName + "|" + intPoints.ToString());
                    }

                }
            }

            catch (Exception e)
            {
                GlobalVariables.Log("Error depositing high score: " + e.Message);

            }

            try
            {
                // This runs in a separate try, so a failed deposit does not skip the cleanup. With
                // a cutoff of 0, only negative scores would be removed.
                await CleanUpLeaderboard(GlobalVariables.intLowestLBScore);
            }

            catch (Exception e)
            {
                GlobalVariables.Log("Error cleaning up leaderboard: " + e.Message);

            }
        }

        /// <summary>
        /// Uses the same strict cutoff rule as DepositHighScore, against intLowestMonthlyScore. The
        /// stored value is "name|points~day", the format that the monthly readers split on. No
        /// pruning happens here; old entries are removed by RetrieveMonthlyLBAsync.
        /// </summary>
        public async Task DepositMonthlyScore(int intPoints, string strName, string uniqueID, string dayPosted)
        {
            try
            {
                if (await LoginUser())
                {
                    if (GlobalVariables.intLowestMonthlyScore == 0 || (GlobalVariables.intLowestMonthlyScore > 0 && intPoints > GlobalVariables.intLowestMonthlyScore))
                    {
                        await FirebaseDatabase.GetInstance(FirebaseApp.Instance)
                            .GetReference("leaderboardMonthly")
                            .Child(uniqueID)
                            .SetValueAsync(strName + "|" + intPoints.ToString() + "~" + dayPosted);
                    }
                }
            }

            catch (Exception e)
            {
                GlobalVariables.Log("Error depositing monthly score: " + e.Message);

            }
        }

        /// <summary>
        /// Deletes every leaderboard entry whose score is below limit. Values that do not split
        /// into exactly two parts are left alone, and non-numeric scores are skipped by the inner
        /// FormatException catch. A score too large for Int32 throws OverflowException, which the
        /// outer catch logs, ending the scan.
        /// </summary>
        public async Task CleanUpLeaderboard(int limit)
        {
            try
            {
                FirebaseDatabase db = FirebaseDatabase.GetInstance(FirebaseApp.Instance);
                DatabaseReference leaderboardRef = db.GetReference("leaderboard");
                DataSnapshot? snapshot = await GetFirebaseSnapshot(leaderboardRef);

                if (snapshot != null)
                {
                    foreach (DataSnapshot item in snapshot.Children.ToEnumerable())
                    {
                        string key = item.Key;
                        string value = item.Value.ToString();

                        string[] entry = value.Split('|');

                        if (entry.Length == 2)
                        {
                            try
                            {
                                if (Convert.ToInt32(entry[1]) < limit)
                                {
                                    await leaderboardRef.Child(key).RemoveValueAsync();
                                }
                            }
                            catch (FormatException)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GlobalVariables.Log("Error cleaning up leaderboard: " + e.Message);
            }
        }

        /// <summary>
        /// Does not sign in. The key is the current username, so each new report replaces that
        /// user's previous one.
        /// </summary>
        public async Task<bool> SubmitDiagnosticReport(string report)
        {
            try
            {
                await FirebaseDatabase.GetInstance(FirebaseApp.Instance)
                    .GetReference("Diagnostics")
                    .Child(GlobalVariables.strUsername)
                    .SetValueAsync(report);

                return true;
            }
            catch (Exception ex)
            {
                GlobalVariables.Log("Error submitting diagnostic report: " + ex.Message);

                return false;
            }
        }

        /// <summary>
        /// Writes "user | method | error" under a UTC key precise to hundredths of a second. That
        /// precision lowers the chance of two reports sharing a key. It returns true only when
        /// sign-in succeeded and error was non-empty; everything else, including exceptions,
        /// returns false.
        /// </summary>
        public async Task<bool> ReportError(string method, string error)
        {
            try
            {
                var result = await LoginUser();

                if (result && !string.IsNullOrEmpty(error))
                {
                    DatabaseReference errorsRef = FirebaseDatabase.GetInstance(FirebaseApp.Instance)
                        .GetReference("Errors");


                    string now = DateTime.UtcNow.ToString("yyMMddHHmmssff");

                    string errorString = GlobalVariables.strUsername + " | " + method + " | " + error;

                    await errorsRef.Child(now).SetValueAsync(errorString);

                    return true;
                }
            }
            catch (Exception ex)
            {
                GlobalVariables.Log("Error reporting error: " + ex.Message);

            }
            return false;
        }

        /// <summary>
        /// Turns the single-event listener callback into an awaitable Task. A data callback
        /// completes the task with the snapshot, and a cancellation faults it with an exception
        /// carrying the database error message. Awaiting callers therefore get that exception in
        /// their own catch blocks. Because a single-value listener fires once, the task is
        /// completed only once.
        /// </summary>
        public static Task<DataSnapshot> GetFirebaseSnapshot(DatabaseReference reference)
        {
            var tcs = new TaskCompletionSource<DataSnapshot>();

            reference.AddListenerForSingleValueEvent(new ValueEventListener(snapshot =>
            {
                try
                {
                    tcs.SetResult(snapshot);
                }
                catch (Exception ex)
                {
                    tcs.SetException(ex);
                }
            }, error =>
            {
                tcs.SetException(new Exception("Firebase retrieval error: " + error.Message));
            }));

            return tcs.Task;
        }
        /// <summary>
        /// Adapts two C# delegates to the Java listener interface. It derives from Java.Lang.Object
        /// so the Android binding can pass it into Java code. A null delegate is skipped instead of
        /// invoked.
        /// </summary>
        public class ValueEventListener : Java.Lang.Object, IValueEventListener
        {
            private readonly Action<DataSnapshot> onDataChangeAction;
            private readonly Action<DatabaseError> onCancelledAction;

            public ValueEventListener(Action<DataSnapshot> onDataChange, Action<DatabaseError> onCancelled)
            {
                onDataChangeAction = onDataChange;
                onCancelledAction = onCancelled;
            }

            public void OnCancelled(DatabaseError error)
            {
                onCancelledAction?.Invoke(error);
            }

            public void OnDataChange(DataSnapshot snapshot)
            {
                onDataChangeAction?.Invoke(snapshot);
            }
        }
    }

    /// <summary>
    /// Drives two ad flows. Interstitials are requested by CallInterstitial, stored in the static
    /// _adInterstitial by AdLoadCallback, and shown by ShowInterstitial once isInterstitialLoaded
    /// is set. Rewarded ads are requested by CallRewarded, kept in _rewardedAd, and shown by
    /// ShowRewarded. Each shown ad is cleared, so a new load is needed before the next show.
    /// </summary>
    public class SharedAdService : Dependencies.ISharedAdService
    {
        public event EventHandler<bool> InterstitialAdLoaded;
        public event EventHandler<bool> InterstitialAdClosed;
        public event EventHandler<bool> RewardedAdLoaded;
        public event EventHandler<bool> RewardedAdClosed;
        public event EventHandler<bool> RewardedAdRewardGranted;
        /// <summary>
        /// Static so the nested callback classes, which hold no reference to this service, can
        /// assign and clear it.
        /// </summary>
        private static Com.Google.Android.Gms.Ads.Interstitial.InterstitialAd _adInterstitial;
        public event EventHandler<bool> AdInitComplete;
        private Com.Google.Android.Gms.Ads.Rewarded.RewardedAd _rewardedAd;

        /// <summary>
        /// Set only after a load callback and cleared before each new load and after each show.
        /// IsInterstitialLoaded also needs the ad object itself to be present.
        /// </summary>
        public bool isInterstitialLoaded = false;

        public SharedAdService()
        {
            // MainActivity sends "init" when the ad SDK finishes starting. The service re-raises
            // it as AdInitComplete with true, whatever the SDK's status.
            Microsoft.Maui.Controls.MessagingCenter.Subscribe<MainActivity>(this, "init", (message) =>
            {
                AdInitComplete?.Invoke(this, true);
            });
        }

        public bool IsInterstitialLoaded()
        {
            if (isInterstitialLoaded && _adInterstitial != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Starts an asynchronous interstitial load tied to the current activity, and skips it when
        /// there is no activity or the activity is finishing. A successful load stores the ad, then
        /// raises InterstitialAdLoaded and sets the ready flag. A failed load is only logged, and
        /// no event fires.
        /// </summary>
        public void CallInterstitial()
        {
            try
            {
                GlobalVariables.Log("Android Call Interstitial");
                string strAdmobIDInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
                var activity = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;

                if (activity != null && !activity.IsFinishing)
                {
                    var requestBuilder = new AdRequest.Builder();
                    
                    // Cleared before loading so IsInterstitialLoaded reports false while the new
                    // request is pending.
                    isInterstitialLoaded = false;

                    AdLoadCallback adLoadCallback = new AdLoadCallback();

                    Android.Gms.Ads.Hack.InterstitialAd.Load(activity, strAdmobIDInterstitial, requestBuilder.Build(), adLoadCallback);

                    adLoadCallback.AdLoaded += delegate {
                        InterstitialAdLoaded?.Invoke(this, true);
                        isInterstitialLoaded = true; //just in case
                    };
                }
                else
                    GlobalVariables.Log("Could not load interstitial: null activity or finishing");

            }
            catch (Exception e)
            {
                GlobalVariables.Log("Could not load interstitial: " + e);
                return;
            }
        }

        /// <summary>
        /// Requests a rewarded ad for the current activity. When the listener reports a load, the
        /// ad is copied into _rewardedAd and RewardedAdLoaded is raised. A failed load is only
        /// logged, so callers waiting on the event hear nothing.
        /// </summary>
        public void CallRewarded()
        {
            GlobalVariables.Log("Calling Rewarded video");

            try
            {
                string strAdmobIDRewardedVideo = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";
                var activity = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;
                RewardedVidListenerCustom rewardedVidListener = new RewardedVidListenerCustom();
                AdRequest.Builder requestBuilder = new AdRequest.Builder();
                rewardedVidListener = new RewardedVidListenerCustom();
                Android.Gms.Ads.Hack.RewardedAd.Load(activity, strAdmobIDRewardedVideo, requestBuilder.Build(), rewardedVidListener);
                rewardedVidListener.AdLoaded += delegate
                {
                    _rewardedAd = rewardedVidListener.adRewarded;
                    RewardedAdLoaded?.Invoke(this, true);
                };
            }
            catch
            {
                GlobalVariables.Log("Error calling rewarded");
            }

        }

        public void LoadBanner()
        {
        }

        /// <summary>
        /// When an interstitial is ready, it pauses the music, shows the ad and clears the ready
        /// flag. Dismissal then raises InterstitialAdClosed and resumes the music. When no ad is
        /// ready, InterstitialAdClosed is raised at once, so callers waiting for the close event
        /// always go on, with or without an ad.
        /// </summary>
        public void ShowInterstitial()
        {
            System.Console.WriteLine("Show Interstitial called - Android side");

            if (_adInterstitial != null && isInterstitialLoaded)
            {
                var fsCallback = new FSCallback();
                _adInterstitial.FullScreenContentCallback = fsCallback;
                fsCallback.AdClosed += delegate {
                    System.Console.WriteLine("Invoking adClosed from ShowInterstitial callback");
                    InterstitialAdClosed?.Invoke(this, true);
                    GlobalVariables.PlayBGMusic();
                };

                // Music is paused before Show so it does not play over the ad's audio; the
                // dismissal handler starts it again.
                GlobalVariables.StopBGMusic();
                var activity = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;

                _adInterstitial?.Show(activity);

                // Cleared so the same ad is not shown twice; another CallInterstitial is needed
                // first.
                isInterstitialLoaded = false;

            }
            else
            {
                System.Console.WriteLine("Invoking InterstitialAdClosed from ShowInterstitial else block");
                InterstitialAdClosed?.Invoke(this, true);
            }
        }

        /// <summary>
        /// Does nothing when no rewarded ad is loaded, and no event is raised in that case. While
        /// the ad is shown, earning the reward raises RewardedAdRewardGranted. Closing the ad
        /// clears _rewardedAd, so every loaded ad is shown at most once.
        /// </summary>
        public void ShowRewarded()
        {
            try
            {
                if (_rewardedAd != null)
                {
                    var reward = new RewardedVideoRewardListener();
                    reward.OnRewarded += delegate
                    {
                        GlobalVariables.Log("Giving reward");
                        RewardedAdRewardGranted.Invoke(this, true);
                    };


                    var fsCallback = new FSCallback();
                    _rewardedAd.FullScreenContentCallback = fsCallback;
                    fsCallback.AdClosed += delegate
                    {
                        _rewardedAd = null;
                    };

                    _rewardedAd.Show(Microsoft.Maui.ApplicationModel.Platform.CurrentActivity, reward);
                }
            }
            catch (Exception e)
            {
                GlobalVariables.Log("Could not show rewarded: " + e);
            }
        }

        /// <summary>
        /// Receives the interstitial load result. On success it stores the ad in the service's
        /// static field before raising AdLoaded, so handlers see the ad already in place. On
        /// failure it only logs, and AdLoaded is not raised.
        /// </summary>
        public class AdLoadCallback : Android.Gms.Ads.Hack.InterstitialAdLoadCallback
        {
            public event AdLoadedEvent AdLoaded;
            public delegate void AdLoadedEvent();

            public override void OnInterstitialAdLoaded(Com.Google.Android.Gms.Ads.Interstitial.InterstitialAd interstitialAd)
            {
                _adInterstitial = interstitialAd;
                GlobalVariables.Log("Interstitial Loaded (Android-Side)");

                if (AdLoaded != null)
                {
                    AdLoaded();
                }
                base.OnInterstitialAdLoaded(interstitialAd);
            }

            public override void OnAdFailedToLoad(Com.Google.Android.Gms.Ads.LoadAdError p0)
            {
                GlobalVariables.Log("Interstitial Failed to Load: " + p0);
                base.OnAdFailedToLoad(p0);
            }
        }

        /// <summary>
        /// Clears the static interstitial as soon as it is shown, so it cannot be shown again, and
        /// raises AdClosed when the user dismisses it. A failure to show is only logged and raises
        /// no close event.
        /// </summary>
        public class FullScreenCallback : Com.Google.Android.Gms.Ads.FullScreenContentCallback
        {
            public event AdClosedEvent AdClosed;
            public delegate void AdClosedEvent();

            public override void OnAdShowedFullScreenContent()
            {
                _adInterstitial = null;
                base.OnAdShowedFullScreenContent();
            }

            public override void OnAdDismissedFullScreenContent()
            {
                if (AdClosed != null)
                {
                    AdClosed();
                }
                base.OnAdDismissedFullScreenContent();
            }
            public override void OnAdFailedToShowFullScreenContent(Com.Google.Android.Gms.Ads.AdError p0)
            {
                GlobalVariables.Log("Interstitial Failed to Show: " + p0);
                base.OnAdFailedToShowFullScreenContent(p0);
            }
        }

        /// <summary>
        /// Keeps the loaded ad in adRewarded before raising AdLoaded, so the handler in
        /// CallRewarded can read it. A failed load only logs.
        /// </summary>
        public class RewardedVidListenerCustom : Android.Gms.Ads.Hack.RewardedAdLoadCallback
        {
            public Com.Google.Android.Gms.Ads.Rewarded.RewardedAd adRewarded;

            public event AdLoadedEvent AdLoaded;
            public delegate void AdLoadedEvent();


            public override void OnRewardedAdLoaded(Com.Google.Android.Gms.Ads.Rewarded.RewardedAd rewardedAd)
            {
                GlobalVariables.Log("Rewarded Ad loaded");
                adRewarded = rewardedAd;
                if (AdLoaded != null)
                {
                    AdLoaded();
                }
                base.OnRewardedAdLoaded(rewardedAd);
            }

            public override void OnAdFailedToLoad(Com.Google.Android.Gms.Ads.LoadAdError p0)
            {
                GlobalVariables.Log("Rewarded Ad Failed to load");
                base.OnAdFailedToLoad(p0);
            }
        }

        /// <summary>
        /// Relays the SDK's earned-reward callback to the C# OnRewarded event. The reward type and
        /// amount in p0 are not read.
        /// </summary>
        public class RewardedVideoRewardListener : Java.Lang.Object, Com.Google.Android.Gms.Ads.IOnUserEarnedRewardListener
        {
            public event OnRewardEvent OnRewarded;
            public delegate void OnRewardEvent();

            public void OnUserEarnedReward(Com.Google.Android.Gms.Ads.Rewarded.IRewardItem p0)
            {
                GlobalVariables.Log("Rewarded Ad - reward earned");
                if (OnRewarded != null)
                {
                    OnRewarded();
                }
            }
        }

        /// <summary>
        /// Returns immediately without requesting any permission.
        /// </summary>
        public void RequestTrackingPermission()
        {
            return;
        }

    }

    /// <summary>
    /// Carries an ad-initialization success flag that is set once in the constructor and read-only
    /// afterwards.
    /// </summary>
    public class AdInitCompleteMessage
    {
        public bool IsSuccessful { get; }

        public AdInitCompleteMessage(bool isSuccessful)
        {
            IsSuccessful = isSuccessful;
        }
    }

    /// <summary>
    /// Registers the "PMG_General" and "PMG_Promotional" channels on API level 26 and above, where
    /// notification channels exist. Creating a channel whose ID already exists does not create a
    /// duplicate, so this can run on every launch. Each channel has its own try, so a failure on
    /// the first does not stop the second.
    /// </summary>
    private void CreateNotificationChannel()
    {
        System.Console.WriteLine("Creating notification channel");

        try
        {
            if (OperatingSystem.IsAndroidVersionAtLeast(26))

            {
                string strGeneral = @"Controls the regular notifications for the Psychic Mini Games app.";
                var channelGeneral = new NotificationChannel("PMG_General", "General Notifications", NotificationImportance.Default)
                {
                    Description = strGeneral
                };

                // The cast can give null, and the null-conditional then skips registration without
                // throwing.
                var notificationManager = (NotificationManager?)GetSystemService(Context.NotificationService);
                notificationManager?.CreateNotificationChannel(channelGeneral);

                System.Console.WriteLine("Creating General Notification channel succeeded");
            }
        }
        catch
        {
            System.Console.WriteLine("Creating General Notification channel failed");
        }

        try
        {
            if (OperatingSystem.IsAndroidVersionAtLeast(26))

            {
                string strPromotional = @"Controls the promotional notifications for the Psychic Mini Games app.";
                var channelPromotional = new NotificationChannel("PMG_Promotional", "Promotional Notifications", NotificationImportance.Default)
                {
                    Description = strPromotional
                };

                var notificationManager = (NotificationManager?)GetSystemService(Context.NotificationService);
                notificationManager?.CreateNotificationChannel(channelPromotional);

                System.Console.WriteLine("Creating Promotional Notification channel succeeded");
            }
        }
        catch
        {
            System.Console.WriteLine("Creating Promotional Notification channel failed");
        }
    }

    /// <summary>
    /// Uses request code 1, which OnRequestPermissionsResult checks before handling the answer.
    /// boolAskedNotificationPermission is set as soon as the prompt is requested, before the user
    /// answers.
    /// </summary>
    public void RequestNotificationPermission()
    {
        GlobalVariables.Log("Requesting permissions - android side");

        this.RequestPermissions(new string[] { Android.Manifest.Permission.PostNotifications }, 1);
        GlobalVariables.boolAskedNotificationPermission = true;
    }

    /// <summary>
    /// Logs each permission name and handles only request code 1. The grant or denial is logged,
    /// and AskNotifications in the Options library is set to true whenever exactly one result comes
    /// back, whether granted or denied. The base call runs afterwards for every request code.
    /// </summary>
    public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
    {
        System.Console.WriteLine("Request permission result received:" + requestCode.ToString());

        foreach (string permission in permissions)
        {
            System.Console.WriteLine("grantResults: " + permission.ToString());
        }

        if (requestCode == 1)
        {
            // Counts as granted only with a single result equal to Permission.Granted. An empty or
            // longer array counts as denied.
            if (grantResults.Length == 1 && grantResults[0] == Permission.Granted)
            {
                System.Console.WriteLine("Notification permission granted!");

            }
            else
            {
                System.Console.WriteLine("Notification permission denied.");
            }

            if (grantResults.Length == 1)
            {
                //garbage data returns two bad results - only care about single results
                ISharedPreferencesEditor? editor = Android.App.Application.Context.GetSharedPreferences("Options", FileCreationMode.Private)?.Edit();
                editor?.PutBoolean("AskNotifications", true);
                editor?.Commit();
            }
        }
        base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
    }

    /// <summary>
    /// Called by the ad SDK after MobileAds.Initialize completes. It sends "init" through
    /// MessagingCenter for SharedAdService to relay as AdInitComplete. The per-adapter status in p0
    /// is not checked.
    /// </summary>
    public void OnInitializationComplete(Com.Google.Android.Gms.Ads.Initialization.IInitializationStatus p0)
    {
        System.Console.WriteLine("Android Admob Initialization Complete");

        Microsoft.Maui.Controls.MessagingCenter.Send(this, "init");
        // Sets ad audio to half of the app's volume, so ads play quieter than the game.
        Com.Google.Android.Gms.Ads.MobileAds.SetAppVolume(0.5f);
    }
}
