using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Ads.Mediation.Facebook {

	public partial class FacebookMediationAdapter {

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.ads.mediation.facebook']/interface[@name='FacebookMediationAdapter.AdapterError']"
		[Register ("com/google/ads/mediation/facebook/FacebookMediationAdapter$AdapterError", "", "Com.Google.Ads.Mediation.Facebook.FacebookMediationAdapter/IAdapterErrorInvoker")]
		public partial interface IAdapterError : global::Java.Lang.Annotation.IAnnotation {
		}
	}
}
