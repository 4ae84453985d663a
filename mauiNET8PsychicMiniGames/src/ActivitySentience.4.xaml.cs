namespace mauiNET8PsychicMiniGames;

public partial class ActivitySentience : ContentPage
{
}
