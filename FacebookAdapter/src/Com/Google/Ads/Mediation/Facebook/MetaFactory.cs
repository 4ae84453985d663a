/*
 * Wraps a Java factory whose one method builds a Facebook interstitial ad from a context and a
 * placement id. .NET callers go through CreateInterstitialAd, which converts the id to a Java
 * string, calls Java, frees that string, and wraps the returned object. When Java calls the
 * factory on a .NET subclass, the static n_ method converts the arguments the other way and hands
 * the overriding method's result back as a new local reference. Because the method is virtual and
 * registered, a .NET subclass can return a different ad object to Java callers.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Ads.Mediation.Facebook
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='MetaFactory']"
    [global::Android.Runtime.Register("com/google/ads/mediation/facebook/MetaFactory", DoNotGenerateAcw = true)]
    public class MetaFactory : global::Java.Lang.Object
    {
        /// <summary>
        /// Caches the Java class and the createInterstitialAd method lookup for every call made
        /// through this wrapper.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/mediation/facebook/MetaFactory", typeof (MetaFactory));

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

        protected MetaFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='MetaFactory']/constructor[@name='MetaFactory' and count(parameter)=0]"
        [global::Android.Runtime.Register(".ctor", "()V", "")]
        public unsafe MetaFactory() : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != global::System.IntPtr.Zero)
                return;

            // A zero-argument constructor; GetType() lets a .NET subclass be created as its own
            // Java class.
            var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        static Delegate? cb_createInterstitialAd_Landroid_content_Context_Ljava_lang_String_;

        static Delegate GetCreateInterstitialAd_Landroid_content_Context_Ljava_lang_String_Handler ()
        {
            if (cb_createInterstitialAd_Landroid_content_Context_Ljava_lang_String_ == null)
                cb_createInterstitialAd_Landroid_content_Context_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_L (n_CreateInterstitialAd_Landroid_content_Context_Ljava_lang_String_));
            return cb_createInterstitialAd_Landroid_content_Context_Ljava_lang_String_;
        }

        static IntPtr n_CreateInterstitialAd_Landroid_content_Context_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_placementId)
        {
            // The lookups use DoNotTransfer because Java owns the receiver and the context
            // references for the duration of the call.
            var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.MetaFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
            // The Java string is copied into a .NET string and its reference is left for Java to
            // release.
            var placementId = JNIEnv.GetString (native_placementId, JniHandleOwnership.DoNotTransfer);
            // The result is returned to Java as a new local reference, which Java then owns; a
            // result of null reaches Java unchanged as a null handle only if the conversion does
            // so, so overrides should return a real ad where one is expected.
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateInterstitialAd (context, placementId));
            return __ret;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='MetaFactory']/method[@name='createInterstitialAd' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
        [global::Android.Runtime.Register("createInterstitialAd", "(Landroid/content/Context;Ljava/lang/String;)Lcom/facebook/ads/InterstitialAd;", "GetCreateInterstitialAd_Landroid_content_Context_Ljava_lang_String_Handler")]
        public unsafe virtual global::Com.Facebook.Ads.InterstitialAd? CreateInterstitialAd(global::Android.Content.Context? context, string? placementId)
        {
            // The Java string is created before the try block and deleted in the finally block, so
            // each call releases the one local reference it made, even when Java throws.
            var native_placementId = global::Android.Runtime.JNIEnv.NewString (placementId);
            const string __id = "createInterstitialAd.(Landroid/content/Context;Ljava/lang/String;)Lcom/facebook/ads/InterstitialAd;";
            try {
                global::Java.Interop.JniArgumentValue* __a = stackalloc global::Java.Interop.JniArgumentValue [2];
                __a [0] = new JniArgumentValue(context is null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
                // The placement id slot takes the raw string handle; the context slot follows the
                // same null-to-Java-null rule as the other arguments.
                __a [1] = new JniArgumentValue (native_placementId);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __a);
                // TransferLocalRef gives the returned ad reference to the wrapper, which keeps it
                // as its own, so the local reference is not left behind.
                return global::Java.Lang.Object.GetObject<global::Com.Facebook.Ads.InterstitialAd>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_placementId);
                // The context wrapper stays alive until Java has returned, so its handle is valid
                // throughout the call.
                global::System.GC.KeepAlive (context);
            }
        }

    }
}
