using Android.Runtime;
using Com.Google.Android.Gms.Ads;

namespace Android.Gms.Ads.Hack;

[Register("com/google/android/gms/ads/interstitial/InterstitialAdLoadCallback", DoNotGenerateAcw = true)]
public abstract class InterstitialAdLoadCallback : AdLoadCallback
{
    // The SDK calls the Java onAdLoaded with the loaded ad; the managed name says which ad it is.
    [Register("onAdLoaded", "(Lcom/google/android/gms/ads/interstitial/InterstitialAd;)V", "GetOnAdLoadedHandler")]
    public virtual void OnInterstitialAdLoaded(Com.Google.Android.Gms.Ads.Interstitial.InterstitialAd interstitialAd)
    {
    }
}
