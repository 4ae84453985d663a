// Stand-in for Google Mobile Ads (an ad service, not rebuilt): initialisation calls its listener
// back later on the UI thread; every load succeeds later on the UI thread; Show calls showed, then
// (rewarded) the reward listener, then dismissed. Loads made through JNI reach the Java-side
// stand-ins at the end of this file.
using Android.App;
using Android.Content;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Android.Gms.Ads
{
    public static class MobileAds
    {
        public static float AppVolume { get; private set; } = 1f;

        public static RequestConfiguration? RequestConfiguration { get; set; }

        public static void Initialize(Context context, Initialization.IOnInitializationCompleteListener listener)
        {
            System.Console.WriteLine("MobileAds: initialize");
            global::Android.Device.Post(() => listener.OnInitializationComplete(new InitializationStatus()));
        }

        public static void SetAppVolume(float volume) => AppVolume = volume;

        class InitializationStatus : Java.Lang.Object, Initialization.IInitializationStatus
        {
        }
    }

    public class AdRequest : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public AdRequest Build() => new();
        }
    }

    public class RequestConfiguration : Java.Lang.Object
    {
        public const int TagForChildDirectedTreatmentUnspecified = -1;
        public const int TagForChildDirectedTreatmentFalse = 0;
        public const int TagForChildDirectedTreatmentTrue = 1;

        public class Builder : Java.Lang.Object
        {
            public RequestConfiguration Build() => new();
        }
    }

    public class AdSize : Java.Lang.Object
    {
        public int Width { get; private init; }
        public int Height { get; private init; }

        /// <summary>
        /// Height is fixed at 50 whatever the width, unlike GMA, which picks an adaptive height
        /// from the width and the device.
        /// </summary>
        public static AdSize GetCurrentOrientationAnchoredAdaptiveBannerAdSize(Context context, int width) =>
            new() { Width = width, Height = 50 };

        public override string ToString() => Width + "x" + Height;
    }

    public class AdView : Java.Lang.Object
    {
        public AdView(Context context)
        {
        }

        public AdSize? AdSize { get; set; }
        public string? AdUnitId { get; set; }
        public bool IsLoaded { get; private set; }
        public bool IsDestroyed { get; private set; }

        public void LoadAd(AdRequest request)
        {
            System.Console.WriteLine("AdView: load " + AdUnitId);
            global::Android.Device.Post(() => IsLoaded = !IsDestroyed);
        }

        public void Destroy() => IsDestroyed = true;
    }

    public class AdError : Java.Lang.Object
    {
        public int Code { get; init; }
        public string Message { get; init; } = "";
        public string Domain { get; init; } = "";

        public override string ToString() => Message;
    }

    public class LoadAdError : AdError
    {
    }

    [Register("com/google/android/gms/ads/AdLoadCallback", DoNotGenerateAcw = true)]
    public abstract class AdLoadCallback : Java.Lang.Object
    {
        [Register("onAdFailedToLoad", "(Lcom/google/android/gms/ads/LoadAdError;)V", "GetOnAdFailedToLoad_Lcom_google_android_gms_ads_LoadAdError_Handler")]
        public virtual void OnAdFailedToLoad(LoadAdError p0)
        {
        }
    }

    public abstract class FullScreenContentCallback : Java.Lang.Object
    {
        public virtual void OnAdDismissedFullScreenContent()
        {
        }

        public virtual void OnAdFailedToShowFullScreenContent(AdError p0)
        {
        }

        public virtual void OnAdShowedFullScreenContent()
        {
        }
    }

    public interface IOnUserEarnedRewardListener
    {
        void OnUserEarnedReward(Rewarded.IRewardItem p0);
    }
}

namespace Com.Google.Android.Gms.Ads.Initialization
{
    public interface IInitializationStatus
    {
    }

    public interface IOnInitializationCompleteListener
    {
        void OnInitializationComplete(IInitializationStatus p0);
    }
}

namespace Com.Google.Android.Gms.Ads.Interstitial
{
    public class InterstitialAd : Java.Lang.Object
    {
        public FullScreenContentCallback? FullScreenContentCallback { get; set; }

        public bool Shown { get; private set; }

        public void Show(Activity? activity)
        {
            // Each call shows again and calls both callbacks, unlike GMA, where a second Show
            // fails through OnAdFailedToShowFullScreenContent.
            Shown = true;
            System.Console.WriteLine("InterstitialAd: show");
            FullScreenContentCallback?.OnAdShowedFullScreenContent();
            FullScreenContentCallback?.OnAdDismissedFullScreenContent();
        }
    }
}

namespace Com.Google.Android.Gms.Ads.Rewarded
{
    public interface IRewardItem
    {
        int Amount { get; }
        string Type { get; }
    }

    public class RewardedAd : Java.Lang.Object
    {
        public FullScreenContentCallback? FullScreenContentCallback { get; set; }

        public void Show(Activity? activity, IOnUserEarnedRewardListener listener)
        {
            System.Console.WriteLine("RewardedAd: show");
            // As with the interstitial, repeated calls repeat every callback, while GMA lets a
            // rewarded ad show only once.
            FullScreenContentCallback?.OnAdShowedFullScreenContent();
            listener.OnUserEarnedReward(new RewardItem());
            FullScreenContentCallback?.OnAdDismissedFullScreenContent();
        }

        class RewardItem : Java.Lang.Object, IRewardItem
        {
            /// <summary>
            /// Every reward is 1 of type "reward", where GMA takes the amount and type from the ad
            /// unit's settings.
            /// </summary>
            public int Amount => 1;
            public string Type => "reward";
        }
    }
}

namespace Com.Google.Android.Gms.Ads.JavaSide
{
    /// <summary>A Java-side ad class: its static load answers the callback's onAdLoaded later with a new ad.</summary>
    abstract class AdClass : IJavaClass
    {
        readonly string loadedSignature;
        readonly Func<Java.Lang.Object> newAd;

        protected AdClass(string loadedSignature, Func<Java.Lang.Object> newAd)
        {
            this.loadedSignature = loadedSignature;
            this.newAd = newAd;
        }

        public object? Invoke(string name, string signature, object? self, object?[] args)
        {
            if (name != "load")
            {
                throw new MissingMethodException(GetType().Name, name);
            }
            var callback = args[3] ?? throw new NullReferenceException("callback");
            System.Console.WriteLine(GetType().Name + ": load " + args[1]);
            global::Android.Device.Post(() => JavaClasses.Call(callback, "onAdLoaded", loadedSignature, newAd()));
            return null;
        }
    }

    [Register("com/google/android/gms/ads/interstitial/InterstitialAd")]
    class InterstitialAdClass : AdClass
    {
        public InterstitialAdClass() : base("(Lcom/google/android/gms/ads/interstitial/InterstitialAd;)V", () => new Interstitial.InterstitialAd())
        {
        }
    }

    [Register("com/google/android/gms/ads/rewarded/RewardedAd")]
    class RewardedAdClass : AdClass
    {
        public RewardedAdClass() : base("(Lcom/google/android/gms/ads/rewarded/RewardedAd;)V", () => new Rewarded.RewardedAd())
        {
        }
    }
}
