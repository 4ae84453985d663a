// Stand-in for the Java side of the Meta Audience Network mediation adapter
// (com/google/ads/mediation/facebook/..., part of an ad service, not rebuilt): plain Java-side
// classes that the C# binding in FacebookAdapter reaches through the JNI stand-in. They pass GMA's ad
// requests on to the Meta stand-in and report its answers to GMA's callbacks; a Meta listener call
// on an object with a managed peer reaches that peer first, through its connector.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Com.Facebook.Ads;
using Com.Google.Android.Gms.Ads;
using Com.Google.Android.Gms.Ads.Mediation;
using Com.Google.Android.Gms.Ads.Mediation.Rtb;
using Java.Interop;
using GmsAdError = Com.Google.Android.Gms.Ads.AdError;
using MetaAdError = Com.Facebook.Ads.AdError;

namespace Com.Google.Ads.Mediation.Facebook.JavaSide
{
    [Register("com/google/ads/mediation/facebook/FacebookMediationAdapter")]
    class FacebookMediationAdapter : JavaInstance
    {
        public const string AdapterVersion = "1.0.1";
        public const string ErrorDomain = "com.google.ads.mediation.facebook";
        public const string FacebookSdkErrorDomain = "com.facebook.ads";
        public const int ErrorInvalidServerParameters = 101;
        public const int ErrorFailedToPresentAd = 110;
        const string PlacementParameter = "pubid";
        const string RtbPlacementParameter = "placement_id";

        [Register("TAG", "Ljava/lang/String;", "")]
        public static string Tag() => nameof(FacebookMediationAdapter);

        [Register("<init>", "()V", "")]
        public void Init()
        {
        }

        [Register("getVersionInfo", "()Lcom/google/android/gms/ads/VersionInfo;", "")]
        public VersionInfo GetVersionInfo() => Version(AdapterVersion);

        [Register("getSDKVersionInfo", "()Lcom/google/android/gms/ads/VersionInfo;", "")]
        public VersionInfo GetSDKVersionInfo() => Version(AudienceNetworkAds.SdkVersion);

        static VersionInfo Version(string text)
        {
            int[] parts = text.Split('.').Select(int.Parse).ToArray();
            return new VersionInfo(parts[0], parts[1], parts[2]);
        }

        [Register("collectSignals", "(Lcom/google/android/gms/ads/mediation/rtb/RtbSignalData;Lcom/google/android/gms/ads/mediation/rtb/SignalCallbacks;)V", "")]
        public void CollectSignals(RtbSignalData rtbSignalData, ISignalCallbacks signalCallbacks) =>
            signalCallbacks.OnSuccess(AudienceNetworkAds.GetBidderToken(rtbSignalData.Context));

        [Register("initialize", "(Landroid/content/Context;Lcom/google/android/gms/ads/mediation/InitializationCompleteCallback;Ljava/util/List;)V", "")]
        public void Initialize(Context context, IInitializationCompleteCallback callback, IEnumerable<MediationConfiguration> configurations)
        {
            var placements = configurations.Select(c => GetPlacementID(c.ServerParameters)).Where(p => !string.IsNullOrEmpty(p)).Select(p => p!).Distinct().ToList();
            if (placements.Count == 0)
            {
                callback.OnInitializationFailed("Initialization failed. No placement IDs found.");
                return;
            }
            AudienceNetworkAds.Initialize(context, placements, callback.OnInitializationSucceeded);
        }

        [Register("loadRtbBannerAd", "(Lcom/google/android/gms/ads/mediation/MediationBannerAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", "")]
        public void LoadRtbBannerAd(MediationBannerAdConfiguration configuration, IMediationAdLoadCallback callback)
        {
            var ad = new Rtb.FacebookRtbBannerAd();
            ad.Init(configuration, callback);
            ad.Render();
        }

        [Register("loadRtbInterstitialAd", "(Lcom/google/android/gms/ads/mediation/MediationInterstitialAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", "")]
        public void LoadRtbInterstitialAd(MediationInterstitialAdConfiguration configuration, IMediationAdLoadCallback callback)
        {
            var ad = new Rtb.FacebookRtbInterstitialAd();
            ad.Init(configuration, callback, new MetaFactory());
            ad.Render();
        }

        [Register("loadRtbRewardedAd", "(Lcom/google/android/gms/ads/mediation/MediationRewardedAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", "")]
        public void LoadRtbRewardedAd(MediationRewardedAdConfiguration configuration, IMediationAdLoadCallback callback) =>
            LoadRewarded(new FacebookRewardedAd(), configuration, callback);

        [Register("loadRtbRewardedInterstitialAd", "(Lcom/google/android/gms/ads/mediation/MediationRewardedAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", "")]
        public void LoadRtbRewardedInterstitialAd(MediationRewardedAdConfiguration configuration, IMediationAdLoadCallback callback) =>
            LoadRewarded(new FacebookRewardedInterstitialAd(), configuration, callback);

        static void LoadRewarded(FacebookRewardedAd ad, MediationRewardedAdConfiguration configuration, IMediationAdLoadCallback callback)
        {
            ad.Init(configuration, callback);
            ad.Render();
        }

