/*
 * Binds a Java banner-ad class to managed code through JNI. Managed calls such as Render, View and
 * the four ad listener methods are forwarded to the Java object by name and JNI signature. The
 * static n_ methods run the other way, letting Java invoke those members so that overrides in
 * managed subclasses take effect. One static _members instance, keyed by the Java class name,
 * supplies the class handle, the managed peer type and every method invocation. The constructor
 * creates the Java peer. The handler getters lazily build and cache the delegates for the
 * Java-to-managed path.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Ads.Mediation.Facebook.Rtb
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.ads.mediation.facebook.rtb']/class[@name='FacebookRtbBannerAd']"
	[global::Android.Runtime.Register ("com/google/ads/mediation/facebook/rtb/FacebookRtbBannerAd", DoNotGenerateAcw=true)]
	public class FacebookRtbBannerAd : global::Java.Lang.Object, global::Com.Facebook.Ads.IAdListener, global::Com.Google.Android.Gms.Ads.Mediation.IMediationBannerAd {


		/// <summary>
		/// Returns the JNI class handle resolved by _members, the same value ThresholdClass
		/// returns.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Every class handle and method call in this file goes through this one instance, so its
		/// Java type name and the one in the Register attribute above must name the same Java
		/// class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/mediation/facebook/rtb/FacebookRtbBannerAd", typeof (FacebookRtbBannerAd));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Hands the shared _members to the base Java.Lang.Object, so its own lookups use this
			// class's Java type.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Taken from the same _members as ThresholdType, so the Java class handle and the
			// managed type reported to the base class stay paired.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference instead of creating a new Java object; transfer says
		/// whether this wrapper takes over ownership of that reference.
		/// </summary>
		protected FacebookRtbBannerAd (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.ads.mediation.facebook.rtb']/class[@name='FacebookRtbBannerAd']/constructor[@name='FacebookRtbBannerAd' and count(parameter)=2 and parameter[1][@type='com.google.android.gms.ads.mediation.MediationBannerAdConfiguration'] and parameter[2][@type='com.google.android.gms.ads.mediation.MediationAdLoadCallback']]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "(Lcom/google/android/gms/ads/mediation/MediationBannerAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", "")]
		public unsafe FacebookRtbBannerAd (global::Com.Google.Android.Gms.Ads.Mediation.MediationBannerAdConfiguration? adConfiguration, global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback? callback)
			: base (
				global::System.IntPtr.Zero,
				global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java peer is already bound to this object, so no second
			// Java instance is created.
			if (Handle != global::System.IntPtr.Zero)
				return;

			try {
				// A null argument is passed as IntPtr.Zero, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((adConfiguration == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) adConfiguration).Handle);
				__args [1] = new JniArgumentValue ((callback == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// GetType() passes the runtime type, so a managed subclass gets its own matching
				// Java type. SetHandle runs before FinishCreateInstance so this object is already
				// bound to its Java peer when the Java constructor runs.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/google/android/gms/ads/mediation/MediationBannerAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/google/android/gms/ads/mediation/MediationBannerAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", this, __args);
			} finally {
				// Keeps both managed wrappers reachable until the raw handles copied into __args
				// have been used, so they cannot be collected mid-call.
				global::System.GC.KeepAlive (adConfiguration);
				global::System.GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Cached delegate for the Java getView callback; null until GetGetViewHandler first runs.
		/// </summary>
		static Delegate? cb_getView;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on View; called to obtain the delegate that binds Java
		/// getView to n_GetView, building it only on first use.
		/// </summary>
		static Delegate GetGetViewHandler ()
		{
			if (cb_getView is null)
				cb_getView = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetView);
			return cb_getView;
		}

		/// <summary>
		/// Entry point from Java: finds the managed object for native__this, reads its virtual View
		/// property, which a managed subclass may override, and returns the result as a local JNI
		/// handle.
		/// </summary>
		static IntPtr n_GetView (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbBannerAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.View);
		}
#pragma warning restore 0169

		public virtual unsafe global::Android.Views.View? View {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook.rtb']/class[@name='FacebookRtbBannerAd']/method[@name='getView' and count(parameter)=0]"
			[Register ("getView", "()Landroid/view/View;", "GetGetViewHandler")]
			get {
				// Calls Java getView with virtual dispatch and wraps the returned local reference,
				// taking ownership of it through TransferLocalRef; a null Java result gives a null
				// View.
				return global::Java.Lang.Object.GetObject<global::Android.Views.View> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getView.()Landroid/view/View;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate binding Java onAdClicked to n_OnAdClicked_Lcom_facebook_ads_Ad_; null
		/// until first requested.
		/// </summary>
		static Delegate? cb_onAdClicked_Lcom_facebook_ads_Ad_;
#pragma warning disable 0169
		static Delegate GetOnAdClicked_Lcom_facebook_ads_Ad_Handler ()
		{
			if (cb_onAdClicked_Lcom_facebook_ads_Ad_ is null)
				cb_onAdClicked_Lcom_facebook_ads_Ad_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdClicked_Lcom_facebook_ads_Ad_);
			return cb_onAdClicked_Lcom_facebook_ads_Ad_;
		}

		static void n_OnAdClicked_Lcom_facebook_ads_Ad_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ad)
		{
			// The ! only silences nullable warnings; p0 on the next line is still null whenever
			// Java passes a null ad.
			global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbBannerAd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbBannerAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Facebook.Ads.IAd? p0 = global::Java.Lang.Object.GetObject<global::Com.Facebook.Ads.IAd> (native_ad, JniHandleOwnership.DoNotTransfer)!;
			// Virtual call, so an override in a managed subclass receives the click.
			__this.OnAdClicked (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook.rtb']/class[@name='FacebookRtbBannerAd']/method[@name='onAdClicked' and count(parameter)=1 and parameter[1][@type='com.facebook.ads.Ad']]"
		[Register ("onAdClicked", "(Lcom/facebook/ads/Ad;)V", "GetOnAdClicked_Lcom_facebook_ads_Ad_Handler")]
		public virtual unsafe void OnAdClicked (global::Com.Facebook.Ads.IAd? ad)
		{
			// Method name plus JNI signature; _members uses this pair to find the Java method ID.
			const string __id = "onAdClicked.(Lcom/facebook/ads/Ad;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((ad == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) ad).Handle);
				// Virtual dispatch, so a Java override of onAdClicked runs instead of the base
				// method.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Holds ad alive until the Java call that uses its raw handle has returned.
				global::System.GC.KeepAlive (ad);
			}
		}

		/// <summary>
		/// Cached delegate binding Java onAdLoaded to its managed entry point; built on the first
		/// handler request.
		/// </summary>
		static Delegate? cb_onAdLoaded_Lcom_facebook_ads_Ad_;
#pragma warning disable 0169
		static Delegate GetOnAdLoaded_Lcom_facebook_ads_Ad_Handler ()
		{
			if (cb_onAdLoaded_Lcom_facebook_ads_Ad_ is null)
				cb_onAdLoaded_Lcom_facebook_ads_Ad_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdLoaded_Lcom_facebook_ads_Ad_);
			return cb_onAdLoaded_Lcom_facebook_ads_Ad_;
		}

		static void n_OnAdLoaded_Lcom_facebook_ads_Ad_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ad)
		{
			// Resolves the managed wrapper for the Java object Java called onAdLoaded on.
			global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbBannerAd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbBannerAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Facebook.Ads.IAd? p0 = global::Java.Lang.Object.GetObject<global::Com.Facebook.Ads.IAd> (native_ad, JniHandleOwnership.DoNotTransfer)!;
			// Virtual call, so an override in a managed subclass receives the loaded ad.
			__this.OnAdLoaded (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook.rtb']/class[@name='FacebookRtbBannerAd']/method[@name='onAdLoaded' and count(parameter)=1 and parameter[1][@type='com.facebook.ads.Ad']]"
		[Register ("onAdLoaded", "(Lcom/facebook/ads/Ad;)V", "GetOnAdLoaded_Lcom_facebook_ads_Ad_Handler")]
		public virtual unsafe void OnAdLoaded (global::Com.Facebook.Ads.IAd? ad)
		{
			// Method name plus JNI signature, used by _members to find the Java method.
			const string __id = "onAdLoaded.(Lcom/facebook/ads/Ad;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((ad == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) ad).Handle);
				// Forwards to Java onAdLoaded with virtual dispatch; a null ad reaches Java as
				// null.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (ad);
			}
		}

		/// <summary>
		/// Cached delegate for Java onError, which takes two objects and so uses the two-argument
		/// marshal signature.
		/// </summary>
		static Delegate? cb_onError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_;
#pragma warning disable 0169
		static Delegate GetOnError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_Handler ()
		{
			if (cb_onError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_ is null)
				cb_onError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_);
			return cb_onError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_;
		}

		/// <summary>
		/// Converts both incoming handles before dispatch; either one can be zero, giving a null
		/// parameter.
		/// </summary>
		static void n_OnError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ad, IntPtr native_adError)
		{
			global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbBannerAd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbBannerAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Facebook.Ads.IAd? p0 = global::Java.Lang.Object.GetObject<global::Com.Facebook.Ads.IAd> (native_ad, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Facebook.Ads.AdError? p1 = global::Java.Lang.Object.GetObject<global::Com.Facebook.Ads.AdError> (native_adError, JniHandleOwnership.DoNotTransfer)!;
			// Virtual call, so an override in a managed subclass receives both the ad and its
			// error.
			__this.OnError (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook.rtb']/class[@name='FacebookRtbBannerAd']/method[@name='onError' and count(parameter)=2 and parameter[1][@type='com.facebook.ads.Ad'] and parameter[2][@type='com.facebook.ads.AdError']]"
		[Register ("onError", "(Lcom/facebook/ads/Ad;Lcom/facebook/ads/AdError;)V", "GetOnError_Lcom_facebook_ads_Ad_Lcom_facebook_ads_AdError_Handler")]
		public virtual unsafe void OnError (global::Com.Facebook.Ads.IAd? ad, global::Com.Facebook.Ads.AdError? adError)
		{
			// Method name plus JNI signature of the two-argument onError method.
			const string __id = "onError.(Lcom/facebook/ads/Ad;Lcom/facebook/ads/AdError;)V";
			try {
				// Two slots, one for each argument, filled in parameter order to match the
				// signature in __id.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((ad == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) ad).Handle);
				__args [1] = new JniArgumentValue ((adError == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) adError).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (ad);
				// Both wrappers stay reachable until Java has finished reading their handles.
				global::System.GC.KeepAlive (adError);
			}
		}

		/// <summary>
		/// Cached delegate binding Java onLoggingImpression to its managed entry point.
		/// </summary>
		static Delegate? cb_onLoggingImpression_Lcom_facebook_ads_Ad_;
#pragma warning disable 0169
		static Delegate GetOnLoggingImpression_Lcom_facebook_ads_Ad_Handler ()
		{
			if (cb_onLoggingImpression_Lcom_facebook_ads_Ad_ is null)
				cb_onLoggingImpression_Lcom_facebook_ads_Ad_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnLoggingImpression_Lcom_facebook_ads_Ad_);
			return cb_onLoggingImpression_Lcom_facebook_ads_Ad_;
		}

		static void n_OnLoggingImpression_Lcom_facebook_ads_Ad_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ad)
		{
			global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbBannerAd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbBannerAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Facebook.Ads.IAd? p0 = global::Java.Lang.Object.GetObject<global::Com.Facebook.Ads.IAd> (native_ad, JniHandleOwnership.DoNotTransfer)!;
			// Virtual call, so an override in a managed subclass receives the impression event.
			__this.OnLoggingImpression (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook.rtb']/class[@name='FacebookRtbBannerAd']/method[@name='onLoggingImpression' and count(parameter)=1 and parameter[1][@type='com.facebook.ads.Ad']]"
		[Register ("onLoggingImpression", "(Lcom/facebook/ads/Ad;)V", "GetOnLoggingImpression_Lcom_facebook_ads_Ad_Handler")]
		public virtual unsafe void OnLoggingImpression (global::Com.Facebook.Ads.IAd? ad)
		{
			// Method name plus JNI signature for onLoggingImpression.
			const string __id = "onLoggingImpression.(Lcom/facebook/ads/Ad;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((ad == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) ad).Handle);
				// Virtual dispatch to Java; the argument array holds the single ad handle, or zero
				// for null.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (ad);
			}
		}

		/// <summary>
		/// Cached delegate for Java render, which takes no arguments beyond the instance.
		/// </summary>
		static Delegate? cb_render;
#pragma warning disable 0169
		static Delegate GetRenderHandler ()
		{
			if (cb_render is null)
				cb_render = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Render);
			return cb_render;
		}

		/// <summary>
		/// Java-to-managed entry for render; only the instance handle arrives, so there are no
		/// parameters to convert.
		/// </summary>
		static void n_Render (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbBannerAd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbBannerAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Render ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook.rtb']/class[@name='FacebookRtbBannerAd']/method[@name='render' and count(parameter)=0]"
		[Register ("render", "()V", "GetRenderHandler")]
		public virtual unsafe void Render ()
		{
			const string __id = "render.()V";
			// Passes null for the argument array because render takes no parameters, so there is
			// nothing to pin with KeepAlive.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

	}
}
