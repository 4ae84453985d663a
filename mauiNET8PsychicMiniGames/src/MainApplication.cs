/*
 * Starts MAUI from Android's application class by building the app through MauiProgram.
 */
using Android.App;

namespace mauiNET8PsychicMiniGames;

[Application]
public class MainApplication : MauiApplication
{
    protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
