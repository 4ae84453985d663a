// Stand-in for Android.Content: Context, SharedPreferences kept as one JSON file per library under
// shared_prefs/ in the data folder, and intents, which are recorded as started.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string NotificationService = "notification";

        /// <summary>Every intent the app started, in order.</summary>
        public static readonly List<Intent> StartedIntents = new();

        /// <summary>
        /// The mode is ignored, and each call builds a new object over the same JSON file, while
        /// Android hands back one shared instance per name.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new SharedPreferences(name);

        public ISharedPreferences GetSharedPreferences(string name, int mode) => new SharedPreferences(name);

        public virtual void StartActivity(Intent intent)
        {
            lock (StartedIntents)
            {
                StartedIntents.Add(intent);
            }
            System.Console.WriteLine("ActivityManager: START " + intent);
        }

        public virtual Java.Lang.Object? GetSystemService(string name) => name switch
        {
            ActivityService => new Android.App.ActivityManager(),
            NotificationService => new Android.App.NotificationManager(),
            _ => null,
        };
    }

    public enum FileCreationMode
    {
        Private = 0
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action, Android.Net.Uri? uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent()
        {
        }

        public string? Action { get; }
        public Android.Net.Uri? Data { get; }
        public ActivityFlags Flags { get; private set; }
        public Android.OS.Bundle? Extras { get; set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public override string ToString() => "act=" + Action + " dat=" + Data;
    }

    public class ActivityNotFoundException : Exception
    {
    }

    public interface ISharedPreferences
    {
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
        string? GetString(string key, string? defValue);
        ISharedPreferencesEditor? Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor? Clear();
        ISharedPreferencesEditor? Remove(string key);
        ISharedPreferencesEditor? PutBoolean(string key, bool value);
        ISharedPreferencesEditor? PutInt(string key, int value);
        ISharedPreferencesEditor? PutString(string key, string? value);
        bool Commit();
    }

    class SharedPreferences : ISharedPreferences
    {
        static readonly object fileLock = new();
        readonly string path;

        public SharedPreferences(string name)
        {
            string folder = Path.Combine(Device.DataFolder, "shared_prefs");
            Directory.CreateDirectory(folder);
            path = Path.Combine(folder, name + ".json");
        }

        JsonObject Read()
        {
            lock (fileLock)
            {
                return File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)) as JsonObject ?? new JsonObject() : new JsonObject();
            }
        }

        /// <summary>
        /// A stored value of another type gives defValue here, where Android throws
        /// ClassCastException.
        /// </summary>
        public bool GetBoolean(string key, bool defValue) => Read()[key] is JsonValue v && v.TryGetValue(out bool b) ? b : defValue;

        public int GetInt(string key, int defValue) => Read()[key] is JsonValue v && v.TryGetValue(out int i) ? i : defValue;

        public string? GetString(string key, string? defValue) => Read()[key] is JsonValue v && v.TryGetValue(out string? s) ? s : defValue;

        public ISharedPreferencesEditor? Edit() => new Editor(this);

        class Editor : ISharedPreferencesEditor
        {
            readonly SharedPreferences preferences;
            readonly List<Action<JsonObject>> changes = new();

            public Editor(SharedPreferences preferences)
            {
                this.preferences = preferences;
            }

            ISharedPreferencesEditor Change(Action<JsonObject> change)
            {
                changes.Add(change);
                return this;
            }

            public ISharedPreferencesEditor? Clear() => Change(o => o.Clear());
            public ISharedPreferencesEditor? Remove(string key) => Change(o => o.Remove(key));
            public ISharedPreferencesEditor? PutBoolean(string key, bool value) => Change(o => o[key] = value);
            public ISharedPreferencesEditor? PutInt(string key, int value) => Change(o => o[key] = value);
            public ISharedPreferencesEditor? PutString(string key, string? value) => Change(o => o[key] = value);

            public bool Commit()
            {
                lock (fileLock)
                {
                    var values = preferences.Read();
                    // Changes apply in the order they were made, so a Clear after a Put wipes that
                    // Put. Android applies Clear first, whatever the order of the calls.
                    changes.ForEach(change => change(values));
                    // A failed write throws here, instead of making Commit return false as on
                    // Android.
                    File.WriteAllText(preferences.path, values.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
                }
                return true;
            }
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800,
        Density = 0x1000
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}
