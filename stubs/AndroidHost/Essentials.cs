// Stand-ins for the phone's Essentials: vibration and the launcher are recorded devices (the
// launcher starts a VIEW intent), connectivity is the internet unless a test turns it off, and the
// display and device info are those of an Android phone.
using Android.Content;
using Microsoft.Maui.Networking;

namespace AndroidHost;

sealed class PhoneVibration : IVibration
{
    public bool IsSupported => true;

    public void Vibrate() => Vibrate(TimeSpan.FromMilliseconds(500));

    /// <summary>
    /// Only writes a line to the console, whereas MAUI's Android vibration drives the device
    /// vibrator.
    /// </summary>
    public void Vibrate(TimeSpan duration) => Console.WriteLine("Vibrator: vibrate " + duration.TotalMilliseconds + " ms");

    public void Cancel() => Console.WriteLine("Vibrator: cancel");
}

sealed class PhoneLauncher : ILauncher
{
    /// <summary>
    /// Always true, whereas MAUI asks Android whether any installed app can handle the URI.
    /// </summary>
    public Task<bool> CanOpenAsync(string uri) => Task.FromResult(true);

    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

    public Task<bool> OpenAsync(string uri)
    {
        Android.App.Application.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri)).AddFlags(ActivityFlags.NewTask));
        return Task.FromResult(true);
    }

    public Task<bool> OpenAsync(Uri uri) => OpenAsync(uri.OriginalString);

    public Task<bool> OpenAsync(OpenFileRequest request) => OpenAsync(request.File?.FullPath ?? "");

    public Task<bool> TryOpenAsync(string uri) => OpenAsync(uri);

    public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);
}

public sealed class PhoneConnectivity : IConnectivity
{
    NetworkAccess access = NetworkAccess.Internet;

    public IEnumerable<ConnectionProfile> ConnectionProfiles => access == NetworkAccess.Internet ? new[] { ConnectionProfile.WiFi } : Array.Empty<ConnectionProfile>();

    public NetworkAccess NetworkAccess
    {
        get => access;
        set
        {
            access = value;
            ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs(access, ConnectionProfiles));
        }
    }

    public event EventHandler<ConnectivityChangedEventArgs>? ConnectivityChanged;
}

sealed class PhoneDisplay : IDeviceDisplay
{
    public bool KeepScreenOn { get; set; }

    public DisplayInfo MainDisplayInfo { get; } = new(1080, 2340, 2.75, DisplayOrientation.Portrait, DisplayRotation.Rotation0, 60);

    public event EventHandler<DisplayInfoChangedEventArgs>? MainDisplayInfoChanged
    {
        // Handlers are dropped, so this event never fires, unlike MAUI's, which fires when the
        // display changes.
        add { }
        remove { }
    }
}

sealed class PhoneInfo : IDeviceInfo
{
    public string Model => "Pixel 8";
    public string Manufacturer => "Google";
    public string Name => "Pixel 8";
    public string VersionString => "14";
    public Version Version => new(14, 0);
    public DevicePlatform Platform => DevicePlatform.Android;
    public DeviceIdiom Idiom => DeviceIdiom.Phone;
    public DeviceType DeviceType => DeviceType.Virtual;
}