        /// <summary>The RTB placement parameter, or the waterfall one where there is none.</summary>
        [Register("getPlacementID", "(Landroid/os/Bundle;)Ljava/lang/String;", "")]
        public static string? GetPlacementID(Bundle serverParameters) =>
            serverParameters.GetString(RtbPlacementParameter) ?? serverParameters.GetString(PlacementParameter);

        [Register("getAdError", "(Lcom/facebook/ads/AdError;)Lcom/google/android/gms/ads/AdError;", "")]
        public static GmsAdError GetAdError(MetaAdError error) =>
            new() { Code = error.ErrorCode, Message = error.ErrorMessage, Domain = FacebookSdkErrorDomain };

        [Register("setMixedAudience", "(Lcom/google/android/gms/ads/mediation/MediationAdConfiguration;)V", "")]
        public static void SetMixedAudience(MediationAdConfiguration configuration)
        {
            if (configuration.TaggedForChildDirectedTreatment == RequestConfiguration.TagForChildDirectedTreatmentTrue)
            {
                AdSettings.SetMixedAudience(true);
            }
            else if (configuration.TaggedForChildDirectedTreatment == RequestConfiguration.TagForChildDirectedTreatmentFalse)
            {
                AdSettings.SetMixedAudience(false);
            }
        }

        public static GmsAdError Error(int code, string message) => new() { Code = code, Message = message, Domain = ErrorDomain };
    }

    /// <summary>What the adapter's ads share: the request, GMA's callbacks, and the Meta listener calls that every ad answers.</summary>
    abstract class MediationAd : JavaInstance
    {
        protected MediationAdConfiguration configuration = null!;
        protected IMediationAdLoadCallback callback = null!;
        protected MediationAdLoadCallback? events;

        protected void Init(MediationAdConfiguration configuration, IMediationAdLoadCallback callback)
        {
            this.configuration = configuration;
            this.callback = callback;
        }

        /// <summary>The placement to load, or null after telling GMA that there is none.</summary>
        protected string? Placement()
        {
            string? placement = FacebookMediationAdapter.GetPlacementID(configuration.ServerParameters);
            if (string.IsNullOrEmpty(placement))
            {
                callback.OnFailure(FacebookMediationAdapter.Error(FacebookMediationAdapter.ErrorInvalidServerParameters, "Failed to request ad. PlacementID is null or empty."));
                return null;
            }
            FacebookMediationAdapter.SetMixedAudience(configuration);
            return placement;
        }

        protected bool ShowOrFail(MetaAd? ad)
        {
            if (ad == null || !ad.Show())
            {
                events?.OnAdFailedToShow(FacebookMediationAdapter.Error(FacebookMediationAdapter.ErrorFailedToPresentAd, "Failed to present ad."));
                return false;
            }
            return true;
        }

        [Register("onAdLoaded", "(Lcom/facebook/ads/Ad;)V", "")]
        public void OnAdLoaded(IAd ad) => events = callback.OnSuccess(Managed) as MediationAdLoadCallback;

        [Register("onError", "(Lcom/facebook/ads/Ad;Lcom/facebook/ads/AdError;)V", "")]
        public void OnError(IAd ad, MetaAdError error) => callback.OnFailure(FacebookMediationAdapter.GetAdError(error));

        [Register("onAdClicked", "(Lcom/facebook/ads/Ad;)V", "")]
        public void OnAdClicked(IAd ad) => events?.ReportAdClicked();

        [Register("onLoggingImpression", "(Lcom/facebook/ads/Ad;)V", "")]
        public void OnLoggingImpression(IAd ad) => events?.ReportAdImpression();
    }

    [Register("com/google/ads/mediation/facebook/FacebookRewardedAd")]
    class FacebookRewardedAd : MediationAd
    {
        RewardedVideoAd? rewardedAd;
        bool closed;

        [Register("<init>", "(Lcom/google/android/gms/ads/mediation/MediationRewardedAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", "")]
        public void Init(MediationRewardedAdConfiguration configuration, IMediationAdLoadCallback callback) => base.Init(configuration, callback);

        [Register("render", "()V", "")]
        public void Render()
        {
            if (Placement() is { } placement)
            {
                rewardedAd = new RewardedVideoAd(configuration.Context, placement);
                rewardedAd.LoadAd(this, configuration.BidResponse);
            }
        }

        [Register("showAd", "(Landroid/content/Context;)V", "")]
        public void ShowAd(Context context)
        {
            if (ShowOrFail(rewardedAd))
            {
                events?.OnAdOpened();
                events?.OnVideoStart();
            }
        }

        [Register("onRewardedVideoCompleted", "()V", "")]
        public void OnRewardedVideoCompleted()
        {
            events?.OnVideoComplete();
            events?.OnUserEarnedReward((Com.Google.Android.Gms.Ads.Rewarded.IRewardItem)new FacebookReward().Managed);
        }

        [Register("onRewardedVideoClosed", "()V", "")]
        public void OnRewardedVideoClosed()
        {
            closed = true;
            events?.OnAdClosed();
        }

