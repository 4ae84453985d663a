/*
 * Exercises FacebookMediationAdapter and its ad classes the way Google Mobile Ads calls them. The
 * adapter is initialised with placement configurations and collects bidding signals. Each ad
 * format is loaded through a load callback, then shown, and the recorded callback events are
 * compared in order. The helpers build Bundles of server parameters and wrap each load so the test
 * gets back the callback after a short wait for results that arrive later. NotedInterstitial and
 * NotedFactory show that the listener and factory calls reach the managed overrides.
 */
using Android.OS;
using Com.Facebook.Ads;
using Com.Google.Ads.Mediation.Facebook;
using Com.Google.Ads.Mediation.Facebook.Rtb;
using Com.Google.Android.Gms.Ads;
using Com.Google.Android.Gms.Ads.Mediation;
using Com.Google.Android.Gms.Ads.Mediation.Rtb;
using Xunit;

namespace PsychicMiniGames.Tests;

/// <summary>The mediation adapter binding (FacebookAdapter), driven as Google Mobile Ads drives it.</summary>
public class MediationAdapterTests
{
    /// <summary>
    /// Every ad call gets the running activity as its Android context.
    /// </summary>
    static Android.Content.Context Context => TestApp.Phone.Activity;

    /// <summary>
    /// Builds server parameters with a single string entry, the form a mediation configuration
    /// carries them in.
    /// </summary>
    static Bundle Parameters(string key, string value)
    {
        var bundle = new Bundle();
        bundle.PutString(key, value);
        return bundle;
    }

    /// <summary>
    /// Holds the RTB placement key with a test placement; most loads below use it.
    /// </summary>
    static readonly Bundle placement = Parameters(FacebookMediationAdapter.RtbPlacementParameter, "test_placement");

    /// <summary>
    /// Runs the load with a new callback and waits 100 ms, so the callback already holds the ad or
    /// the error when it is returned.
    /// </summary>
    static MediationAdLoadCallback Load(Action<MediationAdLoadCallback> load)
    {
        var callback = new MediationAdLoadCallback();
        load(callback);
        TestApp.Phone.Wait(100);
        return callback;
    }

    [Fact]
    public void TheAdapterInitialisesForItsPlacementsGivesItsVersionsAndCollectsSignals()
    {
        var adapter = new FacebookMediationAdapter();
        var initialization = new InitializationCompleteCallback();
        // Initialisation succeeds when a configuration carries a placement, even if the empty
        // Bundle beside it has none.
        adapter.Initialize(Context, initialization, new List<MediationConfiguration> { new(new Bundle()), new(placement) });
        TestApp.Phone.Wait(100);
        Assert.Equal("succeeded", initialization.Result);

        var withoutPlacements = new InitializationCompleteCallback();
        // With only empty configurations no placement ID is found, and the callback gets that
        // failure message.
        adapter.Initialize(Context, withoutPlacements, new List<MediationConfiguration> { new(new Bundle()) });
        Assert.Equal("Initialization failed. No placement IDs found.", withoutPlacements.Result);

        Assert.Equal("1.0.1", adapter.VersionInfo!.ToString());
        Assert.Equal(AudienceNetworkAds.SdkVersion, adapter.SDKVersionInfo!.ToString());

        var first = new SignalCallbacks();
        var second = new SignalCallbacks();
        // Each collection makes a new signal, so two calls must give different values, both
        // starting with bidder-.
        adapter.CollectSignals(new RtbSignalData(Context), first);
        adapter.CollectSignals(new RtbSignalData(Context), second);
        Assert.StartsWith("bidder-", first.Signals);
        Assert.NotEqual(first.Signals, second.Signals);
    }

