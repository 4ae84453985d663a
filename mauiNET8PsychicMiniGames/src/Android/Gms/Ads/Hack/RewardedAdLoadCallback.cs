using Android.Runtime;
using Com.Google.Android.Gms.Ads;

namespace Android.Gms.Ads.Hack;

[Register("com/google/android/gms/ads/rewarded/RewardedAdLoadCallback", DoNotGenerateAcw = true)]
public abstract class RewardedAdLoadCallback : AdLoadCallback
{
    // The SDK calls the Java onAdLoaded with the loaded ad; the managed name says which ad it is.
    [Register("onAdLoaded", "(Lcom/google/android/gms/ads/rewarded/RewardedAd;)V", "GetOnAdLoadedHandler")]
    public virtual void OnRewardedAdLoaded(Com.Google.Android.Gms.Ads.Rewarded.RewardedAd rewardedAd)
    {
    }
}
