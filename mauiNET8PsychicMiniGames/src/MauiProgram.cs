/*
 * Builds the MAUI app. It registers App as the root and enables the Community Toolkit and its
 * media element. It also maps the BannerAd control to BannerAdHandler and registers bundled font
 * files under aliases.
 */
using CommunityToolkit.Maui;
using Microsoft.Extensions.Logging;


namespace mauiNET8PsychicMiniGames
{

    public static class MauiProgram
    {
        public static MauiApp CreateMauiApp()
        {
            var builder = MauiApp.CreateBuilder();
            builder.UseMauiApp<App>()
            .UseMauiCommunityToolkit()
            .UseMauiCommunityToolkitMediaElement()
            .ConfigureMauiHandlers(handlers =>
            {
                handlers.AddHandler<BannerAd, BannerAdHandler>();
            })
            .ConfigureFonts(fonts =>
            {
                // The first argument is the bundled font file; the second is the alias that
                // FontFamily settings refer to.
                fonts.AddFont("julian.ttf", "Julian");
                fonts.AddFont("ARCENA.TTF", "Cena");
                fonts.AddFont("ARBLANCA.TTF", "Blanca");
                fonts.AddFont("Cubano-Regular.otf", "Cubano");
                fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
                fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
            });
            return builder.Build();
        }
    }
}