    [Fact]
    public void EachAdFormatLoadsThroughTheAdapterAndReportsWhatThePlayerDid()
    {
        var adapter = new FacebookMediationAdapter();
        // Clicking the banner view records an impression and then the click, after the loaded
        // event.
        var banner = Load(callback => adapter.LoadRtbBannerAd(new MediationBannerAdConfiguration(Context, "bid", placement, -1), callback));
        Assert.True(Assert.IsType<FacebookRtbBannerAd>(banner.Ad).View!.PerformClick());
        TestApp.Phone.Wait(50);
        Assert.Equal(new[] { "loaded FacebookRtbBannerAd", "impression", "clicked" }, banner.Events);

        var interstitial = Load(callback => adapter.LoadRtbInterstitialAd(new MediationInterstitialAdConfiguration(Context, "bid", placement, -1), callback));
        // Shows come on the UI thread, as the app's would, so the ad's own later calls come after them.
        var shown = Assert.IsType<FacebookRtbInterstitialAd>(interstitial.Ad);
        TestApp.Ui(() =>
        {
            // The second show of the same interstitial fails at once with code 110. The first
            // show's opened, impression and closed events come after that failure.
            shown.ShowAd(Context);
            shown.ShowAd(Context);
        });
        TestApp.Phone.Wait(100);
        Assert.Equal(new[] { "loaded FacebookRtbInterstitialAd", "failed to show: 110 Failed to present ad.", "opened", "impression", "closed" }, interstitial.Events);

        // Both rewarded formats report this same order after their own loaded event. The reward
        // has amount 1 and an empty type, so it appears as "reward 1 ".
        string[] rewardedEvents = { "opened", "video start", "impression", "video complete", "reward 1 ", "closed" };
        var rewarded = Load(callback => adapter.LoadRtbRewardedAd(new MediationRewardedAdConfiguration(Context, "bid", placement, -1), callback));
        TestApp.Ui(() => Assert.IsType<FacebookRewardedAd>(rewarded.Ad).ShowAd(Context));
        TestApp.Phone.Wait(100);
        Assert.Equal(rewardedEvents.Prepend("loaded FacebookRewardedAd"), rewarded.Events);

        var rewardedInterstitial = Load(callback => adapter.LoadRtbRewardedInterstitialAd(new MediationRewardedAdConfiguration(Context, "bid", placement, -1), callback));
        TestApp.Ui(() => Assert.IsType<FacebookRewardedInterstitialAd>(rewardedInterstitial.Ad).ShowAd(Context));
        TestApp.Phone.Wait(100);
        Assert.Equal(rewardedEvents.Prepend("loaded FacebookRewardedInterstitialAd"), rewardedInterstitial.Events);
    }

    [Fact]
    public void ALoadWithoutAPlacementOrWithoutABidFails()
    {
        var adapter = new FacebookMediationAdapter();
        // Without a placement the load fails with the adapter's invalid-server-parameters code in
        // its own error domain.
        var noPlacement = Load(callback => adapter.LoadRtbBannerAd(new MediationBannerAdConfiguration(Context, "bid", new Bundle(), -1), callback));
        Assert.Equal((FacebookMediationAdapter.ErrorInvalidServerParameters, FacebookMediationAdapter.ErrorDomain), (noPlacement.Error!.Code, noPlacement.Error.Domain));

        // An empty bid string gives no ad and the SDK's no-fill code in the SDK error domain.
        var noBid = Load(callback => adapter.LoadRtbRewardedAd(new MediationRewardedAdConfiguration(Context, "", placement, -1), callback));
        Assert.Null(noBid.Ad);
        Assert.Equal((Com.Facebook.Ads.AdError.NoFillErrorCode, FacebookMediationAdapter.FacebookSdkErrorDomain), (noBid.Error!.Code, noBid.Error.Domain));
    }

    /// <summary>An interstitial that notes each Meta listener call that reaches it, then lets the Java side handle it.</summary>
    class NotedInterstitial : FacebookRtbInterstitialAd
    {
        /// <summary>
        /// Records the overridden listener calls in the order they arrive.
        /// </summary>
        public readonly List<string> Calls = new();

        /// <summary>
        /// Passes the factory on, so the ad builds its interstitial through it.
        /// </summary>
        public NotedInterstitial(MediationInterstitialAdConfiguration configuration, IMediationAdLoadCallback callback, MetaFactory factory)
            : base(configuration, callback, factory)
        {
        }

