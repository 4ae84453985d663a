/*
 * Gives .NET code a typed view of a Java reward object, so its amount and type can be read through
 * the IRewardItem interface, and lets Java call back into a .NET subclass. Each getter calls Java
 * through the JNI member table in _members. In the other direction, Java enters a static n_ method
 * whose handler is named in the Register attribute; that method finds the managed peer and calls
 * the virtual property, so a C# override answers Java. Construction creates the Java object first,
 * then binds its handle to this wrapper.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Ads.Mediation.Facebook
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookReward']"
    [global::Android.Runtime.Register("com/google/ads/mediation/facebook/FacebookReward", DoNotGenerateAcw = true)]
    public class FacebookReward : global::Java.Lang.Object, global::Com.Google.Android.Gms.Ads.Rewarded.IRewardItem
    {
        /// <summary>
        /// One table per Java class caches the class and method lookups. Every getter and
        /// constructor here goes through it, keyed by name-plus-signature strings such as
        /// "getAmount.()I".
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/mediation/facebook/FacebookReward", typeof (FacebookReward));

        internal static IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType report the Java class and managed type this wrapper
        /// stands for. The invoke helpers make a virtual Java call when the instance's runtime type
        /// equals ThresholdType, and otherwise a non-virtual call on this class. A C# override that
        /// calls base therefore cannot loop back into itself.
        /// </summary>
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
        /// The runtime uses this to wrap an existing Java object; transfer says whether the wrapper
        /// takes over the reference or leaves it with the caller.
        /// </summary>
        protected FacebookReward (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookReward']/constructor[@name='FacebookReward' and count(parameter)=0]"
        [global::Android.Runtime.Register(".ctor", "()V", "")]
        public unsafe FacebookReward() : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means a Java object is already bound, for example when the runtime
            // is activating a peer for an object Java created, so a second Java object must not be
            // made.
            if (Handle != global::System.IntPtr.Zero)
                return;

            // GetType() is passed so a .NET subclass is created as its own registered Java class.
            // The handle is stored between the start and finish steps, so the peer is known to the
            // runtime before creation completes.
            var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        static Delegate? cb_getAmount;

        /// <summary>
        /// The delegate is built once and cached. The runtime asks for it through the handler name
        /// in the Register attribute on Amount when it registers native methods for a subclass that
        /// overrides the property.
        /// </summary>
        static Delegate GetGetAmountHandler ()
        {
            if (cb_getAmount == null)
                cb_getAmount = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetAmount));
            return cb_getAmount;
        }

        static int n_GetAmount (IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer because native__this belongs to Java's calling frame; the lookup
            // returns the existing managed peer without taking ownership of the reference.
            var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookReward> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.Amount;
        }

        public unsafe virtual int Amount
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookReward']/method[@name='getAmount' and count(parameter)=0]"
            [global::Android.Runtime.Register("getAmount", "()I", "GetGetAmountHandler")]
            get {
                const string __id = "getAmount.()I";
                try {
                    var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
                    return __rm;
                } finally {
                }
            }
        }

        static Delegate? cb_getType;

        static Delegate GetGetTypeHandler ()
        {
            if (cb_getType == null)
                cb_getType = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetType));
            return cb_getType;
        }

        static IntPtr n_GetType (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Mediation.Facebook.FacebookReward> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.Type);
        }

        public unsafe virtual string? Type
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.mediation.facebook']/class[@name='FacebookReward']/method[@name='getType' and count(parameter)=0]"
            [global::Android.Runtime.Register("getType", "()Ljava/lang/String;", "GetGetTypeHandler")]
            get {
                const string __id = "getType.()Ljava/lang/String;";
                try {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    // TransferLocalRef lets the conversion delete the local string reference Java
                    // returned once its text is copied into a .NET string.
                    return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
                } finally {
                }
            }
        }

    }
}
