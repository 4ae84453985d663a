/*
 * Turns the SDK's full-screen content callbacks into C# events, so a subscriber learns when a
 * shown ad was dismissed or failed to show.
 */
using Com.Google.Android.Gms.Ads;
using Microsoft.Maui.LifecycleEvents;


namespace Android_PsychicMiniGames.Ads;

internal class FSCallback : FullScreenContentCallback
{
    public delegate void AdClosedEvent();
    public event AdClosedEvent? AdClosed;

    public delegate void AdFailedEvent();
    public event AdFailedEvent? AdFailed;

    public delegate void AdShowingEvent();
    public event AdShowingEvent? AdShowing;

    public override void OnAdDismissedFullScreenContent()
    {
        if (AdClosed != null) AdClosed();
        base.OnAdDismissedFullScreenContent();
    }

    public override void OnAdFailedToShowFullScreenContent(AdError p0)
    {
        // Subscribers are told only that showing failed; the AdError in p0 is not passed on.
        if (AdFailed != null) AdFailed();
        base.OnAdFailedToShowFullScreenContent(p0);
    }

    public override void OnAdShowedFullScreenContent()
    {
        base.OnAdShowedFullScreenContent();
    }
}
