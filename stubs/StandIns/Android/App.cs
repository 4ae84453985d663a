// Stand-in for Android.App and Android.Views: the application context, the activity with its
// window and permission requests (the device grants them, answering later on the UI thread),
// notification channels and the memory figures.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string? Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    public class Application : Context
    {
        static Application? current;

        public Application()
        {
            current = this;
        }

        public static Context Context => current ??= new Application();

        public virtual void OnCreate()
        {
        }
    }

    public class Activity : Context
    {
        /// <summary>Every permission the app asked the device for.</summary>
        public static readonly List<string> RequestedPermissions = new();

        public Android.Views.Window? Window { get; } = new Android.Views.Window();

        public Intent Intent { get; set; } = new Intent();

        public bool IsFinishing { get; set; }

        protected virtual void OnCreate(Bundle? savedInstanceState)
        {
        }

        /// <summary>
        /// Unlike Android, no dialog is shown, so the user never gets the chance to deny a
        /// permission.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            lock (RequestedPermissions)
            {
                RequestedPermissions.AddRange(permissions);
            }
            System.Console.WriteLine("PermissionController: request " + string.Join(",", permissions));
            Device.Post(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(_ => Permission.Granted).ToArray()));
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }

    public enum NotificationImportance
    {
        Default = 3
    }

    public class NotificationChannel : Java.Lang.Object
    {
        /// <summary>
        /// The importance is dropped here, while Android's NotificationChannel keeps it.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }
        public string Name { get; }
        public string? Description { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public static readonly List<NotificationChannel> Channels = new();

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (Channels)
            {
                // A channel with the same id is replaced whole here, while Android keeps the
                // existing channel and updates only some of its settings, such as its name and
                // description.
                Channels.RemoveAll(c => c.Id == channel.Id);
                Channels.Add(channel);
            }
            System.Console.WriteLine("NotificationManager: channel " + channel.Id);
        }
    }

    public class ActivityManager : Java.Lang.Object
    {
        public void GetMemoryInfo(MemoryInfo info)
        {
            // These figures come from this process's garbage collector, not from the device's
            // memory as on Android.
            info.TotalMem = System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
            info.AvailMem = info.TotalMem - System.GC.GetTotalMemory(false);
        }

        public class MemoryInfo : Java.Lang.Object
        {
            public long TotalMem { get; set; }
            public long AvailMem { get; set; }
        }
    }
}

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 0x80,
        Fullscreen = 0x400
    }

    public class View : Java.Lang.Object
    {
        /// <summary>The user taps the view; true if it handled the tap.</summary>
        public virtual bool PerformClick() => false;
    }

    public class Window : Java.Lang.Object
    {
        public WindowManagerFlags Flags { get; private set; }

        /// <summary>
        /// The flags are only recorded, and nothing on the screen changes.
        /// </summary>
        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
    }
}
