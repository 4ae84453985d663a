// Stand-in for Google Mobile Ads' mediation API (an ad service, not rebuilt): the types that a
// mediation adapter is given and implements, and GMA's own side of them, which it hands to an
// adapter and which records what the adapter reports (load results, ad events, signals).
using Android.Content;
using Android.OS;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Android.Gms.Ads
{
    public class VersionInfo : Java.Lang.Object
    {
        public VersionInfo(int majorVersion, int minorVersion, int microVersion)
        {
            MajorVersion = majorVersion;
            MinorVersion = minorVersion;
            MicroVersion = microVersion;
        }

        public int MajorVersion { get; }
        public int MinorVersion { get; }
        public int MicroVersion { get; }

        public override string ToString() => MajorVersion + "." + MinorVersion + "." + MicroVersion;
    }
}

namespace Com.Google.Android.Gms.Ads.Mediation
{
    public class MediationConfiguration : Java.Lang.Object
    {
        public MediationConfiguration(Bundle serverParameters)
        {
            ServerParameters = serverParameters;
        }

        public Bundle ServerParameters { get; }
    }

    /// <summary>One ad request as GMA hands it to an adapter.</summary>
    public class MediationAdConfiguration : Java.Lang.Object
    {
        public MediationAdConfiguration(Context context, string bidResponse, Bundle serverParameters, int taggedForChildDirectedTreatment)
        {
            Context = context;
            BidResponse = bidResponse;
            ServerParameters = serverParameters;
            TaggedForChildDirectedTreatment = taggedForChildDirectedTreatment;
        }

        public Context Context { get; }
        public string BidResponse { get; }
        public Bundle ServerParameters { get; }
        public int TaggedForChildDirectedTreatment { get; }
    }

    /// <summary>
    /// GMA's banner configuration also carries the requested ad size; this one has only the shared
    /// request fields.
    /// </summary>
    public class MediationBannerAdConfiguration(Context context, string bidResponse, Bundle serverParameters, int taggedForChildDirectedTreatment)
        : MediationAdConfiguration(context, bidResponse, serverParameters, taggedForChildDirectedTreatment);

    public class MediationInterstitialAdConfiguration(Context context, string bidResponse, Bundle serverParameters, int taggedForChildDirectedTreatment)
        : MediationAdConfiguration(context, bidResponse, serverParameters, taggedForChildDirectedTreatment);

    public class MediationRewardedAdConfiguration(Context context, string bidResponse, Bundle serverParameters, int taggedForChildDirectedTreatment)
        : MediationAdConfiguration(context, bidResponse, serverParameters, taggedForChildDirectedTreatment);

    public class MediationNativeAdConfiguration(Context context, string bidResponse, Bundle serverParameters, int taggedForChildDirectedTreatment)
        : MediationAdConfiguration(context, bidResponse, serverParameters, taggedForChildDirectedTreatment);

    public interface IMediationAdLoadCallback : IJavaPeerable
    {
        /// <summary>The ad loaded; returns the callback for the ad's events.</summary>
        Java.Lang.Object? OnSuccess(Java.Lang.Object ad);

        void OnFailure(AdError error);
    }

    public interface IInitializationCompleteCallback : IJavaPeerable
    {
        void OnInitializationSucceeded();

        void OnInitializationFailed(string error);
    }

    public interface IMediationBannerAd
    {
        global::Android.Views.View? View { get; }
    }

    public interface IMediationInterstitialAd
    {
        void ShowAd(Context? context);
    }

    public interface IMediationRewardedAd
    {
        void ShowAd(Context? context);
    }

    public abstract class UnifiedNativeAdMapper : Java.Lang.Object
    {
        protected UnifiedNativeAdMapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    /// <summary>GMA's side of one ad request: what the adapter reported, in order. It is also the callback for the loaded ad's events.</summary>
    public class MediationAdLoadCallback : Java.Lang.Object, IMediationAdLoadCallback
    {
        public Java.Lang.Object? Ad { get; private set; }
        public AdError? Error { get; private set; }
        public List<string> Events { get; } = new();

        void Report(string what)
        {
            lock (Events)
            {
                Events.Add(what);
            }
            System.Console.WriteLine("GMA mediation: " + what);
        }

        public Java.Lang.Object? OnSuccess(Java.Lang.Object ad)
        {
            Ad = ad;
            Report("loaded " + ad.GetType().Name);
            return this;
        }

        public void OnFailure(AdError error)
        {
            Error = error;
            Report("failed to load: " + error.Code + " " + error.Message);
        }

        public void OnAdOpened() => Report("opened");
        public void OnAdClosed() => Report("closed");
        public void OnAdFailedToShow(AdError error) => Report("failed to show: " + error.Code + " " + error.Message);
        public void ReportAdClicked() => Report("clicked");
        public void ReportAdImpression() => Report("impression");
        public void OnVideoStart() => Report("video start");
        public void OnVideoComplete() => Report("video complete");
        public void OnUserEarnedReward(Rewarded.IRewardItem reward) => Report("reward " + reward.Amount + " " + reward.Type);
    }

    /// <summary>GMA's side of an adapter's initialisation: null until the adapter answers, then "succeeded" or the error.</summary>
    public class InitializationCompleteCallback : Java.Lang.Object, IInitializationCompleteCallback
    {
        public string? Result { get; private set; }

        public void OnInitializationSucceeded() => Result = "succeeded";

        public void OnInitializationFailed(string error) => Result = error;
    }
}

namespace Com.Google.Android.Gms.Ads.Mediation.Rtb
{
    public class RtbSignalData : Java.Lang.Object
    {
        public RtbSignalData(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
    }

    public interface ISignalCallbacks : IJavaPeerable
    {
        void OnSuccess(string signals);

        void OnFailure(AdError error);
    }

    /// <summary>GMA's side of a signal request: the signals, or the error.</summary>
    public class SignalCallbacks : Java.Lang.Object, ISignalCallbacks
    {
        public string? Signals { get; private set; }
        public AdError? Error { get; private set; }

        public void OnSuccess(string signals) => Signals = signals;

        public void OnFailure(AdError error) => Error = error;
    }

    /// <summary>The base of a bidding adapter, as GMA calls it.</summary>
    public abstract class RtbAdapter : Java.Lang.Object
    {
        protected RtbAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract VersionInfo? SDKVersionInfo { get; }
        public abstract VersionInfo? VersionInfo { get; }

        public abstract void CollectSignals(RtbSignalData rtbSignalData, ISignalCallbacks signalCallbacks);

        public abstract void Initialize(Context? context, IInitializationCompleteCallback? initializationCompleteCallback, IList<MediationConfiguration>? mediationConfigurations);

        public abstract void LoadRtbBannerAd(MediationBannerAdConfiguration? adConfiguration, IMediationAdLoadCallback? mediationAdLoadCallback);

        public abstract void LoadRtbInterstitialAd(MediationInterstitialAdConfiguration? adConfiguration, IMediationAdLoadCallback? mediationAdLoadCallback);

        public abstract void LoadRtbNativeAd(MediationNativeAdConfiguration? mediationNativeAdConfiguration, IMediationAdLoadCallback? mediationAdLoadCallback);

        public abstract void LoadRtbRewardedAd(MediationRewardedAdConfiguration? mediationRewardedAdConfiguration, IMediationAdLoadCallback? mediationAdLoadCallback);

        public abstract void LoadRtbRewardedInterstitialAd(MediationRewardedAdConfiguration? mediationRewardedAdConfiguration, IMediationAdLoadCallback? mediationAdLoadCallback);
    }
}
