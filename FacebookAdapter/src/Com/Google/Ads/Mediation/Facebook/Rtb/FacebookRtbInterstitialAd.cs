/*
 * Wraps an existing Java class so C# code can create it and call it. The Java class receives the
 * Meta SDK's ad, interstitial and rewarded-ad callbacks and also serves as the mediation
 * interstitial ad that can be rendered and shown. Calls travel in two directions. A C# call to a
 * public virtual method marshals its arguments to JNI handles and invokes the Java method of the
 * same name. A Java call to a method that a managed subclass overrides enters through the matching
 * static n_ method, which finds the managed peer and dispatches to the override. The only shared
 * state is the static _members table and the lazily cached callback delegates.
 */
#nullable restore
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Ads.Mediation.Facebook.Rtb
{
	/// <summary>
	/// DoNotGenerateAcw=true means no Java wrapper class is produced for this type. The Java class
	/// named in the attribute already exists, and this type binds to it as a peer.
	/// </summary>
	[global::Android.Runtime.Register ("com/google/ads/mediation/facebook/rtb/FacebookRtbInterstitialAd", DoNotGenerateAcw=true)]
	public class FacebookRtbInterstitialAd : global::Java.Lang.Object, global::Com.Facebook.Ads.IInterstitialAdExtendedListener, global::Com.Facebook.Ads.IInterstitialAdListener, global::Com.Facebook.Ads.IAdListener, global::Com.Facebook.Ads.IRewardedAdListener, global::Com.Google.Android.Gms.Ads.Mediation.IMediationInterstitialAd
	{
		/// <summary>
		/// Holds the JNI class reference and the method-ID cache for the Java class. Every
		/// constructor and method call below looks up its JNI signature through this table, so a
		/// signature string that does not match the Java side fails at call time rather than at
		/// compile time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/mediation/facebook/rtb/FacebookRtbInterstitialAd", typeof (FacebookRtbInterstitialAd));

		/// <summary>
		/// Raw JNI class handle for the bound Java class, for code elsewhere that needs the jclass
		/// directly.
		/// </summary>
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
			// Same class handle as class_ref. The base type uses it to decide whether the runtime
			// type of an instance is this bound class or a managed subclass.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Managed type paired with the Java class, compared with GetType() when deciding how a
			// call is dispatched.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists. transfer tells the base
		/// whether this wrapper takes ownership of javaReference or only borrows it.
		/// </summary>
		protected FacebookRtbInterstitialAd (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates the Java object by running its three-argument constructor. Any of the three
		/// arguments may be null, in which case Java receives null.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute (".ctor", "(Lcom/google/android/gms/ads/mediation/MediationInterstitialAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;Lcom/google/ads/mediation/facebook/MetaFactory;)V", "")]
		public unsafe FacebookRtbInterstitialAd (global::Com.Google.Android.Gms.Ads.Mediation.MediationInterstitialAdConfiguration? adConfiguration, global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback? callback, MetaFactory? metaFactory) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when the Java side created the object first and is now
			// activating this managed peer. Returning here prevents a second Java instance from
			// being constructed for the same peer.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Arguments live on the stack only for the duration of the JNI calls below. Each
				// one is the raw handle of the wrapped Java object, or IntPtr.Zero for null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((adConfiguration == null) ? IntPtr.Zero : ((global::Java.Lang.Object) adConfiguration).Handle);
				__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				__args [2] = new JniArgumentValue ((metaFactory == null) ? IntPtr.Zero : metaFactory.Handle);
				// Passing GetType() means that a managed subclass gets an instance of its own Java
				// counterpart class rather than the base class, so overridden callbacks can reach
				// the managed code.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/google/android/gms/ads/mediation/MediationInterstitialAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;Lcom/google/ads/mediation/facebook/MetaFactory;)V", ((object) this).GetType (), __args);
				// Adopts the new local reference as this peer's handle. TransferLocalRef hands
				// ownership to the wrapper so the local reference is not leaked.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				 // Runs the Java constructor body on the already-allocated object. This must
				 // follow SetHandle, because the constructor may call back into managed overrides
				 // that need a valid handle.
				 _members.InstanceMethods.FinishCreateInstance ("(Lcom/google/android/gms/ads/mediation/MediationInterstitialAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;Lcom/google/ads/mediation/facebook/MetaFactory;)V", this, __args);
			} finally {
				// Keeps the argument wrappers reachable until the JNI calls have returned.
				// Otherwise the collector could finalize them and release the Java references that
				// __args still points to.
				global::System.GC.KeepAlive (adConfiguration);
				global::System.GC.KeepAlive (callback);
				global::System.GC.KeepAlive (metaFactory);
			}
		}

		/// <summary>
		/// Caches the delegate that the runtime registers as the native implementation of
		/// onAdClicked. Holding it in a static field creates it only once and keeps it from being
		/// collected while Java holds its function pointer.
		/// </summary>
		static Delegate? cb_onAdClicked_Lcom_facebook_ads_Ad_;
		/// <summary>
		/// Named in the Register attribute on OnAdClicked. The runtime calls this getter when it
		/// registers native methods for a managed subclass that overrides the callback.
		/// </summary>
		static Delegate GetOnAdClicked_Lcom_facebook_ads_Ad_Handler ()
		{
			if (cb_onAdClicked_Lcom_facebook_ads_Ad_ == null)
				cb_onAdClicked_Lcom_facebook_ads_Ad_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnAdClicked_Lcom_facebook_ads_Ad_));
			return cb_onAdClicked_Lcom_facebook_ads_Ad_;
		}

		/// <summary>
		/// Java enters managed code here when onAdClicked is invoked on an instance whose managed
		/// class overrides OnAdClicked.
		/// </summary>
		static void n_OnAdClicked_Lcom_facebook_ads_Ad_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ad)
		{
			// DoNotTransfer is used because the incoming handle is a local reference owned by the
			// JNI frame, not by this wrapper. The ! assumes that Java never dispatches an instance
			// method on a null receiver.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbInterstitialAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the existing managed peer for the ad if there is one, otherwise a wrapper
			// for it. A null native_ad yields null.
			var ad = global::Java.Lang.Object.GetObject<global::Com.Facebook.Ads.IAd> (native_ad, JniHandleOwnership.DoNotTransfer);
			// The virtual call reaches the subclass override. If the override calls base, it lands
			// in OnAdClicked below.
			__this.OnAdClicked (ad);
		}

		/// <summary>
		/// The third Register argument connects this method to the handler getter above, which is
		/// how Java-side overrides are routed.
		/// </summary>
		[Register ("onAdClicked", "(Lcom/facebook/ads/Ad;)V", "GetOnAdClicked_Lcom_facebook_ads_Ad_Handler")]
		public virtual unsafe void OnAdClicked (global::Com.Facebook.Ads.IAd? ad)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((ad == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ad).Handle);
				// InvokeVirtualVoidMethod compares the runtime type with this bound type. For a
				// managed subclass it calls the Java implementation non-virtually, so a base call
				// from an override does not bounce back into the override and loop.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onAdClicked.(Lcom/facebook/ads/Ad;)V", this, __args);
			} finally {
				// Keeps the ad wrapper alive until Java has finished using its handle.
				global::System.GC.KeepAlive (ad);
			}
		}

		/// <summary>
		/// Same caching and registration scheme as onAdClicked, applied to onAdLoaded.
		/// </summary>
		static Delegate? cb_onAdLoaded_Lcom_facebook_ads_Ad_;
		static Delegate GetOnAdLoaded_Lcom_facebook_ads_Ad_Handler ()
		{
			if (cb_onAdLoaded_Lcom_facebook_ads_Ad_ == null)
				cb_onAdLoaded_Lcom_facebook_ads_Ad_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnAdLoaded_Lcom_facebook_ads_Ad_));
			return cb_onAdLoaded_Lcom_facebook_ads_Ad_;
		}

		static void n_OnAdLoaded_Lcom_facebook_ads_Ad_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ad)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbInterstitialAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var ad = global::Java.Lang.Object.GetObject<global::Com.Facebook.Ads.IAd> (native_ad, JniHandleOwnership.DoNotTransfer);
			__this.OnAdLoaded (ad);
		}

		/// <summary>
		/// Forwards to the Java onAdLoaded. A null ad is passed to Java as null.
		/// </summary>
		[Register ("onAdLoaded", "(Lcom/facebook/ads/Ad;)V", "GetOnAdLoaded_Lcom_facebook_ads_Ad_Handler")]
		public virtual unsafe void OnAdLoaded (global::Com.Facebook.Ads.IAd? ad)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((ad == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ad).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onAdLoaded.(Lcom/facebook/ads/Ad;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (ad);
			}
		}

		/// <summary>
		/// Uses a two-object marshal signature, because onError carries both the ad and its error.
		/// </summary>
		static Delegate? cb_onError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_;
		static Delegate GetOnError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_Handler ()
		{
			if (cb_onError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_ == null)
				cb_onError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_OnError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_));
			return cb_onError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_;
		}

		static void n_OnError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ad, IntPtr native_adError)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbInterstitialAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var ad = global::Java.Lang.Object.GetObject<global::Com.Facebook.Ads.IAd> (native_ad, JniHandleOwnership.DoNotTransfer);
			// The error is resolved as the concrete AdError class, whereas the ad is resolved
			// through the IAd interface.
			var adError = global::Java.Lang.Object.GetObject<global::Com.Facebook.Ads.AdError> (native_adError, JniHandleOwnership.DoNotTransfer);
			__this.OnError (ad, adError);
		}

		/// <summary>
		/// Both arguments are kept alive in the finally block until the Java call returns, whether
		/// or not it throws.
		/// </summary>
		[Register ("onError", "(Lcom/facebook/ads/Ad;Lcom/facebook/ads/AdError;)V", "GetOnError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_Handler")]
		public virtual unsafe void OnError (global::Com.Facebook.Ads.IAd? ad, global::Com.Facebook.Ads.AdError? adError)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((ad == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ad).Handle);
				__args [1] = new JniArgumentValue ((adError == null) ? IntPtr.Zero : ((global::Java.Lang.Object) adError).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onError.(Lcom/facebook/ads/Ad;Lcom/facebook/ads/AdError;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (ad);
				global::System.GC.KeepAlive (adError);
			}
		}

		/// <summary>
		/// This callback has no parameters, so its delegate uses the receiver-only marshal
		/// signature.
		/// </summary>
		static Delegate? cb_onInterstitialActivityDestroyed;
		static Delegate GetOnInterstitialActivityDestroyedHandler ()
		{
			if (cb_onInterstitialActivityDestroyed == null)
				cb_onInterstitialActivityDestroyed = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnInterstitialActivityDestroyed));
			return cb_onInterstitialActivityDestroyed;
		}

		/// <summary>
		/// Only the receiver needs resolving, because the Java method takes no arguments.
		/// </summary>
		static void n_OnInterstitialActivityDestroyed (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbInterstitialAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnInterstitialActivityDestroyed ();
		}

		[Register ("onInterstitialActivityDestroyed", "()V", "GetOnInterstitialActivityDestroyedHandler")]
		public virtual unsafe void OnInterstitialActivityDestroyed ()
		{
			// Passes null for the argument array because the Java signature is ()V. No KeepAlive
			// is needed, since no argument wrappers are involved.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onInterstitialActivityDestroyed.()V", this, null);
		}

		/// <summary>
		/// Same per-callback delegate cache, applied to onInterstitialDismissed.
		/// </summary>
		static Delegate? cb_onInterstitialDismissed_Lcom_facebook_ads_Ad_;
		static Delegate GetOnInterstitialDismissed_Lcom_facebook_ads_Ad_Handler ()
		{
			if (cb_onInterstitialDismissed_Lcom_facebook_ads_Ad_ == null)
				cb_onInterstitialDismissed_Lcom_facebook_ads_Ad_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnInterstitialDismissed_Lcom_facebook_ads_Ad_));
			return cb_onInterstitialDismissed_Lcom_facebook_ads_Ad_;
		}

		static void n_OnInterstitialDismissed_Lcom_facebook_ads_Ad_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ad)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbInterstitialAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var ad = global::Java.Lang.Object.GetObject<global::Com.Facebook.Ads.IAd> (native_ad, JniHandleOwnership.DoNotTransfer);
			__this.OnInterstitialDismissed (ad);
		}

		[Register ("onInterstitialDismissed", "(Lcom/facebook/ads/Ad;)V", "GetOnInterstitialDismissed_Lcom_facebook_ads_Ad_Handler")]
		public virtual unsafe void OnInterstitialDismissed (global::Com.Facebook.Ads.IAd? ad)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((ad == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ad).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onInterstitialDismissed.(Lcom/facebook/ads/Ad;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (ad);
			}
		}

		/// <summary>
		/// Same per-callback delegate cache, applied to onInterstitialDisplayed.
		/// </summary>
		static Delegate? cb_onInterstitialDisplayed_Lcom_facebook_ads_Ad_;
		static Delegate GetOnInterstitialDisplayed_Lcom_facebook_ads_Ad_Handler ()
		{
			if (cb_onInterstitialDisplayed_Lcom_facebook_ads_Ad_ == null)
				cb_onInterstitialDisplayed_Lcom_facebook_ads_Ad_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnInterstitialDisplayed_Lcom_facebook_ads_Ad_));
			return cb_onInterstitialDisplayed_Lcom_facebook_ads_Ad_;
		}

		static void n_OnInterstitialDisplayed_Lcom_facebook_ads_Ad_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ad)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbInterstitialAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var ad = global::Java.Lang.Object.GetObject<global::Com.Facebook.Ads.IAd> (native_ad, JniHandleOwnership.DoNotTransfer);
			__this.OnInterstitialDisplayed (ad);
		}

		[Register ("onInterstitialDisplayed", "(Lcom/facebook/ads/Ad;)V", "GetOnInterstitialDisplayed_Lcom_facebook_ads_Ad_Handler")]
		public virtual unsafe void OnInterstitialDisplayed (global::Com.Facebook.Ads.IAd? ad)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((ad == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ad).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onInterstitialDisplayed.(Lcom/facebook/ads/Ad;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (ad);
			}
		}

		/// <summary>
		/// Same per-callback delegate cache, applied to onLoggingImpression.
		/// </summary>
		static Delegate? cb_onLoggingImpression_Lcom_facebook_ads_Ad_;
		static Delegate GetOnLoggingImpression_Lcom_facebook_ads_Ad_Handler ()
		{
			if (cb_onLoggingImpression_Lcom_facebook_ads_Ad_ == null)
				cb_onLoggingImpression_Lcom_facebook_ads_Ad_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnLoggingImpression_Lcom_facebook_ads_Ad_));
			return cb_onLoggingImpression_Lcom_facebook_ads_Ad_;
		}

		static void n_OnLoggingImpression_Lcom_facebook_ads_Ad_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ad)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbInterstitialAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var ad = global::Java.Lang.Object.GetObject<global::Com.Facebook.Ads.IAd> (native_ad, JniHandleOwnership.DoNotTransfer);
			__this.OnLoggingImpression (ad);
		}

		/// <summary>
		/// Forwards the impression callback to Java with the same null-to-zero handle rule as the
		/// other single-ad callbacks.
		/// </summary>
		[Register ("onLoggingImpression", "(Lcom/facebook/ads/Ad;)V", "GetOnLoggingImpression_Lcom_facebook_ads_Ad_Handler")]
		public virtual unsafe void OnLoggingImpression (global::Com.Facebook.Ads.IAd? ad)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((ad == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ad).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onLoggingImpression.(Lcom/facebook/ads/Ad;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (ad);
			}
		}

		/// <summary>
		/// The three rewarded-ad callbacks that follow take no arguments and share the
		/// receiver-only pattern used by onInterstitialActivityDestroyed.
		/// </summary>
		static Delegate? cb_onRewardedAdCompleted;
		static Delegate GetOnRewardedAdCompletedHandler ()
		{
			if (cb_onRewardedAdCompleted == null)
				cb_onRewardedAdCompleted = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnRewardedAdCompleted));
			return cb_onRewardedAdCompleted;
		}

		static void n_OnRewardedAdCompleted (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbInterstitialAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnRewardedAdCompleted ();
		}

		[Register ("onRewardedAdCompleted", "()V", "GetOnRewardedAdCompletedHandler")]
		public virtual unsafe void OnRewardedAdCompleted ()
		{
			// Invokes the Java method with no arguments. Non-virtual dispatch still applies when
			// the instance is a managed subclass.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onRewardedAdCompleted.()V", this, null);
		}

		static Delegate? cb_onRewardedAdServerFailed;
		static Delegate GetOnRewardedAdServerFailedHandler ()
		{
			if (cb_onRewardedAdServerFailed == null)
				cb_onRewardedAdServerFailed = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnRewardedAdServerFailed));
			return cb_onRewardedAdServerFailed;
		}

		static void n_OnRewardedAdServerFailed (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbInterstitialAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnRewardedAdServerFailed ();
		}

		[Register ("onRewardedAdServerFailed", "()V", "GetOnRewardedAdServerFailedHandler")]
		public virtual unsafe void OnRewardedAdServerFailed ()
		{
			// Forwards the server-failure notification to Java with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onRewardedAdServerFailed.()V", this, null);
		}

		static Delegate? cb_onRewardedAdServerSucceeded;
		static Delegate GetOnRewardedAdServerSucceededHandler ()
		{
			if (cb_onRewardedAdServerSucceeded == null)
				cb_onRewardedAdServerSucceeded = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnRewardedAdServerSucceeded));
			return cb_onRewardedAdServerSucceeded;
		}

		static void n_OnRewardedAdServerSucceeded (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbInterstitialAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnRewardedAdServerSucceeded ();
		}

		[Register ("onRewardedAdServerSucceeded", "()V", "GetOnRewardedAdServerSucceededHandler")]
		public virtual unsafe void OnRewardedAdServerSucceeded ()
		{
			// Forwards the server-success notification to Java with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onRewardedAdServerSucceeded.()V", this, null);
		}

		/// <summary>
		/// Delegate for render, registered only when a managed subclass overrides Render.
		/// </summary>
		static Delegate? cb_render;
		static Delegate GetRenderHandler ()
		{
			if (cb_render == null)
				cb_render = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_Render));
			return cb_render;
		}

		static void n_Render (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbInterstitialAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Render ();
		}

		/// <summary>
		/// Invokes the Java render method. The result is reported only through whatever callbacks
		/// the Java implementation makes, not through a return value.
		/// </summary>
		[Register ("render", "()V", "GetRenderHandler")]
		public virtual unsafe void Render ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("render.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for showAd. It uses the one-object marshal signature because showAd
		/// takes a Context.
		/// </summary>
		static Delegate? cb_showAd_Landroid_content_Context_;
		static Delegate GetShowAd_Landroid_content_Context_Handler ()
		{
			if (cb_showAd_Landroid_content_Context_ == null)
				cb_showAd_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_ShowAd_Landroid_content_Context_));
			return cb_showAd_Landroid_content_Context_;
		}

		static void n_ShowAd_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbInterstitialAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Context is resolved to an existing managed peer or a fresh wrapper. If Java
			// passes null, the override receives null.
			var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			__this.ShowAd (context);
		}

		/// <summary>
		/// Shows the ad by forwarding the given Context to the Java showAd. A null context is
		/// passed through to Java unchanged, as null.
		/// </summary>
		[Register ("showAd", "(Landroid/content/Context;)V", "GetShowAd_Landroid_content_Context_Handler")]
		public virtual unsafe void ShowAd (global::Android.Content.Context? context)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("showAd.(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps the Context wrapper alive until the Java call has returned, so its
				// reference stays valid for the whole call.
				global::System.GC.KeepAlive (context);
			}
		}
	}
}
