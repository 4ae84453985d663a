/*
 * Maps the cross-platform BannerAd view to a native Android AdView. CreatePlatformView builds an
 * anchored adaptive banner, loads an ad request and fixes the view's height. DisconnectHandler
 * destroys and disposes the native view.
 */
using Android.Content;
using Com.Google.Android.Gms.Ads;
using Microsoft.Maui.Handlers;
using System;			

namespace mauiNET8PsychicMiniGames;

public class BannerAdHandler : ViewHandler<BannerAd, AdView>
{
	public static IPropertyMapper<BannerAd, BannerAdHandler> PropertyMapper = new PropertyMapper<BannerAd, BannerAdHandler>(ViewMapper)
	{
	};

	public BannerAdHandler() : base(PropertyMapper)
	{
	}

	/// <summary>
	/// Native views are created against the current Android activity.
	/// </summary>
	Context Context => Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;

	/// <summary>
	/// The native AdView is destroyed and disposed before the base handler disconnects it.
	/// </summary>
	protected override void DisconnectHandler(AdView platformView)
	{
		platformView.Destroy();
		platformView.Dispose();
		base.DisconnectHandler(platformView);
	}

	protected override AdView CreatePlatformView()
	{
		System.Console.WriteLine("ANDROID HANDLER - Create Platform View");

		_ = VirtualView.AdUnitId;

		AdView adView = new AdView(Context);
		adView.AdSize = AdSize.GetCurrentOrientationAnchoredAdaptiveBannerAdSize(Context, -1);
		adView.AdUnitId = "YOUR_AD_UNIT_ID";

		AdRequest.Builder builder = new AdRequest.Builder();
		MobileAds.RequestConfiguration = new RequestConfiguration.Builder()
			.Build();

		AdRequest adRequest = builder.Build();
		adView.LoadAd(adRequest);

		// The height request always comes from the helper below (50), whatever adaptive size was
		// set above.
		VirtualView.HeightRequest = GetSmartBannerHeightDp();
		System.Console.WriteLine("ANDROID HANDLER - returning base ad view");
		return adView;
	}

	private int GetSmartBannerHeightDp()
	{
		return 50;
	}


}