        /// <summary>The ad's activity went away without a closed call: GMA still hears that the ad closed.</summary>
        [Register("onRewardedVideoActivityDestroyed", "()V", "")]
        public void OnRewardedVideoActivityDestroyed()
        {
            if (!closed)
            {
                OnRewardedVideoClosed();
            }
        }
    }

    [Register("com/google/ads/mediation/facebook/FacebookRewardedInterstitialAd")]
    class FacebookRewardedInterstitialAd : FacebookRewardedAd
    {
    }

    [Register("com/google/ads/mediation/facebook/FacebookReward")]
    class FacebookReward : JavaInstance
    {
        [Register("<init>", "()V", "")]
        public void Init()
        {
        }

        /// <summary>Meta's rewarded ads carry no reward of their own: GMA's ad unit sets it, so the adapter reports one.</summary>
        [Register("getAmount", "()I", "")]
        public int GetAmount() => 1;

        [Register("getType", "()Ljava/lang/String;", "")]
        public string RewardType() => "";
    }

    [Register("com/google/ads/mediation/facebook/MetaFactory")]
    class MetaFactory : JavaInstance
    {
        [Register("<init>", "()V", "")]
        public void Init()
        {
        }

        [Register("createInterstitialAd", "(Landroid/content/Context;Ljava/lang/String;)Lcom/facebook/ads/InterstitialAd;", "")]
        public InterstitialAd CreateInterstitialAd(Context context, string placementId) => new(context, placementId);
    }
}

namespace Com.Google.Ads.Mediation.Facebook.JavaSide.Rtb
{
    [Register("com/google/ads/mediation/facebook/rtb/FacebookRtbBannerAd")]
    class FacebookRtbBannerAd : MediationAd
    {
        Com.Facebook.Ads.AdView? adView;

        [Register("<init>", "(Lcom/google/android/gms/ads/mediation/MediationBannerAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", "")]
        public void Init(MediationBannerAdConfiguration configuration, IMediationAdLoadCallback callback) => base.Init(configuration, callback);

        [Register("render", "()V", "")]
        public void Render()
        {
            if (Placement() is { } placement)
            {
                adView = new Com.Facebook.Ads.AdView(configuration.Context, placement, configuration.BidResponse);
                adView.LoadAd(this);
            }
        }

        /// <summary>
        /// The Meta AdView itself is returned here, while the adapter's own banner wraps it in a
        /// FrameLayout and returns that.
        /// </summary>
        [Register("getView", "()Landroid/view/View;", "")]
        public global::Android.Views.View? GetView() => adView;
    }

    [Register("com/google/ads/mediation/facebook/rtb/FacebookRtbInterstitialAd")]
    class FacebookRtbInterstitialAd : MediationAd
    {
        MetaFactory metaFactory = null!;
        InterstitialAd? interstitialAd;
        bool dismissed;

        [Register("<init>", "(Lcom/google/android/gms/ads/mediation/MediationInterstitialAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;Lcom/google/ads/mediation/facebook/MetaFactory;)V", "")]
        public void Init(MediationInterstitialAdConfiguration configuration, IMediationAdLoadCallback callback, MetaFactory metaFactory)
        {
            Init(configuration, callback);
            this.metaFactory = metaFactory;
        }

        /// <summary>The Meta interstitial comes from the factory, through its managed peer where it has one.</summary>
        [Register("render", "()V", "")]
        public void Render()
        {
            if (Placement() is { } placement)
            {
                interstitialAd = (InterstitialAd?)JavaClasses.Call(metaFactory, "createInterstitialAd",
                    "(Landroid/content/Context;Ljava/lang/String;)Lcom/facebook/ads/InterstitialAd;", configuration.Context, placement);
                interstitialAd?.LoadAd(this, configuration.BidResponse);
            }
        }

        [Register("showAd", "(Landroid/content/Context;)V", "")]
        public void ShowAd(Context context) => ShowOrFail(interstitialAd);

        [Register("onInterstitialDisplayed", "(Lcom/facebook/ads/Ad;)V", "")]
        public void OnInterstitialDisplayed(IAd ad) => events?.OnAdOpened();

        [Register("onInterstitialDismissed", "(Lcom/facebook/ads/Ad;)V", "")]
        public void OnInterstitialDismissed(IAd ad)
        {
            dismissed = true;
            events?.OnAdClosed();
        }

        /// <summary>The ad's activity went away without a dismissed call: GMA still hears that the ad closed.</summary>
        [Register("onInterstitialActivityDestroyed", "()V", "")]
        public void OnInterstitialActivityDestroyed()
        {
            if (!dismissed)
            {
                OnInterstitialDismissed(interstitialAd!);
            }
        }

        [Register("onRewardedAdCompleted", "()V", "")]
        public void OnRewardedAdCompleted()
        {
        }

        [Register("onRewardedAdServerFailed", "()V", "")]
        public void OnRewardedAdServerFailed()
        {
        }

        [Register("onRewardedAdServerSucceeded", "()V", "")]
        public void OnRewardedAdServerSucceeded()
        {
        }
    }
}
