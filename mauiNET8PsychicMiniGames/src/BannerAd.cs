using Microsoft.Maui.Controls;

namespace mauiNET8PsychicMiniGames
{
	// The BannerAd View
	public class BannerAd : ContentView
	{
		// Bindable properties defined to allow setting the unit identifier in XAML

		/// <summary>
		/// The Unit Identifier
		/// </summary>
		public static readonly BindableProperty AdUnitIdProperty =
			BindableProperty.Create("AdUnitId", typeof(string), typeof(BannerAd), defaultValue: null, defaultBindingMode: BindingMode.TwoWay);

		/// <summary>
		/// Bound TwoWay, with a default of null.
		/// </summary>
		public string AdUnitId
		{
			get { return (string)GetValue(AdUnitIdProperty); }
			set { SetValue(AdUnitIdProperty, value); }
		}


	}
}
