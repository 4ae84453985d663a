/*
 * Wraps the Java rewarded-ad object, which implements both the Facebook rewarded-video listener
 * interfaces and the mediation rewarded-ad interface. It is built from an ad configuration and a
 * load callback. Each public method forwards to the Java method of the same name through _members,
 * passing arguments as JNI handles in a stack buffer and keeping their wrappers alive until Java
 * returns. Each Java method also has a static n_ entry point and a lazily cached delegate. When
 * Java fires an event such as onAdLoaded on a .NET subclass, the call therefore lands in the
 * managed override, and an override that calls base reaches the Java code.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Ads.Mediation.Facebook
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookRewardedAd']"
    [global::Android.Runtime.Register("com/google/ads/mediation/facebook/FacebookRewardedAd", DoNotGenerateAcw = true)]
    public class FacebookRewardedAd : global::Java.Lang.Object, global::Com.Facebook.Ads.IRewardedVideoAdExtendedListener, global::Com.Facebook.Ads.IRewardedVideoAdListener, global::Com.Facebook.Ads.IAdListener, global::Com.Google.Android.Gms.Ads.Mediation.IMediationRewardedAd
    {
        /// <summary>
        /// The class name string must match the Register attribute on the class. Subclasses keep
        /// their own tables, while the methods here always reach this field directly.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/mediation/facebook/FacebookRewardedAd", typeof (FacebookRewardedAd));

        internal static IntPtr class_ref {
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

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object without creating a new one; this is also what subclasses
        /// chain to when they create the Java object themselves.
        /// </summary>
        protected FacebookRewardedAd (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookRewardedAd']/constructor[@name='FacebookRewardedAd' and count(parameter)=2 and parameter[1][@type='com.google.android.gms.ads.mediation.MediationRewardedAdConfiguration'] and parameter[2][@type='com.google.android.gms.ads.mediation.MediationAdLoadCallback']]"
        [global::Android.Runtime.Register(".ctor", "(Lcom/google/android/gms/ads/mediation/MediationRewardedAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", "")]
        public unsafe FacebookRewardedAd(global::Com.Google.Android.Gms.Ads.Mediation.MediationRewardedAdConfiguration adConfiguration, global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback callback) : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already set means the runtime or a subclass has bound a Java
            // object, so a second one must not be created.
            if (Handle != global::System.IntPtr.Zero)
                return;

            // The finally block runs even if the Java constructor throws. The KeepAlive calls stop
            // the configuration and callback wrappers from being collected, and their handles
            // released, while those handles sit in __a during both creation steps.
            try {
                global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue [2];
                // A null argument becomes a Java null. A non-null argument must be a
                // Java.Lang.Object, or the cast throws InvalidCastException; the same rule holds
                // for every interface-typed argument in this class.
                __a [0] = new JniArgumentValue(adConfiguration is null ? IntPtr.Zero : ((global::Java.Lang.Object) adConfiguration).Handle);
                __a [1] = new JniArgumentValue(callback is null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
                // GetType() lets a .NET subclass be created as its own Java class. The handle is
                // stored before FinishCreateInstance, so listener calls made during construction
                // can find this peer.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/google/android/gms/ads/mediation/MediationRewardedAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", GetType (), __a);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Lcom/google/android/gms/ads/mediation/MediationRewardedAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", this, __a);
            } finally {
                global::System.GC.KeepAlive (adConfiguration);
                global::System.GC.KeepAlive (callback);
            }
        }

        /// <summary>
        /// Each Java callback gets one static delegate field, filled on first request and then
        /// reused, so the marshalling wrapper is built at most once per field.
        /// </summary>
        static Delegate? cb_onAdClicked_Lcom_facebook_ads_Ad_;

        /// <summary>
        /// The runtime calls this through the name given in the Register attribute on OnAdClicked
        /// when it binds the native method of a .NET subclass.
        /// </summary>
        static Delegate GetOnAdClicked_Lcom_facebook_ads_Ad_Handler ()
        {
            if (cb_onAdClicked_Lcom_facebook_ads_Ad_ == null)
                cb_onAdClicked_Lcom_facebook_ads_Ad_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnAdClicked_Lcom_facebook_ads_Ad_));
            return cb_onAdClicked_Lcom_facebook_ads_Ad_;
        }

        /// <summary>
        /// Java enters here when it invokes onAdClicked on a .NET subclass. Both handles are looked
        /// up with DoNotTransfer because the references belong to Java's call frame, then the
        /// virtual method runs, so the override handles the event.
        /// </summary>
        static void n_OnAdClicked_Lcom_facebook_ads_Ad_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ad)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookRewardedAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var ad = global::Java.Lang.Object.GetObject<global::Com.Facebook.Ads.IAd> (native_ad, JniHandleOwnership.DoNotTransfer);
            __this.OnAdClicked (ad);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookRewardedAd']/method[@name='onAdClicked' and count(parameter)=1 and parameter[1][@type='com.facebook.ads.Ad']]"
        [global::Android.Runtime.Register("onAdClicked", "(Lcom/facebook/ads/Ad;)V", "GetOnAdClicked_Lcom_facebook_ads_Ad_Handler")]
        public unsafe virtual void OnAdClicked(global::Com.Facebook.Ads.IAd? ad)
        {
            const string __id = "onAdClicked.(Lcom/facebook/ads/Ad;)V";
            try {
                // A one-slot argument buffer is taken from the stack, so a call allocates nothing
                // on the heap; stackalloc is why the method is unsafe.
                global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue [1];
                __a [0] = new JniArgumentValue(ad is null ? IntPtr.Zero : ((global::Java.Lang.Object) ad).Handle);
                // The call is virtual when the instance's ThresholdType equals its runtime type,
                // and otherwise non-virtual against this Java class. A subclass override that
                // calls base.OnAdClicked therefore runs the Java implementation instead of
                // re-entering n_OnAdClicked.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
            } finally {
                // The ad wrapper stays reachable until Java returns, so its handle cannot be
                // released while it is still in __a.
                global::System.GC.KeepAlive (ad);
            }
        }

        static Delegate? cb_onAdLoaded_Lcom_facebook_ads_Ad_;

        static Delegate GetOnAdLoaded_Lcom_facebook_ads_Ad_Handler ()
        {
            if (cb_onAdLoaded_Lcom_facebook_ads_Ad_ == null)
                cb_onAdLoaded_Lcom_facebook_ads_Ad_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnAdLoaded_Lcom_facebook_ads_Ad_));
            return cb_onAdLoaded_Lcom_facebook_ads_Ad_;
        }

        static void n_OnAdLoaded_Lcom_facebook_ads_Ad_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ad)
        {
            // Same lookup as for clicks: an existing peer for this, and a wrapper for the ad
            // reference, which Java still owns.
            var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookRewardedAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var ad = global::Java.Lang.Object.GetObject<global::Com.Facebook.Ads.IAd> (native_ad, JniHandleOwnership.DoNotTransfer);
            __this.OnAdLoaded (ad);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookRewardedAd']/method[@name='onAdLoaded' and count(parameter)=1 and parameter[1][@type='com.facebook.ads.Ad']]"
        [global::Android.Runtime.Register("onAdLoaded", "(Lcom/facebook/ads/Ad;)V", "GetOnAdLoaded_Lcom_facebook_ads_Ad_Handler")]
        public unsafe virtual void OnAdLoaded(global::Com.Facebook.Ads.IAd? ad)
        {
            const string __id = "onAdLoaded.(Lcom/facebook/ads/Ad;)V";
            try {
                global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue [1];
                // Passes Java null when ad is null; otherwise ad must be a Java.Lang.Object.
                __a [0] = new JniArgumentValue(ad is null ? IntPtr.Zero : ((global::Java.Lang.Object) ad).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
            } finally {
                global::System.GC.KeepAlive (ad);
            }
        }

        static Delegate? cb_onError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_;

        static Delegate GetOnError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_Handler ()
        {
            if (cb_onError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_ == null)
                cb_onError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_OnError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_));
            return cb_onError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_;
        }

        /// <summary>
        /// Two object arguments arrive; each is wrapped separately, and either may be missing when
        /// Java passes null.
        /// </summary>
        static void n_OnError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ad, IntPtr native_adError)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookRewardedAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var ad = global::Java.Lang.Object.GetObject<global::Com.Facebook.Ads.IAd> (native_ad, JniHandleOwnership.DoNotTransfer);
            var adError = global::Java.Lang.Object.GetObject<global::Com.Facebook.Ads.AdError> (native_adError, JniHandleOwnership.DoNotTransfer);
            __this.OnError (ad, adError);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookRewardedAd']/method[@name='onError' and count(parameter)=2 and parameter[1][@type='com.facebook.ads.Ad'] and parameter[2][@type='com.facebook.ads.AdError']]"
        [global::Android.Runtime.Register("onError", "(Lcom/facebook/ads/Ad;Lcom/facebook/ads/AdError;)V", "GetOnError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_Handler")]
        public unsafe virtual void OnError(global::Com.Facebook.Ads.IAd? ad, global::Com.Facebook.Ads.AdError? adError)
        {
            const string __id = "onError.(Lcom/facebook/ads/Ad;Lcom/facebook/ads/AdError;)V";
            try {
                // Two slots hold the ad and error handles in the order of the Java signature;
                // swapping them would pass the wrong type to Java.
                global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue [2];
                __a [0] = new JniArgumentValue(ad is null ? IntPtr.Zero : ((global::Java.Lang.Object) ad).Handle);
                __a [1] = new JniArgumentValue(adError is null ? IntPtr.Zero : ((global::Java.Lang.Object) adError).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
            } finally {
                // Both wrappers are kept alive until the Java call finishes, even if it throws.
                global::System.GC.KeepAlive (ad);
                global::System.GC.KeepAlive (adError);
            }
        }

        static Delegate? cb_onLoggingImpression_Lcom_facebook_ads_Ad_;

        static Delegate GetOnLoggingImpression_Lcom_facebook_ads_Ad_Handler ()
        {
            if (cb_onLoggingImpression_Lcom_facebook_ads_Ad_ == null)
                cb_onLoggingImpression_Lcom_facebook_ads_Ad_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnLoggingImpression_Lcom_facebook_ads_Ad_));
            return cb_onLoggingImpression_Lcom_facebook_ads_Ad_;
        }

        static void n_OnLoggingImpression_Lcom_facebook_ads_Ad_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ad)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookRewardedAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var ad = global::Java.Lang.Object.GetObject<global::Com.Facebook.Ads.IAd> (native_ad, JniHandleOwnership.DoNotTransfer);
            // The managed override, if there is one, receives the impression event.
            __this.OnLoggingImpression (ad);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookRewardedAd']/method[@name='onLoggingImpression' and count(parameter)=1 and parameter[1][@type='com.facebook.ads.Ad']]"
        [global::Android.Runtime.Register("onLoggingImpression", "(Lcom/facebook/ads/Ad;)V", "GetOnLoggingImpression_Lcom_facebook_ads_Ad_Handler")]
        public unsafe virtual void OnLoggingImpression(global::Com.Facebook.Ads.IAd? ad)
        {
            const string __id = "onLoggingImpression.(Lcom/facebook/ads/Ad;)V";
            try {
                global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue [1];
                __a [0] = new JniArgumentValue(ad is null ? IntPtr.Zero : ((global::Java.Lang.Object) ad).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
            } finally {
                global::System.GC.KeepAlive (ad);
            }
        }

        static Delegate? cb_onRewardedVideoActivityDestroyed;

        static Delegate GetOnRewardedVideoActivityDestroyedHandler ()
        {
            if (cb_onRewardedVideoActivityDestroyed == null)
                cb_onRewardedVideoActivityDestroyed = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnRewardedVideoActivityDestroyed));
            return cb_onRewardedVideoActivityDestroyed;
        }

        /// <summary>
        /// No arguments besides the receiver, so only the peer lookup is needed before the virtual
        /// call.
        /// </summary>
        static void n_OnRewardedVideoActivityDestroyed (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookRewardedAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.OnRewardedVideoActivityDestroyed ();
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookRewardedAd']/method[@name='onRewardedVideoActivityDestroyed' and count(parameter)=0]"
        [global::Android.Runtime.Register("onRewardedVideoActivityDestroyed", "()V", "GetOnRewardedVideoActivityDestroyedHandler")]
        public unsafe virtual void OnRewardedVideoActivityDestroyed()
        {
            const string __id = "onRewardedVideoActivityDestroyed.()V";
            try {
                // With no parameters, null replaces the argument buffer; the empty finally has
                // nothing to release.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
            } finally {
            }
        }

        static Delegate? cb_onRewardedVideoClosed;

        static Delegate GetOnRewardedVideoClosedHandler ()
        {
            if (cb_onRewardedVideoClosed == null)
                cb_onRewardedVideoClosed = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnRewardedVideoClosed));
            return cb_onRewardedVideoClosed;
        }

        static void n_OnRewardedVideoClosed (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookRewardedAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.OnRewardedVideoClosed ();
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookRewardedAd']/method[@name='onRewardedVideoClosed' and count(parameter)=0]"
        [global::Android.Runtime.Register("onRewardedVideoClosed", "()V", "GetOnRewardedVideoClosedHandler")]
        public unsafe virtual void OnRewardedVideoClosed()
        {
            const string __id = "onRewardedVideoClosed.()V";
            try {
                // Forwards the closed event to Java with the same virtual-or-non-virtual choice as
                // the other methods.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
            } finally {
            }
        }

        static Delegate? cb_onRewardedVideoCompleted;

        static Delegate GetOnRewardedVideoCompletedHandler ()
        {
            if (cb_onRewardedVideoCompleted == null)
                cb_onRewardedVideoCompleted = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnRewardedVideoCompleted));
            return cb_onRewardedVideoCompleted;
        }

        static void n_OnRewardedVideoCompleted (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookRewardedAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.OnRewardedVideoCompleted ();
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookRewardedAd']/method[@name='onRewardedVideoCompleted' and count(parameter)=0]"
        [global::Android.Runtime.Register("onRewardedVideoCompleted", "()V", "GetOnRewardedVideoCompletedHandler")]
        public unsafe virtual void OnRewardedVideoCompleted()
        {
            const string __id = "onRewardedVideoCompleted.()V";
            try {
                // Forwards the completion event to Java; no argument buffer is needed.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
            } finally {
            }
        }

        static Delegate? cb_render;

        static Delegate GetRenderHandler ()
        {
            if (cb_render == null)
                cb_render = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_Render));
            return cb_render;
        }

        static void n_Render (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookRewardedAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.Render ();
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookRewardedAd']/method[@name='render' and count(parameter)=0]"
        [global::Android.Runtime.Register("render", "()V", "GetRenderHandler")]
        public unsafe virtual void Render()
        {
            const string __id = "render.()V";
            try {
                // Calls Java render() on this object; any work it does happens in Java.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
            } finally {
            }
        }

        static Delegate? cb_showAd_Landroid_content_Context_;

        static Delegate GetShowAd_Landroid_content_Context_Handler ()
        {
            if (cb_showAd_Landroid_content_Context_ == null)
                cb_showAd_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_ShowAd_Landroid_content_Context_));
            return cb_showAd_Landroid_content_Context_;
        }

        static void n_ShowAd_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookRewardedAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The context arrives as a handle Java still owns, so it is wrapped without taking
            // ownership before ShowAd runs.
            var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
            __this.ShowAd (context);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookRewardedAd']/method[@name='showAd' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [global::Android.Runtime.Register("showAd", "(Landroid/content/Context;)V", "GetShowAd_Landroid_content_Context_Handler")]
        public unsafe virtual void ShowAd(global::Android.Content.Context? context)
        {
            const string __id = "showAd.(Landroid/content/Context;)V";
            try {
                global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue [1];
                // A null context is passed to Java as null; a non-null one must be a
                // Java.Lang.Object.
                __a [0] = new JniArgumentValue(context is null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
            } finally {
                // The context wrapper stays alive until the Java call returns, so its handle
                // remains valid during the call.
                global::System.GC.KeepAlive (context);
            }
        }

    }
}
