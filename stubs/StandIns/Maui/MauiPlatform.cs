// Stand-in for MAUI's Android platform (MauiApplication, MauiAppCompatActivity,
// Platform.CurrentActivity and the handlers' Context). The application builds the MauiApp and the
// App; the activity's OnCreate gives the application and its window a handler holding a
// MauiContext, as the platform part does on a phone.
using Android.OS;
using Microsoft.Maui.Handlers;

namespace Microsoft.Maui
{
    public abstract class MauiApplication : Android.App.Application
    {
        public static MauiApplication? Current { get; private set; }

        protected MauiApplication()
        {
            Current = this;
        }

        public IServiceProvider Services { get; private set; } = null!;

        public IApplication Application { get; private set; } = null!;

        protected abstract MauiApp CreateMauiApp();

        public override void OnCreate()
        {
            var mauiApp = CreateMauiApp();
            Services = mauiApp.Services;
            Application = Services.GetRequiredService<IApplication>();
            base.OnCreate();
        }
    }

    public class MauiAppCompatActivity : Android.App.Activity
    {
        protected override void OnCreate(Bundle? savedInstanceState)
        {
            PlatformExtensions.currentActivity = this;
            var application = MauiApplication.Current ?? throw new InvalidOperationException("No MauiApplication");
            var context = new MauiContext(new PlatformServices(application.Services));
            application.Application.Handler = new PlatformHandler(context);
            application.Application.CreateWindow(null).Handler = new PlatformHandler(context);
            base.OnCreate(savedInstanceState);
        }
    }

    /// <summary>The handler a page gets when the platform shows it: it holds the MauiContext.</summary>
    public class PageHandler : ViewHandler<IView, object>
    {
        public PageHandler(IMauiContext context) : base(ViewMapper)
        {
            SetMauiContext(context);
        }

        protected override object CreatePlatformView() => new object();
    }

    /// <summary>
    /// The app's services, with the animation manager run by the platform's ticker and the
    /// platform's alert dialog, which keeps open alerts in AlertDialogs.Open until one is answered.
    /// </summary>
    class PlatformServices : IKeyedServiceProvider
    {
        readonly IServiceProvider services;
        readonly Microsoft.Maui.Animations.IAnimationManager animations = new Microsoft.Maui.Animations.AnimationManager(new UiTicker());
        readonly Func<Page, Microsoft.Maui.Controls.Internals.AlertArguments, Task<bool>> alert = AlertDialogs.Show;

        public PlatformServices(IServiceProvider services)
        {
            this.services = services;
        }

        public object? GetService(Type serviceType) =>
            serviceType == typeof(Microsoft.Maui.Animations.IAnimationManager) ? animations : services.GetService(serviceType);

        public object? GetKeyedService(Type serviceType, object? serviceKey) =>
            "Microsoft.Maui.Controls.DisplayAlert".Equals(serviceKey) ? alert : ((IKeyedServiceProvider)services).GetKeyedService(serviceType, serviceKey);

        public object GetRequiredKeyedService(Type serviceType, object? serviceKey) =>
            GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException("No service " + serviceType);
    }

    /// <summary>The platform's alert dialogs that are open, the oldest first.</summary>
    public static class AlertDialogs
    {
        public static readonly List<Microsoft.Maui.Controls.Internals.AlertArguments> Open = new();

        internal static Task<bool> Show(Page page, Microsoft.Maui.Controls.Internals.AlertArguments alert)
        {
            lock (Open)
            {
                Open.Add(alert);
            }
            alert.Result.Task.ContinueWith(_ =>
            {
                lock (Open)
                {
                    Open.Remove(alert);
                }
            }, TaskContinuationOptions.ExecuteSynchronously);
            return alert.Result.Task;
        }
    }

    /// <summary>The platform's ticker: fires about 60 times a second on the UI thread.</summary>
    class UiTicker : Microsoft.Maui.Animations.ITicker
    {
        IDispatcherTimer? timer;

        public bool IsRunning => timer?.IsRunning ?? false;
        public bool SystemEnabled => true;
        public int MaxFps { get; set; } = 60;
        public Action? Fire { get; set; }

        public void Start()
        {
            if (timer == null)
            {
                timer = Dispatcher.GetForCurrentThread()!.CreateTimer();
                timer.Tick += (s, e) => Fire?.Invoke();
            }
            timer.Interval = TimeSpan.FromMilliseconds(1000.0 / MaxFps);
            timer.Start();
        }

        public void Stop() => timer?.Stop();
    }

    /// <summary>The handler the platform part gives the application and its window: it holds the MauiContext.</summary>
    public class PlatformHandler : ElementHandler<IElement, object>
    {
        public PlatformHandler(IMauiContext context) : base(new PropertyMapper<IElement, PlatformHandler>(), null)
        {
            SetMauiContext(context);
        }

        protected override object CreatePlatformElement() => new object();
    }
}

public static class PlatformExtensions
{
    internal static Android.App.Activity? currentActivity;

    extension(Microsoft.Maui.ApplicationModel.Platform)
    {
        public static Android.App.Activity? CurrentActivity => currentActivity;
    }
}
