/*
 * Wraps a Java subclass of the rewarded-ad object and adds no methods of its own: every listener,
 * render and show call is inherited from FacebookRewardedAd and dispatched to the same Java
 * methods. It keeps its own member table and threshold values, so the runtime treats instances of
 * exactly this type as this Java class. Its constructor creates that subclass from the same
 * configuration-and-callback pair.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Ads.Mediation.Facebook
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookRewardedInterstitialAd']"
    [global::Android.Runtime.Register("com/google/ads/mediation/facebook/FacebookRewardedInterstitialAd", DoNotGenerateAcw = true)]
    public class FacebookRewardedInterstitialAd : global::Com.Google.Ads.Mediation.Facebook.FacebookRewardedAd
    {
        /// <summary>
        /// A separate table for this Java class; the inherited methods still use the base table,
        /// with the dispatch choice made per instance.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/mediation/facebook/FacebookRewardedInterstitialAd", typeof (FacebookRewardedInterstitialAd));

        /// <summary>
        /// new hides the base class_ref, so code that refers to this class gets the subclass's Java
        /// class handle.
        /// </summary>
        internal static new IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Reporting this type means an instance of exactly this type gets virtual Java calls
        /// through the inherited methods, so the subclass's Java overrides run. A further .NET
        /// subclass inherits this value and gets non-virtual calls, which keeps its base calls from
        /// looping.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        protected FacebookRewardedInterstitialAd (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookRewardedInterstitialAd']/constructor[@name='FacebookRewardedInterstitialAd' and count(parameter)=2 and parameter[1][@type='com.google.android.gms.ads.mediation.MediationRewardedAdConfiguration'] and parameter[2][@type='com.google.android.gms.ads.mediation.MediationAdLoadCallback']]"
        [global::Android.Runtime.Register(".ctor", "(Lcom/google/android/gms/ads/mediation/MediationRewardedAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", "")]
        public unsafe FacebookRewardedInterstitialAd(global::Com.Google.Android.Gms.Ads.Mediation.MediationRewardedAdConfiguration adConfiguration, global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback callback) : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            // The base is chained through its handle constructor with a zero handle, so the base
            // creates no Java object. This check then passes unless the runtime has already bound
            // one, and this constructor creates the object itself.
            if (Handle != global::System.IntPtr.Zero)
                return;

            try {
                global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue [2];
                // The arguments are converted as in the base constructor: null becomes a Java
                // null, and any other value must be a Java.Lang.Object.
                __a [0] = new JniArgumentValue(adConfiguration is null ? IntPtr.Zero : ((global::Java.Lang.Object) adConfiguration).Handle);
                __a [1] = new JniArgumentValue(callback is null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
                // Creation uses this class's table, so the Java subclass constructor with the
                // configuration-and-callback signature is the one called.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/google/android/gms/ads/mediation/MediationRewardedAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", GetType (), __a);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Lcom/google/android/gms/ads/mediation/MediationRewardedAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", this, __a);
            } finally {
                // Both wrappers stay reachable until creation finishes, even if the Java
                // constructor throws.
                global::System.GC.KeepAlive (adConfiguration);
                global::System.GC.KeepAlive (callback);
            }
        }

    }
}
