/*
 * Checks the ad service that MainActivity exposes: initialisation and the app volume, an
 * interstitial's load and show with background music paused while it runs, a rewarded ad's load
 * and reward, and the banner on the Options page. Each test starts at the home page and records
 * the service's events in local flags. An event that never fires leaves its flag false and fails
 * the assertion.
 */
using Com.Google.Android.Gms.Ads;
using mauiNET8PsychicMiniGames;
using Xunit;

namespace PsychicMiniGames.Tests;

public class AdsTests
{
    [Fact]
    public void InitialisationCompletesThroughTheActivityAndSetsTheVolume()
    {
        TestApp.GoHome();
        Assert.Equal(0.5f, MobileAds.AppVolume);

        var ads = new MainActivity.SharedAdService();
        bool complete = false;
        ads.AdInitComplete += (s, e) => complete = e;
        // Completion is raised on the activity, not on this new instance, so the flag turns true
        // only if the activity's callback reaches the instance's handlers.
        TestApp.Ui(() => TestApp.Phone.Activity.OnInitializationComplete(null!));
        Assert.True(complete);
    }

    [Fact]
    public void AnInterstitialLoadsAndShowsWithTheMusicStoppedWhileItRuns()
    {
        TestApp.GoHome();
        var ads = new MainActivity.SharedAdService();
        bool loaded = false, closed = false, musicDuringAd = true;
        ads.InterstitialAdLoaded += (s, e) => loaded = e;
        ads.InterstitialAdClosed += (s, e) =>
        {
            closed = e;
            musicDuringAd = MainActivity.mediaBackgroundMusic.IsPlaying;
        };

        // With nothing loaded, a show still has to raise InterstitialAdClosed.
        TestApp.Ui(() => ads.ShowInterstitial());
        Assert.True(closed);

        closed = false;
        TestApp.Ui(() =>
        {
            GlobalVariables.boolMusicOn = true;
            ads.CallInterstitial();
        });
        TestApp.Phone.Wait(100);
        Assert.True(loaded);
        Assert.True(ads.IsInterstitialLoaded());

        TestApp.Ui(() => ads.ShowInterstitial());
        Assert.True(closed);
        // Music is sampled inside the close handler, so false means it was stopped during the ad.
        // Afterwards it must play again, and the shown ad no longer counts as loaded.
        Assert.False(musicDuringAd);
        Assert.True(MainActivity.mediaBackgroundMusic.IsPlaying);
        Assert.False(ads.IsInterstitialLoaded());
    }

    [Fact]
    public void ARewardedAdLoadsAndGrantsItsReward()
    {
        TestApp.GoHome();
        var ads = new MainActivity.SharedAdService();
        bool loaded = false, granted = false;
        ads.RewardedAdLoaded += (s, e) => loaded = e;
        ads.RewardedAdRewardGranted += (s, e) => granted = e;

        TestApp.Ui(() => ads.CallRewarded());
        TestApp.Phone.Wait(100);
        Assert.True(loaded);
        TestApp.Ui(() => ads.ShowRewarded());
        Assert.True(granted);
    }

    [Fact]
    public void TheBannerGetsItsAdViewWhenItsPageShowsIt()
    {
        TestApp.GoHome();
        TestApp.Phone.Tap("Options");
        string screen = TestApp.WaitFor("adView BannerAd ad YOUR_AD_UNIT_ID loaded");
        Assert.Contains("toggleMusic", screen);
    }
}
