/*
 * Exposes a Java ad-mediation adapter class to managed code. Each managed member looks up the
 * matching Java field or method by its JNI name and signature through the shared static _members
 * table, calls it, wraps any returned reference and keeps argument wrappers alive until the call
 * ends. Overridable members come in pairs: a managed override that calls into Java, and a static
 * n_ callback with a lazily cached delegate through which Java reaches a managed override in a
 * subclass. The class also publishes eleven error codes covering every value from 101 to 111, two
 * error-domain strings and four key strings as constants, which C# copies into calling assemblies
 * at compile time. The nested invoker wraps any Java object implementing the AdapterError
 * interface. It checks the object's type on construction, holds a global reference to the object's
 * runtime class until Dispose, and caches method IDs per instance.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Ads.Mediation.Facebook {

	[global::Android.Runtime.Register ("com/google/ads/mediation/facebook/FacebookMediationAdapter", DoNotGenerateAcw=true)]
	public partial class FacebookMediationAdapter : global::Com.Google.Android.Gms.Ads.Mediation.Rtb.RtbAdapter {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/field[@name='ERROR_ADVIEW_CONSTRUCTOR_EXCEPTION']"
		[Register ("ERROR_ADVIEW_CONSTRUCTOR_EXCEPTION")]
		public const int ErrorAdviewConstructorException = (int) 111;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/field[@name='ERROR_BANNER_SIZE_MISMATCH']"
		[Register ("ERROR_BANNER_SIZE_MISMATCH")]
		public const int ErrorBannerSizeMismatch = (int) 102;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/field[@name='ERROR_CREATE_NATIVE_AD_FROM_BID_PAYLOAD']"
		[Register ("ERROR_CREATE_NATIVE_AD_FROM_BID_PAYLOAD")]
		public const int ErrorCreateNativeAdFromBidPayload = (int) 109;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/field[@name='ERROR_DOMAIN']"
		[Register ("ERROR_DOMAIN")]
		public const string ErrorDomain = (string) "com.google.ads.mediation.facebook";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/field[@name='ERROR_FACEBOOK_INITIALIZATION']"
		[Register ("ERROR_FACEBOOK_INITIALIZATION")]
		public const int ErrorFacebookInitialization = (int) 104;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/field[@name='ERROR_FAILED_TO_PRESENT_AD']"
		[Register ("ERROR_FAILED_TO_PRESENT_AD")]
		public const int ErrorFailedToPresentAd = (int) 110;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/field[@name='ERROR_INVALID_SERVER_PARAMETERS']"
		[Register ("ERROR_INVALID_SERVER_PARAMETERS")]
		public const int ErrorInvalidServerParameters = (int) 101;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/field[@name='ERROR_MAPPING_NATIVE_ASSETS']"
		[Register ("ERROR_MAPPING_NATIVE_ASSETS")]
		public const int ErrorMappingNativeAssets = (int) 108;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/field[@name='ERROR_NULL_CONTEXT']"
		[Register ("ERROR_NULL_CONTEXT")]
		public const int ErrorNullContext = (int) 107;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/field[@name='ERROR_REQUIRES_ACTIVITY_CONTEXT']"
		[Register ("ERROR_REQUIRES_ACTIVITY_CONTEXT")]
		public const int ErrorRequiresActivityContext = (int) 103;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/field[@name='ERROR_REQUIRES_UNIFIED_NATIVE_ADS']"
		[Register ("ERROR_REQUIRES_UNIFIED_NATIVE_ADS")]
		public const int ErrorRequiresUnifiedNativeAds = (int) 105;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/field[@name='ERROR_WRONG_NATIVE_TYPE']"
		[Register ("ERROR_WRONG_NATIVE_TYPE")]
		public const int ErrorWrongNativeType = (int) 106;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/field[@name='FACEBOOK_SDK_ERROR_DOMAIN']"
		[Register ("FACEBOOK_SDK_ERROR_DOMAIN")]
		public const string FacebookSdkErrorDomain = (string) "com.facebook.ads";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/field[@name='KEY_ID']"
		[Register ("KEY_ID")]
		public const string KeyId = (string) "id";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/field[@name='KEY_SOCIAL_CONTEXT_ASSET']"
		[Register ("KEY_SOCIAL_CONTEXT_ASSET")]
		public const string KeySocialContextAsset = (string) "social_context";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/field[@name='PLACEMENT_PARAMETER']"
		[Register ("PLACEMENT_PARAMETER")]
		public const string PlacementParameter = (string) "pubid";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/field[@name='RTB_PLACEMENT_PARAMETER']"
		[Register ("RTB_PLACEMENT_PARAMETER")]
		public const string RtbPlacementParameter = (string) "placement_id";

		/// <summary>
		/// Reads the Java static TAG field on every access instead of caching it, so each call
		/// crosses JNI and produces a new managed string.
		/// </summary>
		[Register ("TAG")]
		public static string Tag {
			get {
				unsafe {
					// The key joins the Java field name and its JNI type descriptor with a dot.
					// _members resolves the field ID from it, so a mismatch with the Java field
					// fails only at run time, when the lookup runs.
					const string __id = "TAG.Ljava/lang/String;";
					// The value arrives as a JNI local reference. It must be released, and the
					// next line takes over that duty.
					var __v = _members.StaticFields.GetObjectValue (__id);
					// TransferLocalRef lets GetString delete the local reference after copying the
					// characters. The trailing ! only silences the nullable warning and does not
					// check the value.
					return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}
		}

		/// <summary>
		/// Binds this managed type to the Java class by its JNI name. Every field read, method call
		/// and instance creation in the outer class goes through this one table, which keeps the
		/// class reference and the member IDs it has looked up.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/mediation/facebook/FacebookMediationAdapter", typeof (FacebookMediationAdapter));

		/// <summary>
		/// Raw JNI handle of the Java class for use inside the assembly. It returns the same handle
		/// as ThresholdClass.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Overriding this makes the base Java.Lang.Object machinery resolve members against this
		/// class's table rather than the RtbAdapter one.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this class's Java class handle to the base object machinery, which needs the
		/// most-derived bound class rather than the base adapter's.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Pairs with ThresholdClass: the managed type whose members _members describes.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one. transfer decides ownership of the
		/// passed reference: TransferLocalRef makes the wrapper keep its own global reference and
		/// delete the local one, while DoNotTransfer leaves the caller's reference untouched.
		/// </summary>
		protected FacebookMediationAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/constructor[@name='FacebookMediationAdapter' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe FacebookMediationAdapter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor was given a null handle, so Handle is normally still zero here.
			// It is already set when the Java object came into existence first and the runtime is
			// running this constructor to attach the managed peer. Returning then avoids creating
			// a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() is passed so that for a managed subclass the Java object is created
				// from the subclass's own Java peer class, not the base Java class. The call
				// yields a local reference to the new object.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The handle must be set before FinishCreateInstance, because that step runs the
				// Java constructor against this object's handle. Ownership of the local reference
				// moves to this wrapper.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				// For a subclass peer this runs the no-argument Java constructor on the object
				// allocated above. For this exact type, StartCreateInstance already produced a
				// fully constructed object.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed getSDKVersionInfo path. It stays null until its
		/// handler method first runs.
		/// </summary>
		static Delegate? cb_getSDKVersionInfo;
#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in the Register attribute on SDKVersionInfo. The runtime calls it
		/// when registering native methods for a managed subclass. JNINativeWrapper.CreateDelegate
		/// wraps n_GetSDKVersionInfo so that a managed exception is caught and reported through the
		/// runtime instead of unwinding through Java frames.
		/// </summary>
		static Delegate GetGetSDKVersionInfoHandler ()
		{
			// The null check takes no lock. Two threads racing here could each build a delegate,
			// and the last assignment is the one kept.
			if (cb_getSDKVersionInfo == null)
				cb_getSDKVersionInfo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSDKVersionInfo);
			return cb_getSDKVersionInfo;
		}

		/// <summary>
		/// Java enters here when getSDKVersionInfo is called on an object whose managed peer
		/// overrides the property. native__this belongs to the JNI caller, so it is wrapped with
		/// DoNotTransfer, and the property value goes back to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetSDKVersionInfo (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives Java a fresh local reference of its own. The managed wrapper
			// keeps its own reference, and a null property value maps to a zero handle.
			return JNIEnv.ToLocalJniHandle ( __this.SDKVersionInfo);
		}
#pragma warning restore 0169

		public unsafe override global::Com.Google.Android.Gms.Ads.VersionInfo? SDKVersionInfo {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/method[@name='getSDKVersionInfo' and count(parameter)=0]"
			[Register ("getSDKVersionInfo", "()Lcom/google/android/gms/ads/VersionInfo;", "GetGetSDKVersionInfoHandler")]
			get {
				// Key is the Java method name plus its exact JNI signature. Changing either
				// without changing the Java side breaks the lookup at run time.
				const string __id = "getSDKVersionInfo.()Lcom/google/android/gms/ads/VersionInfo;";
				// Calls the Java getter on this object. _members chooses between virtual and
				// non-virtual dispatch from the instance's runtime type, and the result comes back
				// as a local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The wrapper takes over and deletes the local reference. A null Java result
				// yields null, which the nullable property type allows.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Gms.Ads.VersionInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to getVersionInfo. It is filled lazily by the handler
		/// below, the same way as for SDKVersionInfo.
		/// </summary>
		static Delegate? cb_getVersionInfo;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute on VersionInfo. It creates the wrapped
		/// delegate once and returns the cached one on later calls.
		/// </summary>
		static Delegate GetGetVersionInfoHandler ()
		{
			if (cb_getVersionInfo == null)
				cb_getVersionInfo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetVersionInfo);
			return cb_getVersionInfo;
		}

		/// <summary>
		/// Java-to-managed path for getVersionInfo: it finds the managed peer without taking
		/// ownership of native__this and returns the managed value as a new local reference.
		/// </summary>
		static IntPtr n_GetVersionInfo (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle ( __this.VersionInfo);
		}
#pragma warning restore 0169

		public unsafe override global::Com.Google.Android.Gms.Ads.VersionInfo? VersionInfo {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/method[@name='getVersionInfo' and count(parameter)=0]"
			[Register ("getVersionInfo", "()Lcom/google/android/gms/ads/VersionInfo;", "GetGetVersionInfoHandler")]
			get {
				// Same descriptor as SDKVersionInfo apart from the method name. Both return the
				// same Java VersionInfo type.
				const string __id = "getVersionInfo.()Lcom/google/android/gms/ads/VersionInfo;";
				// Virtual-or-non-virtual choice is made by _members, as for SDKVersionInfo.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// A null result from Java becomes null. Otherwise the local reference is owned and
				// later released by the returned wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Gms.Ads.VersionInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Holds the delegate for Java calls to collectSignals. The long name encodes the parameter
		/// types, so overloads with other types would get separate fields.
		/// </summary>
		static Delegate? cb_collectSignals_Lcom_google_android_gms_ads_mediation_rtb_RtbSignalData_Lcom_google_android_gms_ads_mediation_rtb_SignalCallbacks_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for CollectSignals. It builds the delegate once with the two-reference,
		/// void-returning marshal shape.
		/// </summary>
		static Delegate GetCollectSignals_Lcom_google_android_gms_ads_mediation_rtb_RtbSignalData_Lcom_google_android_gms_ads_mediation_rtb_SignalCallbacks_Handler ()
		{
			if (cb_collectSignals_Lcom_google_android_gms_ads_mediation_rtb_RtbSignalData_Lcom_google_android_gms_ads_mediation_rtb_SignalCallbacks_ == null)
				cb_collectSignals_Lcom_google_android_gms_ads_mediation_rtb_RtbSignalData_Lcom_google_android_gms_ads_mediation_rtb_SignalCallbacks_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_CollectSignals_Lcom_google_android_gms_ads_mediation_rtb_RtbSignalData_Lcom_google_android_gms_ads_mediation_rtb_SignalCallbacks_);
			return cb_collectSignals_Lcom_google_android_gms_ads_mediation_rtb_RtbSignalData_Lcom_google_android_gms_ads_mediation_rtb_SignalCallbacks_;
		}

		/// <summary>
		/// Java enters here when collectSignals is called on a peer whose managed type overrides
		/// it. Both arguments are wrapped without taking ownership, since the JNI caller owns them,
		/// and are then passed to the managed override.
		/// </summary>
		static void n_CollectSignals_Lcom_google_android_gms_ads_mediation_rtb_RtbSignalData_Lcom_google_android_gms_ads_mediation_rtb_SignalCallbacks_ (IntPtr jnienv, IntPtr native__this, IntPtr native_rtbSignalData, IntPtr native_signalCallbacks)
		{
			global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Google.Android.Gms.Ads.Mediation.Rtb.RtbSignalData? rtbSignalData = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Gms.Ads.Mediation.Rtb.RtbSignalData> (native_rtbSignalData, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Google.Android.Gms.Ads.Mediation.Rtb.ISignalCallbacks? signalCallbacks = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Gms.Ads.Mediation.Rtb.ISignalCallbacks> (native_signalCallbacks, JniHandleOwnership.DoNotTransfer)!;
			// The ! operators only silence nullability warnings. A null Java argument still
			// reaches the override as null.
			__this.CollectSignals (rtbSignalData!, signalCallbacks!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/method[@name='collectSignals' and count(parameter)=2 and parameter[1][@type='com.google.android.gms.ads.mediation.rtb.RtbSignalData'] and parameter[2][@type='com.google.android.gms.ads.mediation.rtb.SignalCallbacks']]"
		[Register ("collectSignals", "(Lcom/google/android/gms/ads/mediation/rtb/RtbSignalData;Lcom/google/android/gms/ads/mediation/rtb/SignalCallbacks;)V", "GetCollectSignals_Lcom_google_android_gms_ads_mediation_rtb_RtbSignalData_Lcom_google_android_gms_ads_mediation_rtb_SignalCallbacks_Handler")]
		public unsafe override void CollectSignals (global::Com.Google.Android.Gms.Ads.Mediation.Rtb.RtbSignalData rtbSignalData, global::Com.Google.Android.Gms.Ads.Mediation.Rtb.ISignalCallbacks signalCallbacks)
		{
			// The descriptor lists RtbSignalData then SignalCallbacks and a void return. The
			// argument slots below must follow that order.
			const string __id = "collectSignals.(Lcom/google/android/gms/ads/mediation/rtb/RtbSignalData;Lcom/google/android/gms/ads/mediation/rtb/SignalCallbacks;)V";
			try {
				// stackalloc places the two argument slots on the stack for this call only. The
				// slots hold raw handles taken from the wrappers, not the wrappers themselves.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (rtbSignalData);
				__args [1] = new JniArgumentValue (signalCallbacks);
				// A Java exception thrown by collectSignals surfaces here as a managed exception,
				// after which the finally block still runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The argument slots hold only raw handles, so these calls keep the managed
				// wrappers reachable until the Java call returns. Without them, a collection
				// during the call could release references the call is still using.
				GC.KeepAlive (rtbSignalData);
				GC.KeepAlive (signalCallbacks);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/method[@name='getAdError' and count(parameter)=1 and parameter[1][@type='com.facebook.ads.AdError']]"
		[Register ("getAdError", "(Lcom/facebook/ads/AdError;)Lcom/google/android/gms/ads/AdError;", "")]
		public static unsafe global::Com.Google.Android.Gms.Ads.AdError? GetAdError (global::Com.Facebook.Ads.AdError? error)
		{
			// Static method key. It takes the Java AdError type from the com.facebook.ads package
			// and returns the AdError type from the Google ads package.
			const string __id = "getAdError.(Lcom/facebook/ads/AdError;)Lcom/google/android/gms/ads/AdError;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (error);
				// Static call on the Java class, so no instance is needed. Whatever conversion
				// takes place happens in the Java method, and this wrapper only marshals the
				// argument and the result.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Ownership of the returned local reference passes to the wrapper, and a null Java
				// result becomes null.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Gms.Ads.AdError> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the error wrapper alive until the static call has finished using its
				// handle.
				GC.KeepAlive (error);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/method[@name='getPlacementID' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
		[Register ("getPlacementID", "(Landroid/os/Bundle;)Ljava/lang/String;", "")]
		public static unsafe string? GetPlacementID (global::Android.OS.Bundle? serverParameters)
		{
			// Static method key. It takes an android.os.Bundle and returns a Java string.
			const string __id = "getPlacementID.(Landroid/os/Bundle;)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (serverParameters);
				// Passes the bundle handle to Java. Which entries of the bundle are read is
				// decided by the Java method.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetString copies the Java string into a managed string and deletes the local
				// reference. A null Java result becomes a null string.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Holds the bundle wrapper until the call returns, so its handle stays valid
				// throughout.
				GC.KeepAlive (serverParameters);
			}
		}

		/// <summary>
		/// Holds the delegate for Java calls to initialize with a Context, a completion callback
		/// and a List.
		/// </summary>
		static Delegate? cb_initialize_Landroid_content_Context_Lcom_google_android_gms_ads_mediation_InitializationCompleteCallback_Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for Initialize. It uses the three-reference, void-returning marshal shape
		/// matching that Java signature.
		/// </summary>
		static Delegate GetInitialize_Landroid_content_Context_Lcom_google_android_gms_ads_mediation_InitializationCompleteCallback_Ljava_util_List_Handler ()
		{
			if (cb_initialize_Landroid_content_Context_Lcom_google_android_gms_ads_mediation_InitializationCompleteCallback_Ljava_util_List_ == null)
				cb_initialize_Landroid_content_Context_Lcom_google_android_gms_ads_mediation_InitializationCompleteCallback_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_Initialize_Landroid_content_Context_Lcom_google_android_gms_ads_mediation_InitializationCompleteCallback_Ljava_util_List_);
			return cb_initialize_Landroid_content_Context_Lcom_google_android_gms_ads_mediation_InitializationCompleteCallback_Ljava_util_List_;
		}

		/// <summary>
		/// Java enters here when initialize runs on a peer whose managed type overrides it. The
		/// List argument is wrapped as a JavaList over the caller's Java list rather than copied
		/// into a managed collection.
		/// </summary>
		static void n_Initialize_Landroid_content_Context_Lcom_google_android_gms_ads_mediation_InitializationCompleteCallback_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_initializationCompleteCallback, IntPtr native_mediationConfigurations)
		{
			global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Google.Android.Gms.Ads.Mediation.IInitializationCompleteCallback? initializationCompleteCallback = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Gms.Ads.Mediation.IInitializationCompleteCallback> (native_initializationCompleteCallback, JniHandleOwnership.DoNotTransfer)!;
			// Because the list is a wrapper, reads by the managed override go through JNI to the
			// Java list supplied by the caller.
			global::System.Collections.Generic.IList<global::Com.Google.Android.Gms.Ads.Mediation.MediationConfiguration>? mediationConfigurations = global::Android.Runtime.JavaList<global::Com.Google.Android.Gms.Ads.Mediation.MediationConfiguration>.FromJniHandle (native_mediationConfigurations, JniHandleOwnership.DoNotTransfer)!;
			__this.Initialize (context!, initializationCompleteCallback!, mediationConfigurations!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/method[@name='initialize' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.google.android.gms.ads.mediation.InitializationCompleteCallback'] and parameter[3][@type='java.util.List&lt;com.google.android.gms.ads.mediation.MediationConfiguration&gt;']]"
		[Register ("initialize", "(Landroid/content/Context;Lcom/google/android/gms/ads/mediation/InitializationCompleteCallback;Ljava/util/List;)V", "GetInitialize_Landroid_content_Context_Lcom_google_android_gms_ads_mediation_InitializationCompleteCallback_Ljava_util_List_Handler")]
		public unsafe override void Initialize (global::Android.Content.Context? context, global::Com.Google.Android.Gms.Ads.Mediation.IInitializationCompleteCallback? initializationCompleteCallback, global::System.Collections.Generic.IList<global::Com.Google.Android.Gms.Ads.Mediation.MediationConfiguration>? mediationConfigurations)
		{
			// The List parameter appears as a raw java/util/List in the descriptor, because JNI
			// signatures carry no generic element type.
			const string __id = "initialize.(Landroid/content/Context;Lcom/google/android/gms/ads/mediation/InitializationCompleteCallback;Ljava/util/List;)V";
			// Made before the try block but released in finally. A JavaList passes through as a
			// new reference to the same Java list, while any other IList is copied into a new Java
			// list, so changes Java makes to that copy do not reach the managed list.
			var native_mediationConfigurations = JavaList<global::Com.Google.Android.Gms.Ads.Mediation.MediationConfiguration>.ToLocalJniHandle (mediationConfigurations);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context);
				__args [1] = new JniArgumentValue (initializationCompleteCallback);
				// The third slot carries the converted handle, not the managed list object.
				__args [2] = new JniArgumentValue (native_mediationConfigurations);
				// The context and callback go across as handles. The Java initialize decides when
				// and how the callback is invoked.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deletes the local list reference even when the call throws. The managed list is
				// also kept alive below, since for a JavaList this handle refers to that list's
				// own Java object.
				JNIEnv.DeleteLocalRef (native_mediationConfigurations);
				GC.KeepAlive (context);
				GC.KeepAlive (initializationCompleteCallback);
				GC.KeepAlive (mediationConfigurations);
			}
		}

		/// <summary>
		/// Holds the delegate for Java calls to loadRtbBannerAd.
		/// </summary>
		static Delegate? cb_loadRtbBannerAd_Lcom_google_android_gms_ads_mediation_MediationBannerAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for LoadRtbBannerAd. It creates the delegate on first registration and returns
		/// the same one afterwards.
		/// </summary>
		static Delegate GetLoadRtbBannerAd_Lcom_google_android_gms_ads_mediation_MediationBannerAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_Handler ()
		{
			if (cb_loadRtbBannerAd_Lcom_google_android_gms_ads_mediation_MediationBannerAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_ == null)
				cb_loadRtbBannerAd_Lcom_google_android_gms_ads_mediation_MediationBannerAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_LoadRtbBannerAd_Lcom_google_android_gms_ads_mediation_MediationBannerAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_);
			return cb_loadRtbBannerAd_Lcom_google_android_gms_ads_mediation_MediationBannerAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_;
		}

		/// <summary>
		/// Java-side loadRtbBannerAd reaches a managed override through here. The banner
		/// configuration and the load callback are wrapped without ownership and passed straight
		/// on.
		/// </summary>
		static void n_LoadRtbBannerAd_Lcom_google_android_gms_ads_mediation_MediationBannerAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_adConfiguration, IntPtr native_mediationAdLoadCallback)
		{
			global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Google.Android.Gms.Ads.Mediation.MediationBannerAdConfiguration? adConfiguration = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Gms.Ads.Mediation.MediationBannerAdConfiguration> (native_adConfiguration, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback? mediationAdLoadCallback = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback> (native_mediationAdLoadCallback, JniHandleOwnership.DoNotTransfer)!;
			__this.LoadRtbBannerAd (adConfiguration!, mediationAdLoadCallback!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/method[@name='loadRtbBannerAd' and count(parameter)=2 and parameter[1][@type='com.google.android.gms.ads.mediation.MediationBannerAdConfiguration'] and parameter[2][@type='com.google.android.gms.ads.mediation.MediationAdLoadCallback']]"
		[Register ("loadRtbBannerAd", "(Lcom/google/android/gms/ads/mediation/MediationBannerAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", "GetLoadRtbBannerAd_Lcom_google_android_gms_ads_mediation_MediationBannerAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_Handler")]
		public unsafe override void LoadRtbBannerAd (global::Com.Google.Android.Gms.Ads.Mediation.MediationBannerAdConfiguration? adConfiguration, global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback? mediationAdLoadCallback)
		{
			// The first parameter is the banner-specific configuration type, and the second is the
			// generic load callback shared by every load method in this class.
			const string __id = "loadRtbBannerAd.(Lcom/google/android/gms/ads/mediation/MediationBannerAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (adConfiguration);
				__args [1] = new JniArgumentValue (mediationAdLoadCallback);
				// The method returns nothing, so any outcome reaches the caller only through
				// mediationAdLoadCallback or a thrown exception.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps both wrappers reachable until the Java call has returned.
				GC.KeepAlive (adConfiguration);
				GC.KeepAlive (mediationAdLoadCallback);
			}
		}

		/// <summary>
		/// Holds the delegate for Java calls to loadRtbInterstitialAd.
		/// </summary>
		static Delegate? cb_loadRtbInterstitialAd_Lcom_google_android_gms_ads_mediation_MediationInterstitialAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for LoadRtbInterstitialAd. It follows the same lazy delegate creation as the
		/// other load methods.
		/// </summary>
		static Delegate GetLoadRtbInterstitialAd_Lcom_google_android_gms_ads_mediation_MediationInterstitialAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_Handler ()
		{
			if (cb_loadRtbInterstitialAd_Lcom_google_android_gms_ads_mediation_MediationInterstitialAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_ == null)
				cb_loadRtbInterstitialAd_Lcom_google_android_gms_ads_mediation_MediationInterstitialAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_LoadRtbInterstitialAd_Lcom_google_android_gms_ads_mediation_MediationInterstitialAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_);
			return cb_loadRtbInterstitialAd_Lcom_google_android_gms_ads_mediation_MediationInterstitialAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_;
		}

		/// <summary>
		/// Java-to-managed entry for loadRtbInterstitialAd. It differs from the banner path only in
		/// the configuration type it wraps.
		/// </summary>
		static void n_LoadRtbInterstitialAd_Lcom_google_android_gms_ads_mediation_MediationInterstitialAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_adConfiguration, IntPtr native_mediationAdLoadCallback)
		{
			global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Google.Android.Gms.Ads.Mediation.MediationInterstitialAdConfiguration? adConfiguration = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Gms.Ads.Mediation.MediationInterstitialAdConfiguration> (native_adConfiguration, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback? mediationAdLoadCallback = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback> (native_mediationAdLoadCallback, JniHandleOwnership.DoNotTransfer)!;
			__this.LoadRtbInterstitialAd (adConfiguration!, mediationAdLoadCallback!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/method[@name='loadRtbInterstitialAd' and count(parameter)=2 and parameter[1][@type='com.google.android.gms.ads.mediation.MediationInterstitialAdConfiguration'] and parameter[2][@type='com.google.android.gms.ads.mediation.MediationAdLoadCallback']]"
		[Register ("loadRtbInterstitialAd", "(Lcom/google/android/gms/ads/mediation/MediationInterstitialAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", "GetLoadRtbInterstitialAd_Lcom_google_android_gms_ads_mediation_MediationInterstitialAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_Handler")]
		public unsafe override void LoadRtbInterstitialAd (global::Com.Google.Android.Gms.Ads.Mediation.MediationInterstitialAdConfiguration? adConfiguration, global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback? mediationAdLoadCallback)
		{
			// Interstitial configuration type in the first position, and the shared load callback
			// type in the second.
			const string __id = "loadRtbInterstitialAd.(Lcom/google/android/gms/ads/mediation/MediationInterstitialAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (adConfiguration);
				__args [1] = new JniArgumentValue (mediationAdLoadCallback);
				// As with the other load methods, results travel only through the callback,
				// because the Java method is void.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Holds the interstitial configuration and callback wrappers until the JNI call
				// completes.
				GC.KeepAlive (adConfiguration);
				GC.KeepAlive (mediationAdLoadCallback);
			}
		}

		/// <summary>
		/// Holds the delegate for Java calls to loadRtbNativeAd.
		/// </summary>
		static Delegate? cb_loadRtbNativeAd_Lcom_google_android_gms_ads_mediation_MediationNativeAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for LoadRtbNativeAd. The delegate is created once and reused.
		/// </summary>
		static Delegate GetLoadRtbNativeAd_Lcom_google_android_gms_ads_mediation_MediationNativeAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_Handler ()
		{
			if (cb_loadRtbNativeAd_Lcom_google_android_gms_ads_mediation_MediationNativeAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_ == null)
				cb_loadRtbNativeAd_Lcom_google_android_gms_ads_mediation_MediationNativeAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_LoadRtbNativeAd_Lcom_google_android_gms_ads_mediation_MediationNativeAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_);
			return cb_loadRtbNativeAd_Lcom_google_android_gms_ads_mediation_MediationNativeAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_;
		}

		/// <summary>
		/// Java-to-managed entry for loadRtbNativeAd. The native-ad configuration and callback are
		/// wrapped without taking ownership of the caller's references.
		/// </summary>
		static void n_LoadRtbNativeAd_Lcom_google_android_gms_ads_mediation_MediationNativeAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mediationNativeAdConfiguration, IntPtr native_mediationAdLoadCallback)
		{
			global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Google.Android.Gms.Ads.Mediation.MediationNativeAdConfiguration? mediationNativeAdConfiguration = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Gms.Ads.Mediation.MediationNativeAdConfiguration> (native_mediationNativeAdConfiguration, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback? mediationAdLoadCallback = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback> (native_mediationAdLoadCallback, JniHandleOwnership.DoNotTransfer)!;
			__this.LoadRtbNativeAd (mediationNativeAdConfiguration!, mediationAdLoadCallback!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/method[@name='loadRtbNativeAd' and count(parameter)=2 and parameter[1][@type='com.google.android.gms.ads.mediation.MediationNativeAdConfiguration'] and parameter[2][@type='com.google.android.gms.ads.mediation.MediationAdLoadCallback']]"
		[Register ("loadRtbNativeAd", "(Lcom/google/android/gms/ads/mediation/MediationNativeAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", "GetLoadRtbNativeAd_Lcom_google_android_gms_ads_mediation_MediationNativeAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_Handler")]
		public unsafe override void LoadRtbNativeAd (global::Com.Google.Android.Gms.Ads.Mediation.MediationNativeAdConfiguration? mediationNativeAdConfiguration, global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback? mediationAdLoadCallback)
		{
			// Native configuration type first, shared load callback second. The order must match
			// the argument slots below.
			const string __id = "loadRtbNativeAd.(Lcom/google/android/gms/ads/mediation/MediationNativeAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (mediationNativeAdConfiguration);
				__args [1] = new JniArgumentValue (mediationAdLoadCallback);
				// Dispatch goes through _members as for the other overridable methods, and Java
				// exceptions resurface here as managed ones.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both wrappers stay reachable through the call so their handles remain valid.
				GC.KeepAlive (mediationNativeAdConfiguration);
				GC.KeepAlive (mediationAdLoadCallback);
			}
		}

		/// <summary>
		/// Holds the delegate for Java calls to loadRtbRewardedAd.
		/// </summary>
		static Delegate? cb_loadRtbRewardedAd_Lcom_google_android_gms_ads_mediation_MediationRewardedAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for LoadRtbRewardedAd. It creates the delegate on first use only.
		/// </summary>
		static Delegate GetLoadRtbRewardedAd_Lcom_google_android_gms_ads_mediation_MediationRewardedAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_Handler ()
		{
			if (cb_loadRtbRewardedAd_Lcom_google_android_gms_ads_mediation_MediationRewardedAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_ == null)
				cb_loadRtbRewardedAd_Lcom_google_android_gms_ads_mediation_MediationRewardedAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_LoadRtbRewardedAd_Lcom_google_android_gms_ads_mediation_MediationRewardedAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_);
			return cb_loadRtbRewardedAd_Lcom_google_android_gms_ads_mediation_MediationRewardedAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_;
		}

		/// <summary>
		/// Java-to-managed entry for loadRtbRewardedAd. It wraps the rewarded configuration and
		/// callback and calls the managed override.
		/// </summary>
		static void n_LoadRtbRewardedAd_Lcom_google_android_gms_ads_mediation_MediationRewardedAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mediationRewardedAdConfiguration, IntPtr native_mediationAdLoadCallback)
		{
			global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Google.Android.Gms.Ads.Mediation.MediationRewardedAdConfiguration? mediationRewardedAdConfiguration = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Gms.Ads.Mediation.MediationRewardedAdConfiguration> (native_mediationRewardedAdConfiguration, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback? mediationAdLoadCallback = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback> (native_mediationAdLoadCallback, JniHandleOwnership.DoNotTransfer)!;
			__this.LoadRtbRewardedAd (mediationRewardedAdConfiguration!, mediationAdLoadCallback!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/method[@name='loadRtbRewardedAd' and count(parameter)=2 and parameter[1][@type='com.google.android.gms.ads.mediation.MediationRewardedAdConfiguration'] and parameter[2][@type='com.google.android.gms.ads.mediation.MediationAdLoadCallback']]"
		[Register ("loadRtbRewardedAd", "(Lcom/google/android/gms/ads/mediation/MediationRewardedAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", "GetLoadRtbRewardedAd_Lcom_google_android_gms_ads_mediation_MediationRewardedAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_Handler")]
		public unsafe override void LoadRtbRewardedAd (global::Com.Google.Android.Gms.Ads.Mediation.MediationRewardedAdConfiguration? mediationRewardedAdConfiguration, global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback? mediationAdLoadCallback)
		{
			// Takes MediationRewardedAdConfiguration. The rewarded-interstitial method below takes
			// the same type and differs only by its Java method name.
			const string __id = "loadRtbRewardedAd.(Lcom/google/android/gms/ads/mediation/MediationRewardedAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (mediationRewardedAdConfiguration);
				__args [1] = new JniArgumentValue (mediationAdLoadCallback);
				// Void Java call. Load results come back through the callback argument.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the rewarded configuration and callback alive for the duration of the
				// call.
				GC.KeepAlive (mediationRewardedAdConfiguration);
				GC.KeepAlive (mediationAdLoadCallback);
			}
		}

		/// <summary>
		/// Holds the delegate for Java calls to loadRtbRewardedInterstitialAd.
		/// </summary>
		static Delegate? cb_loadRtbRewardedInterstitialAd_Lcom_google_android_gms_ads_mediation_MediationRewardedAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for LoadRtbRewardedInterstitialAd. It uses the same two-reference void shape
		/// as the other load connectors.
		/// </summary>
		static Delegate GetLoadRtbRewardedInterstitialAd_Lcom_google_android_gms_ads_mediation_MediationRewardedAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_Handler ()
		{
			if (cb_loadRtbRewardedInterstitialAd_Lcom_google_android_gms_ads_mediation_MediationRewardedAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_ == null)
				cb_loadRtbRewardedInterstitialAd_Lcom_google_android_gms_ads_mediation_MediationRewardedAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_LoadRtbRewardedInterstitialAd_Lcom_google_android_gms_ads_mediation_MediationRewardedAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_);
			return cb_loadRtbRewardedInterstitialAd_Lcom_google_android_gms_ads_mediation_MediationRewardedAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_;
		}

		/// <summary>
		/// Java-to-managed entry for loadRtbRewardedInterstitialAd. Its arguments have the same
		/// types as the rewarded path, and only the override it calls differs.
		/// </summary>
		static void n_LoadRtbRewardedInterstitialAd_Lcom_google_android_gms_ads_mediation_MediationRewardedAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mediationRewardedAdConfiguration, IntPtr native_mediationAdLoadCallback)
		{
			global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Google.Android.Gms.Ads.Mediation.MediationRewardedAdConfiguration? mediationRewardedAdConfiguration = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Gms.Ads.Mediation.MediationRewardedAdConfiguration> (native_mediationRewardedAdConfiguration, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback? mediationAdLoadCallback = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback> (native_mediationAdLoadCallback, JniHandleOwnership.DoNotTransfer)!;
			__this.LoadRtbRewardedInterstitialAd (mediationRewardedAdConfiguration!, mediationAdLoadCallback!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/method[@name='loadRtbRewardedInterstitialAd' and count(parameter)=2 and parameter[1][@type='com.google.android.gms.ads.mediation.MediationRewardedAdConfiguration'] and parameter[2][@type='com.google.android.gms.ads.mediation.MediationAdLoadCallback']]"
		[Register ("loadRtbRewardedInterstitialAd", "(Lcom/google/android/gms/ads/mediation/MediationRewardedAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V", "GetLoadRtbRewardedInterstitialAd_Lcom_google_android_gms_ads_mediation_MediationRewardedAdConfiguration_Lcom_google_android_gms_ads_mediation_MediationAdLoadCallback_Handler")]
		public unsafe override void LoadRtbRewardedInterstitialAd (global::Com.Google.Android.Gms.Ads.Mediation.MediationRewardedAdConfiguration? mediationRewardedAdConfiguration, global::Com.Google.Android.Gms.Ads.Mediation.IMediationAdLoadCallback? mediationAdLoadCallback)
		{
			// Same parameter types as loadRtbRewardedAd. The two are told apart only by the name
			// in this key.
			const string __id = "loadRtbRewardedInterstitialAd.(Lcom/google/android/gms/ads/mediation/MediationRewardedAdConfiguration;Lcom/google/android/gms/ads/mediation/MediationAdLoadCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (mediationRewardedAdConfiguration);
				__args [1] = new JniArgumentValue (mediationAdLoadCallback);
				// Outcome is delivered only through mediationAdLoadCallback or an exception.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Holds both wrappers until the Java method has returned.
				GC.KeepAlive (mediationRewardedAdConfiguration);
				GC.KeepAlive (mediationAdLoadCallback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookMediationAdapter']/method[@name='setMixedAudience' and count(parameter)=1 and parameter[1][@type='com.google.android.gms.ads.mediation.MediationAdConfiguration']]"
		[Register ("setMixedAudience", "(Lcom/google/android/gms/ads/mediation/MediationAdConfiguration;)V", "")]
		public static unsafe void SetMixedAudience (global::Com.Google.Android.Gms.Ads.Mediation.MediationAdConfiguration? mediationAdConfiguration)
		{
			// Static void method key that takes the base MediationAdConfiguration type, so any of
			// the specific configuration types can be passed.
			const string __id = "setMixedAudience.(Lcom/google/android/gms/ads/mediation/MediationAdConfiguration;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (mediationAdConfiguration);
				// Static call with no return value. Any effect of the call stays on the Java side.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Keeps the configuration wrapper alive until the static call ends.
				GC.KeepAlive (mediationAdConfiguration);
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.ads.mediation.facebook']/interface[@name='FacebookMediationAdapter.AdapterError']"
		[Register ("com/google/ads/mediation/facebook/FacebookMediationAdapter$AdapterError", DoNotGenerateAcw=true)]
		internal partial class IAdapterErrorInvoker : global::Java.Lang.Object, global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter.IAdapterError {

			/// <summary>
			/// Class reference of the AdapterError interface itself, taken from the invoker's own
			/// member table. Validate checks incoming objects against it.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Returns the interface's member table, which hides the outer class's table inside
			/// this nested class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Returns the instance field class_ref, the concrete Java class of the wrapped object,
			/// rather than the interface. Inside this class that field hides the outer static
			/// class_ref.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// The managed type recorded in the interface's member table, which is this invoker
			/// type.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference to the wrapped object's concrete Java class. It is created in the
			/// constructor, used for every method-ID lookup below, and deleted in Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Hides Java.Lang.Object.GetObject so a handle can be turned into an IAdapterError,
			/// either an existing managed peer or a new wrapper. transfer controls ownership as
			/// elsewhere.
			/// </summary>
			public static new global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter.IAdapterError? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter.IAdapterError> (handle, transfer);
			}

			/// <summary>
			/// Runs as the base-constructor argument, so a handle that is not an AdapterError is
			/// rejected before the base object takes it over. On success the handle passes through
			/// unchanged.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				// The error message names the object's actual Java class alongside the expected
				// interface, to show what was passed instead.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.google.ads.mediation.facebook.FacebookMediationAdapter.AdapterError"));
				return handle;
			}

			/// <summary>
			/// Deletes the global class reference before the base disposal releases the object
			/// handle. Zeroing the field makes a repeated Dispose skip the delete.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validate is evaluated before the base constructor runs, so an invalid handle throws
			/// before any wrapper state exists.
			/// </summary>
			public IAdapterErrorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that is valid only in the current
				// native frame. It is promoted to a global reference kept for the invoker's
				// lifetime, and the local one is deleted at once.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Holds the delegate for Java calls to annotationType on a managed implementation.
			/// </summary>
			static Delegate? cb_annotationType;
#pragma warning disable 0169
			/// <summary>
			/// Connector for annotationType. It creates the delegate once with the no-argument,
			/// reference-returning shape.
			/// </summary>
			static Delegate GetAnnotationTypeHandler ()
			{
				if (cb_annotationType == null)
					cb_annotationType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AnnotationType);
				return cb_annotationType;
			}

			/// <summary>
			/// Called from Java when a managed AdapterError implementation is asked for its
			/// annotation type. The Class result is returned as a new local reference.
			/// </summary>
			static IntPtr n_AnnotationType (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter.IAdapterError __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter.IAdapterError> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.AnnotationType ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Per-instance method-ID cache, zero until first use. An ID stays valid while its
			/// class is loaded, which the global class_ref keeps true.
			/// </summary>
			IntPtr id_annotationType;
			/// <summary>
			/// Looks up the method against the object's concrete class, then calls it on the
			/// wrapped handle.
			/// </summary>
			public unsafe global::Java.Lang.Class AnnotationType ()
			{
				if (id_annotationType == IntPtr.Zero)
					id_annotationType = JNIEnv.GetMethodID (class_ref, "annotationType", "()Ljava/lang/Class;");
				// The wrapper takes over and deletes the local reference. The ! assumes
				// annotationType does not return null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_annotationType), JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// Holds the delegate for Java calls to equals on a managed implementation.
			/// </summary>
			static Delegate? cb_equals_Ljava_lang_Object_;
#pragma warning disable 0169
			/// <summary>
			/// Connector for equals. Its marshal shape takes one reference and returns a boolean.
			/// </summary>
			static Delegate GetEquals_Ljava_lang_Object_Handler ()
			{
				if (cb_equals_Ljava_lang_Object_ == null)
					cb_equals_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_Equals_Ljava_lang_Object_);
				return cb_equals_Ljava_lang_Object_;
			}

			/// <summary>
			/// obj is wrapped without the null-forgiving operator, so a null argument from Java
			/// reaches Equals as null.
			/// </summary>
			static bool n_Equals_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_obj)
			{
				global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter.IAdapterError __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter.IAdapterError> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Java.Lang.Object? obj = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer);
				bool __ret = __this.Equals (obj);
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached ID for equals. It is looked up on first call against the concrete class.
			/// </summary>
			IntPtr id_equals_Ljava_lang_Object_;
			/// <summary>
			/// Result is whatever the Java object's equals implements, so whether it compares
			/// identity or values is decided in Java.
			/// </summary>
			public unsafe bool Equals (global::Java.Lang.Object? obj)
			{
				if (id_equals_Ljava_lang_Object_ == IntPtr.Zero)
					id_equals_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "equals", "(Ljava/lang/Object;)Z");
				// Uses JValue slots with JNIEnv calls, unlike the JniArgumentValue slots used in
				// the outer class. The argument holds obj's handle, or zero for null.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (obj);

				bool __ret = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_equals_Ljava_lang_Object_, __args);
				return __ret;
			}

			/// <summary>
			/// Holds the delegate for Java calls to hashCode on a managed implementation.
			/// </summary>
			static Delegate? cb_hashCode;
#pragma warning disable 0169
			/// <summary>
			/// Connector for hashCode. Its marshal shape takes no arguments and returns an int.
			/// </summary>
			static Delegate GetGetHashCodeHandler ()
			{
				if (cb_hashCode == null)
					cb_hashCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetHashCode);
				return cb_hashCode;
			}

			/// <summary>
			/// Forwards Java's hashCode request to the managed GetHashCode of the peer found for
			/// native__this.
			/// </summary>
			static int n_GetHashCode (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter.IAdapterError __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter.IAdapterError> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				int __ret = __this.GetHashCode ();
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached ID for hashCode, resolved once per invoker instance.
			/// </summary>
			IntPtr id_hashCode;
			/// <summary>
			/// Returns the Java hashCode of the wrapped object, so two invokers around the same
			/// Java object give equal values.
			/// </summary>
			public unsafe int GetHashCode ()
			{
				if (id_hashCode == IntPtr.Zero)
					id_hashCode = JNIEnv.GetMethodID (class_ref, "hashCode", "()I");
				int __ret = JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_hashCode);
				return __ret;
			}

			/// <summary>
			/// Holds the delegate for Java calls to toString on a managed implementation.
			/// </summary>
			static Delegate? cb_toString;
#pragma warning disable 0169
			/// <summary>
			/// Connector for toString. It creates the delegate lazily, as the others do.
			/// </summary>
			static Delegate GetToStringHandler ()
			{
				if (cb_toString == null)
					cb_toString = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToString);
				return cb_toString;
			}

			/// <summary>
			/// Java enters here for toString on a managed implementation. NewString builds a Java
			/// string local reference from the managed result and returns it to Java.
			/// </summary>
			static IntPtr n_ToString (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter.IAdapterError __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter.IAdapterError> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewString (__this.ToString ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached ID for toString, resolved against the concrete class on first call.
			/// </summary>
			IntPtr id_toString;
			public unsafe string ToString ()
			{
				if (id_toString == IntPtr.Zero)
					id_toString = JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
				// GetString copies the Java string and deletes the local reference. The ! assumes
				// the Java toString never returns null.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_toString), JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// The invoker's own member table for the AdapterError interface. As a static readonly
			/// initializer it runs before any static member of the invoker is first used, so
			/// java_class_ref, JniPeerMembers and ThresholdType always find it set.
			/// </summary>
			private static  readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/mediation/facebook/FacebookMediationAdapter$AdapterError", typeof (IAdapterErrorInvoker));
		}

	}
}