        public override void OnAdLoaded(IAd? ad) { Calls.Add("loaded"); base.OnAdLoaded(ad); }
        public override void OnInterstitialDisplayed(IAd? ad) { Calls.Add("displayed"); base.OnInterstitialDisplayed(ad); }
        public override void OnLoggingImpression(IAd? ad) { Calls.Add("impression"); base.OnLoggingImpression(ad); }
        public override void OnInterstitialDismissed(IAd? ad) { Calls.Add("dismissed"); base.OnInterstitialDismissed(ad); }
    }

    class NotedFactory : MetaFactory
    {
        /// <summary>
        /// Holds the placement that the last interstitial was created for.
        /// </summary>
        public string? Placement;

        /// <summary>
        /// Notes the placement, then lets the base factory create the real ad.
        /// </summary>
        public override Com.Facebook.Ads.InterstitialAd? CreateInterstitialAd(Android.Content.Context? context, string? placementId)
        {
            Placement = placementId;
            return base.CreateInterstitialAd(context, placementId);
        }
    }

    [Fact]
    public void MetaListenerCallsReachTheManagedPeerThroughItsConnectors()
    {
        var factory = new NotedFactory();
        var callback = new MediationAdLoadCallback();
        var ad = new NotedInterstitial(new MediationInterstitialAdConfiguration(Context, "bid", placement, -1), callback, factory);
        // Render asks the factory for the interstitial, using the placement from the
        // configuration.
        ad.Render();
        Assert.Equal("test_placement", factory.Placement);
        TestApp.Phone.Wait(100);
        // Once loaded, the callback holds this same ad instance.
        Assert.Same(ad, callback.Ad);
        ad.ShowAd(Context);
        TestApp.Phone.Wait(100);
        // Listener calls and callback events match one to one: loaded to loaded, displayed to
        // opened, impression to impression, dismissed to closed.
        Assert.Equal(new[] { "loaded", "displayed", "impression", "dismissed" }, ad.Calls);
        Assert.Equal(new[] { "loaded NotedInterstitial", "opened", "impression", "closed" }, callback.Events);
    }

    [Fact]
    public void TheStaticHelpersAnswerFromTheirArguments()
    {
        Assert.Equal("FacebookMediationAdapter", FacebookMediationAdapter.Tag);
        // GetAdError keeps the SDK's code and message and puts them in the SDK error domain.
        var error = FacebookMediationAdapter.GetAdError(new Com.Facebook.Ads.AdError(2001, "Internal error"))!;
        Assert.Equal((2001, "Internal error", FacebookMediationAdapter.FacebookSdkErrorDomain), (error.Code, error.Message, error.Domain));

        Assert.Equal("test_placement", FacebookMediationAdapter.GetPlacementID(placement));
        // GetPlacementID falls back to the waterfall placement key, and gives null when neither
        // key is present.
        Assert.Equal("waterfall", FacebookMediationAdapter.GetPlacementID(Parameters(FacebookMediationAdapter.PlacementParameter, "waterfall")));
        Assert.Null(FacebookMediationAdapter.GetPlacementID(new Bundle()));

        // A child-directed tag of true sets mixed audience, unspecified leaves it set here, and
        // false clears it.
        FacebookMediationAdapter.SetMixedAudience(new MediationAdConfiguration(Context, "", placement, RequestConfiguration.TagForChildDirectedTreatmentTrue));
        Assert.True(AdSettings.IsMixedAudience);
        FacebookMediationAdapter.SetMixedAudience(new MediationAdConfiguration(Context, "", placement, RequestConfiguration.TagForChildDirectedTreatmentUnspecified));
        Assert.True(AdSettings.IsMixedAudience);
        FacebookMediationAdapter.SetMixedAudience(new MediationAdConfiguration(Context, "", placement, RequestConfiguration.TagForChildDirectedTreatmentFalse));
        Assert.False(AdSettings.IsMixedAudience);
    }

    [Fact]
    public void TheRewardAndTheFactoryInterstitialComeFromTheJavaSide()
    {
        // A new reward has amount 1 and an empty type.
        var reward = new FacebookReward();
        Assert.Equal((1, ""), (reward.Amount, reward.Type));
        // The base factory returns an ad that carries the placement it was given.
        Assert.Equal("factory_placement", new MetaFactory().CreateInterstitialAd(Context, "factory_placement")!.PlacementId);
    }
}
