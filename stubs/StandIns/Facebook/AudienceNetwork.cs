// Stand-in for Meta Audience Network (an ad service, not rebuilt), on the Java side of the
// mediation adapter: initialisation succeeds later on the UI thread; an ad loads later on the UI
// thread with its bid (an empty bid gets no fill); a shown ad tells its listener, later on the UI
// thread, what a player would see. The listener is a Java object, reached through the JNI stand-in.
using Android.Content;
using Java.Interop;

namespace Com.Facebook.Ads
{
    public interface IAd
    {
    }

    public class AdError : Java.Lang.Object
    {
        public const int NoFillErrorCode = 1001;

        public AdError(int errorCode, string errorMessage)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }

        public int ErrorCode { get; }
        public string ErrorMessage { get; }
    }

    public interface IAdListener
    {
        void OnAdClicked(IAd? ad);
        void OnAdLoaded(IAd? ad);
        void OnError(IAd? ad, AdError? adError);
        void OnLoggingImpression(IAd? ad);
    }

    public interface IInterstitialAdListener : IAdListener
    {
        void OnInterstitialDismissed(IAd? ad);
        void OnInterstitialDisplayed(IAd? ad);
    }

    public interface IRewardedAdListener
    {
        void OnRewardedAdCompleted();
        void OnRewardedAdServerFailed();
        void OnRewardedAdServerSucceeded();
    }

    public interface IInterstitialAdExtendedListener : IInterstitialAdListener, IRewardedAdListener
    {
        void OnInterstitialActivityDestroyed();
    }

    public interface IRewardedVideoAdListener : IAdListener
    {
        void OnRewardedVideoClosed();
        void OnRewardedVideoCompleted();
    }

    public interface IRewardedVideoAdExtendedListener : IRewardedVideoAdListener
    {
        void OnRewardedVideoActivityDestroyed();
    }

    public static class AdSettings
    {
        public static bool IsMixedAudience { get; private set; }

        public static void SetMixedAudience(bool mixedAudience)
        {
            IsMixedAudience = mixedAudience;
            System.Console.WriteLine("AudienceNetwork: mixed audience " + mixedAudience);
        }
    }

    public static class AudienceNetworkAds
    {
        public const string SdkVersion = "1.0.0";

        /// <summary>Initialises for the placements, then calls done on the UI thread.</summary>
        public static void Initialize(Context context, IList<string> placementIds, Action done)
        {
            System.Console.WriteLine("AudienceNetwork: initialize " + string.Join(",", placementIds));
            global::Android.Device.Post(done);
        }

        /// <summary>The token that a bid request carries for this device.</summary>
        public static string GetBidderToken(Context context) => "bidder-" + Guid.NewGuid().ToString("N");
    }

    /// <summary>What every Meta ad does: it loads with its bid and tells its listener.</summary>
    public abstract class MetaAd : Java.Lang.Object, IAd
    {
        internal const string AdSignature = "(Lcom/facebook/ads/Ad;)V";
        readonly IAd ad;
        object? listener;

        /// <param name="shownAs">the ad that the listener is told of, if not this one</param>
        protected MetaAd(string placementId, IAd? shownAs = null)
        {
            PlacementId = placementId;
            ad = shownAs ?? this;
        }

        public string PlacementId { get; }
        public bool IsAdLoaded { get; private set; }

        public void LoadAd(object listener, string? bid)
        {
            this.listener = listener;
            System.Console.WriteLine("AudienceNetwork: load " + GetType().Name + " " + PlacementId);
            global::Android.Device.Post(() =>
            {
                if (string.IsNullOrEmpty(bid))
                {
                    Tell("onError", "(Lcom/facebook/ads/Ad;Lcom/facebook/ads/AdError;)V", ad, new AdError(AdError.NoFillErrorCode, "No fill"));
                    return;
                }
                IsAdLoaded = true;
                Tell("onAdLoaded", AdSignature, ad);
                Loaded();
            });
        }

        /// <summary>The player taps the ad.</summary>
        public bool PerformClick()
        {
            if (IsAdLoaded)
            {
                Tell("onAdClicked", AdSignature, ad);
            }
            return IsAdLoaded;
        }

        protected void Tell(string name, string signature, params object?[] args) => JavaClasses.Call(listener!, name, signature, args);

        /// <summary>Shows a loaded ad once; the listener hears of it later on the UI thread.</summary>
        public bool Show()
        {
            if (!IsAdLoaded)
            {
                return false;
            }
            IsAdLoaded = false;
            System.Console.WriteLine("AudienceNetwork: show " + GetType().Name + " " + PlacementId);
            global::Android.Device.Post(Shown);
            return true;
        }

        protected virtual void Loaded()
        {
        }

        protected virtual void Shown()
        {
        }
    }

    public class InterstitialAd : MetaAd
    {
        public InterstitialAd(Context context, string placementId) : base(placementId)
        {
        }

        protected override void Shown()
        {
            Tell("onInterstitialDisplayed", AdSignature, this);
            Tell("onLoggingImpression", AdSignature, this);
            Tell("onInterstitialDismissed", AdSignature, this);
        }
    }

    public class RewardedVideoAd : MetaAd
    {
        public RewardedVideoAd(Context context, string placementId) : base(placementId)
        {
        }

        protected override void Shown()
        {
            Tell("onLoggingImpression", AdSignature, this);
            Tell("onRewardedVideoCompleted", "()V");
            Tell("onRewardedVideoClosed", "()V");
        }
    }

    /// <summary>A banner: its impression is logged once it has loaded.</summary>
    public class AdView : global::Android.Views.View, IAd
    {
        readonly MetaAd ad;

        public AdView(Context context, string placementId, string bid)
        {
            ad = new Banner(this, placementId);
            Bid = bid;
        }

        public string PlacementId => ad.PlacementId;
        public string Bid { get; }

        public void LoadAd(object listener) => ad.LoadAd(listener, Bid);

        public override bool PerformClick() => ad.PerformClick();

        sealed class Banner : MetaAd
        {
            readonly AdView view;

            public Banner(AdView view, string placementId) : base(placementId, view)
            {
                this.view = view;
            }

            protected override void Loaded() => Tell("onLoggingImpression", AdSignature, view);
        }
    }
}
