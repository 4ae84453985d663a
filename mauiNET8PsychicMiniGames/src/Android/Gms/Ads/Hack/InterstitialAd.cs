/*
 * Calls the Java static InterstitialAd.load through raw JNI, passing a context, an ad unit id, a
 * request and a load callback. The outcome arrives later through that callback, not as a return
 * value. The class is abstract with a protected constructor, so it serves only as a holder for the
 * static peer members.
 */
using System;
using Android.Content;
using Android.Runtime;
using Com.Google.Android.Gms.Ads;
using Java.Interop;

namespace Android.Gms.Ads.Hack;

public abstract class InterstitialAd : Java.Lang.Object
{
    static readonly JniPeerMembers _members = new XAPeerMembers("com/google/android/gms/ads/interstitial/InterstitialAd", typeof(InterstitialAd));

    protected InterstitialAd()
    {
    }

    public static unsafe void Load(Context context, string adUnit, AdRequest request, AdLoadCallback callback)
    {
        // The ad unit string becomes a JNI local reference, which the finally block deletes so it
        // does not linger in the local reference table.
        nint adUnitHandle = JNIEnv.NewString(adUnit);
        try
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[4];
            args[0] = new JniArgumentValue(context != null ? ((Java.Lang.Object)context).Handle : IntPtr.Zero);
            args[1] = new JniArgumentValue(adUnitHandle);
            args[2] = new JniArgumentValue(request != null ? request.Handle : IntPtr.Zero);
            args[3] = new JniArgumentValue(callback != null ? callback.Handle : IntPtr.Zero);

            _members.StaticMethods.InvokeVoidMethod("load.(Landroid/content/Context;Ljava/lang/String;Lcom/google/android/gms/ads/AdRequest;Lcom/google/android/gms/ads/interstitial/InterstitialAdLoadCallback;)V", args);
        }
        finally
        {
            JNIEnv.DeleteLocalRef(adUnitHandle);
            // Keeps the managed peers reachable until the Java call returns, so their handles stay
            // valid during it.
            GC.KeepAlive(context);
            GC.KeepAlive(request);
            GC.KeepAlive(callback);
        }
    }
}
