// Stand-in for the Android device: the data folder (STANDIN_DATA, default ./standin-data) and
// the UI thread that the activity's callbacks come back on.
namespace Android
{
    public static class Device
    {
        public static string DataFolder
        {
            get
            {
                string folder = System.Environment.GetEnvironmentVariable("STANDIN_DATA") is { Length: > 0 } set ? set : "standin-data";
                Directory.CreateDirectory(folder);
                return Path.GetFullPath(folder);
            }
        }

        /// <summary>Runs an action later on the UI thread, as a callback from the system would come.</summary>
        public static void Post(Action action)
        {
            if (UiDispatcher != null)
            {
                UiDispatcher.Dispatch(action);
            }
            else
            {
                Task.Run(action);
            }
        }

        /// <summary>Set by the host to the UI thread's dispatcher.</summary>
        public static Microsoft.Maui.Dispatching.IDispatcher? UiDispatcher { get; set; }
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Debug(string tag, string format, params object[] args)
        {
            System.Console.WriteLine("D/" + tag + ": " + string.Format(format, args));
            return 0;
        }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, string?> values = new();

        public ICollection<string> KeySet() => values.Keys;

        public string? GetString(string key) => values.TryGetValue(key, out var value) ? value : null;

        public void PutString(string key, string? value) => values[key] = value;
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string text) => new(text);

        public override string ToString() => text;
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
        }
    }
}
