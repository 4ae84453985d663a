// The example of the mediation adapter binding (FacebookAdapter): on the started phone, it does what Google
// Mobile Ads does with the Meta adapter that the app ships, one job a line, and prints what came back.
// Run it with the host's `mediation` command. Ads are shown on the UI thread, as the app would show them.
using Android.OS;
using Com.Google.Ads.Mediation.Facebook;
using Com.Google.Android.Gms.Ads.Mediation;
using Com.Google.Android.Gms.Ads.Mediation.Rtb;

namespace AndroidHost;

public static class MediationExample
{
    public static void Run(Phone phone, TextWriter screen)
    {
        var context = phone.Activity;
        var serverParameters = new Bundle();
        serverParameters.PutString(FacebookMediationAdapter.RtbPlacementParameter, "example_placement");

        var adapter = new FacebookMediationAdapter();
        screen.WriteLine("adapter " + adapter.VersionInfo + ", Meta SDK " + adapter.SDKVersionInfo + ", TAG " + FacebookMediationAdapter.Tag);
        var initialization = new InitializationCompleteCallback();
        adapter.Initialize(context, initialization, new List<MediationConfiguration> { new(serverParameters) });
        // The real SDK reports through the callback whenever it finishes; here the result is read
        // after a fixed 100 ms wait.
        phone.Wait(100);
        screen.WriteLine("initialize: " + initialization.Result);
        var signals = new SignalCallbacks();
        adapter.CollectSignals(new RtbSignalData(context), signals);
        screen.WriteLine("signals: " + signals.Signals);

        string bid = "bid for " + signals.Signals;
        var banner = Load(phone, callback => adapter.LoadRtbBannerAd(new MediationBannerAdConfiguration(context, bid, serverParameters, -1), callback));
        ((IMediationBannerAd)banner.Ad!).View!.PerformClick();
        Print(phone, screen, "banner", banner);
        var interstitial = Load(phone, callback => adapter.LoadRtbInterstitialAd(new MediationInterstitialAdConfiguration(context, bid, serverParameters, -1), callback));
        phone.Ui.Invoke(() => ((IMediationInterstitialAd)interstitial.Ad!).ShowAd(context));
        Print(phone, screen, "interstitial", interstitial);
        var rewarded = Load(phone, callback => adapter.LoadRtbRewardedAd(new MediationRewardedAdConfiguration(context, bid, serverParameters, -1), callback));
        phone.Ui.Invoke(() => ((IMediationRewardedAd)rewarded.Ad!).ShowAd(context));
        Print(phone, screen, "rewarded", rewarded);
        var rewardedInterstitial = Load(phone, callback => adapter.LoadRtbRewardedInterstitialAd(new MediationRewardedAdConfiguration(context, bid, serverParameters, -1), callback));
        phone.Ui.Invoke(() => ((IMediationRewardedAd)rewardedInterstitial.Ad!).ShowAd(context));
        Print(phone, screen, "rewarded interstitial", rewardedInterstitial);

        var error = FacebookMediationAdapter.GetAdError(new Com.Facebook.Ads.AdError(Com.Facebook.Ads.AdError.NoFillErrorCode, "No fill"));
        screen.WriteLine("placement " + FacebookMediationAdapter.GetPlacementID(serverParameters) + "; Meta's no fill is " + error!.Domain + " " + error.Code);
        FacebookMediationAdapter.SetMixedAudience(new MediationAdConfiguration(context, bid, serverParameters, 1));
        screen.WriteLine("child-directed request: mixed audience " + Com.Facebook.Ads.AdSettings.IsMixedAudience);
        var reward = new FacebookReward();
        screen.WriteLine("reward " + reward.Amount + " \"" + reward.Type + "\"; MetaFactory's interstitial is for "
            + new MetaFactory().CreateInterstitialAd(context, "factory_placement")!.PlacementId);
    }

    static MediationAdLoadCallback Load(Phone phone, Action<MediationAdLoadCallback> load)
    {
        var callback = new MediationAdLoadCallback();
        load(callback);
        phone.Wait(100);
        return callback;
    }

    static void Print(Phone phone, TextWriter screen, string kind, MediationAdLoadCallback callback)
    {
        phone.Wait(100);
        lock (callback.Events)
        {
            screen.WriteLine(kind + ": " + string.Join(", ", callback.Events));
        }
    }
}
