#pragma warning disable 1591

namespace mauiNET8PsychicMiniGames {
	
	
	/// <summary>The app's Android resource ids: the sounds in Resources/raw.</summary>
	public class Resource : global::_Microsoft.Android.Resource.Designer.Resource {
		
		public class Raw {
			public const int back_sound = 0x7f110000;
			public const int button_back = 0x7f110001;
			public const int coin_drop = 0x7f110002;
			public const int focus_on_target = 0x7f110003;
			public const int focus_on_target_calm = 0x7f110004;
			public const int hit_high = 0x7f110005;
			public const int hit_low = 0x7f110006;
			public const int hit_mid = 0x7f110007;
			public const int more_focus_fixed = 0x7f110008;
			public const int new_fade = 0x7f110009;
			public const int new_soundtrack = 0x7f11000a;
			public const int powerdown = 0x7f11000b;
			public const int powerup = 0x7f11000c;
		}
	}
}
#pragma warning restore 1591
