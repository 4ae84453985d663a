/*
 * Binds a Java native ad mapper class to .NET so managed code can create it, call render and
 * trackViews, and override both. Outgoing calls go through the shared JniPeerMembers table and are
 * looked up by JNI name and signature. Calls coming from Java land in the static n_ methods, which
 * find the managed wrapper and dispatch to the virtual method, so managed overrides run. The
 * handler delegates for those callbacks are created on first request and kept in static fields.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Views;
using Java.Interop;

namespace Com.Google.Ads.Mediation.Facebook.Rtb
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.ads.mediation.facebook.rtb']/class[@name='FacebookRtbNativeAd']"
	[global::Android.Runtime.Register ("com/google/ads/mediation/facebook/rtb/FacebookRtbNativeAd", DoNotGenerateAcw=true)]
	public class FacebookRtbNativeAd : global::Com.Google.Android.Gms.Ads.Mediation.UnifiedNativeAdMapper {
		/// <summary>
		/// Holds the delegate for n_Render; it stays null until GetRenderHandler first runs.
		/// </summary>
		static Delegate? cb_render;

		/// <summary>
		/// Lookup table for the Java class; the class handle, the constructor and both methods are
		/// resolved through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/mediation/facebook/rtb/FacebookRtbNativeAd", typeof (FacebookRtbNativeAd));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get {
				return class_ref;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this wrapper takes over the given
		/// reference.
		/// </summary>
		protected FacebookRtbNativeAd (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.ads.mediation.facebook.rtb']/class[@name='FacebookRtbNativeAd']/constructor[@name='FacebookRtbNativeAd' and count(parameter)=2 and parameter[1][@type='com.google.android.gms.ads.mediation.MediationNativeAdConfiguration'] and parameter[2][@type='com.google.android.gms.ads.mediation.MediationAdLoadCallback']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/google/android/gms/ads/mediation/MediationNativeAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", "")]
		public unsafe FacebookRtbNativeAd (global::Com.Google.Android.Gms.Ads.Mediation.MediationNativeAdConfiguration adConfiguration, global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback callback) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java object is already bound to this wrapper, so no second
			// one is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				const string __id = "(Lcom/google/android/gms/ads/mediation/MediationNativeAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V";
				// Null managed arguments are passed to Java as null references.
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((adConfiguration == null) ? IntPtr.Zero : ((global::Java.Lang.Object) adConfiguration).Handle);
				__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Passing the runtime type rather than this class lets a managed subclass be
				// created as its matching Java type.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// The handle is set before FinishCreateInstance, so the wrapper already refers to
				// the new Java object when creation completes.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Only raw handles went to Java, so the managed arguments are kept reachable until
				// the call has returned or thrown.
				GC.KeepAlive (adConfiguration);
				GC.KeepAlive (callback);
			}
		}

		static Delegate GetRenderHandler ()
		{
			// The delegate is built once and then reused; the Register attribute on Render names
			// this method as its handler.
			if (cb_render == null)
				cb_render = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Render);
			return cb_render;
		}

		/// <summary>
		/// Runs when Java calls render on a managed peer; it gets the wrapper without taking the
		/// reference and calls the virtual Render, so an override is used.
		/// </summary>
		static void n_Render (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbNativeAd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbNativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Render ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook.rtb']/class[@name='FacebookRtbNativeAd']/method[@name='render' and count(parameter)=0]"
		[global::Android.Runtime.Register ("render", "()V", "GetRenderHandler")]
		public virtual unsafe void Render ()
		{
			const string __id = "render.()V";
			// Calls render virtually on the Java object, looked up by the key "render.()V".
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Holds the delegate for the trackViews callback; it stays null until its handler getter
		/// first runs.
		/// </summary>
		static Delegate? cb_trackViews_Landroid_view_View_Ljava_util_Map_Ljava_util_Map_;

		static Delegate GetTrackViews_Landroid_view_View_Ljava_util_Map_Ljava_util_Map_Handler ()
		{
			if (cb_trackViews_Landroid_view_View_Ljava_util_Map_Ljava_util_Map_ == null)
				cb_trackViews_Landroid_view_View_Ljava_util_Map_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_TrackViews_Landroid_view_View_Ljava_util_Map_Ljava_util_Map_);
			return cb_trackViews_Landroid_view_View_Ljava_util_Map_Ljava_util_Map_;
		}

		static void n_TrackViews_Landroid_view_View_Ljava_util_Map_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_view, IntPtr native_clickableAssetViews, IntPtr native_nonClickableAssetViews)
		{
			global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbNativeAd __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.Rtb.FacebookRtbNativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Each Java argument is wrapped without taking ownership: the view as a View and both
			// maps as Java-backed dictionaries.
			global::Android.Views.View? view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IDictionary<string, global::Android.Views.View>? clickableAssetViews = global::Android.Runtime.JavaDictionary<string, global::Android.Views.View>.FromJniHandle (native_clickableAssetViews, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IDictionary<string, global::Android.Views.View>? nonClickableAssetViews = global::Android.Runtime.JavaDictionary<string, global::Android.Views.View>.FromJniHandle (native_nonClickableAssetViews, JniHandleOwnership.DoNotTransfer);
			// The null-forgiving operators only silence warnings; a null handle still arrives as
			// null.
			__this.TrackViews (view!, clickableAssetViews!, nonClickableAssetViews!);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook.rtb']/class[@name='FacebookRtbNativeAd']/method[@name='trackViews' and count(parameter)=3 and parameter[1][@type='android.view.View'] and parameter[2][@type='java.util.Map'] and parameter[3][@type='java.util.Map']]"
		[global::Android.Runtime.Register ("trackViews", "(Landroid/view/View;Ljava/util/Map;Ljava/util/Map;)V", "GetTrackViews_Landroid_view_View_Ljava_util_Map_Ljava_util_Map_Handler")]
		public virtual unsafe void TrackViews (global::Android.Views.View view, global::System.Collections.Generic.IDictionary<string, global::Android.Views.View>? clickableAssetViews, global::System.Collections.Generic.IDictionary<string, global::Android.Views.View>? nonClickableAssetViews)
		{
			const string __id = "trackViews.(Landroid/view/View;Ljava/util/Map;Ljava/util/Map;)V";
			// Both dictionaries become local JNI references to Java maps, owned by this method.
			IntPtr native_clickableAssetViews = JavaDictionary<string, global::Android.Views.View>.ToLocalJniHandle (clickableAssetViews);
			IntPtr native_nonClickableAssetViews = JavaDictionary<string, global::Android.Views.View>.ToLocalJniHandle (nonClickableAssetViews);
			try {
				var __args = stackalloc JniArgumentValue [3];
				// A null view is passed to Java as a null reference.
				__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				__args [1] = new JniArgumentValue (native_clickableAssetViews);
				__args [2] = new JniArgumentValue (native_nonClickableAssetViews);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// These deletes run in finally, so the local references created above are released
				// even when the Java call throws.
				JNIEnv.DeleteLocalRef (native_clickableAssetViews);
				JNIEnv.DeleteLocalRef (native_nonClickableAssetViews);
				GC.KeepAlive (view);
				GC.KeepAlive (clickableAssetViews);
				GC.KeepAlive (nonClickableAssetViews);
			}
		}
	}
}
