/*
 * Starts loading a rewarded ad by invoking the Java static RewardedAd.load over JNI with four
 * arguments. Success or failure is reported later to the RewardedAdLoadCallback rather than
 * returned.
 */
using System;
using Android.Content;
using Android.Runtime;
using Com.Google.Android.Gms.Ads;
using Java.Interop;

namespace Android.Gms.Ads.Hack;

public abstract class RewardedAd : Java.Lang.Object
{
    static readonly JniPeerMembers _members = new XAPeerMembers("com/google/android/gms/ads/rewarded/RewardedAd", typeof(RewardedAd));

    protected RewardedAd()
    {
    }

    public static unsafe void Load(Context context, string adUnit, AdRequest request, RewardedAdLoadCallback callback)
    {
        nint adUnitHandle = JNIEnv.NewString(adUnit);
        try
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[4];
            // A null context, request or callback is passed as a zero handle, which Java receives
            // as null.
            args[0] = new JniArgumentValue(context != null ? ((Java.Lang.Object)context).Handle : IntPtr.Zero);
            args[1] = new JniArgumentValue(adUnitHandle);
            args[2] = new JniArgumentValue(request != null ? request.Handle : IntPtr.Zero);
            args[3] = new JniArgumentValue(callback != null ? ((Java.Lang.Object)callback).Handle : IntPtr.Zero);

            // The member string is the method name, a dot, then its JNI signature; it must match
            // the Java declaration exactly, or the method lookup fails at run time.
            _members.StaticMethods.InvokeVoidMethod("load.(Landroid/content/Context;Ljava/lang/String;Lcom/google/android/gms/ads/AdRequest;Lcom/google/android/gms/ads/rewarded/RewardedAdLoadCallback;)V", args);
        }
        finally
        {
            JNIEnv.DeleteLocalRef(adUnitHandle);
            GC.KeepAlive(context);
            GC.KeepAlive(request);
            GC.KeepAlive(callback);
        }
    }
}
