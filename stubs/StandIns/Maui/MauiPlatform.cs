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
            var context = new MauiContext(application.Services);
            application.Application.Handler = new PlatformHandler(context);
            application.Application.CreateWindow(null).Handler = new PlatformHandler(context);
            base.OnCreate(savedInstanceState);
        }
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
