/*
 * Runs three endless background loops that animate the smoke, star and large spiral images. Each
 * loop waits one second and skips the cycle while GlobalVariables.IsAnimationPaused is set. The
 * pause is only checked between cycles, so a cycle that has started plays to its end.
 */
using CommunityToolkit.Maui.Alerts;
using System;
using System.Threading.Tasks;
using System.Diagnostics.Tracing;

namespace mauiNET8PsychicMiniGames;

public partial class ActivityVoyance : ContentPage
{
	async void DoSmokeAsync()
	{		
		// Starting at 0.1 matches the low end of the fade range, so the first fade rises from
		// there.
		imgSmoke.Opacity = .1;
		while (true)
		{
			// Wait until the app isn’t paused
			await Task.Delay(1000);

			if (GlobalVariables.IsAnimationPaused) continue; // ⏸️ Skip loop if paused

			// This call is not awaited, so the 40-second slide runs alongside the four 10-second
			// fades below, which together also last 40 seconds.
			imgSmoke.TranslateTo(-200, 0, 40000);
			await imgSmoke.FadeTo(0.4, 10000);
			await imgSmoke.FadeTo(0.1, 10000);
			await imgSmoke.FadeTo(0.4, 10000);
			await imgSmoke.FadeTo(0.1, 10000);

			imgSmoke.TranslateTo(0, 0, 40000);
			await imgSmoke.FadeTo(0.4, 10000);
			await imgSmoke.FadeTo(0.1, 10000);
			await imgSmoke.FadeTo(0.4, 10000);
			await imgSmoke.FadeTo(0.1, 10000);
		}
	}
	async void StarsMovementAsync()
	{
		imgStars.Opacity = 1;
		while (true)
		{
			// Wait until the app isn’t paused
			await Task.Delay(1000);

			if (GlobalVariables.IsAnimationPaused) continue; // ⏸️ Skip loop if paused

			Console.WriteLine("Stars moving left...");
			// The 60-second slide is not awaited, and the four 15-second fades fill the same 60
			// seconds.
			imgStars.TranslateTo(-150, 0, 60000);
			Console.WriteLine("Stars fading out 1...");
			await imgStars.FadeTo(.70, 15000);
			Console.WriteLine("Stars fading in 1...");
			await imgStars.FadeTo(1, 15000);
			Console.WriteLine("Stars fading out 2...");
			await imgStars.FadeTo(.70, 15000);
			Console.WriteLine("Stars fading in 2...");
			await imgStars.FadeTo(1, 15000);

			Console.WriteLine("Stars moving right...");
			imgStars.TranslateTo(0, 0, 60000);
			Console.WriteLine("Stars fading out 3...");
			await imgStars.FadeTo(.70, 15000);
			Console.WriteLine("Stars fading in 3...");
			await imgStars.FadeTo(1, 15000);
			Console.WriteLine("Stars fading out 4...");
			await imgStars.FadeTo(.70, 15000);
			Console.WriteLine("Stars fading in 4...");
			await imgStars.FadeTo(1, 15000);

		}
	}
	async void DoSpiralBigAsync()
	{
		Console.WriteLine("Play galaxy animation"); // debug log to the console
		while (true)
		{
			// Wait until the app isn’t paused
			await Task.Delay(1000);

			if (GlobalVariables.IsAnimationPaused) continue; // ⏸️ Skip loop if paused
			await imgSpiralBig.RotateTo(360, 20000); // Rotate clockwise image Large Spiral
			// Resetting to 0 means the next RotateTo(360) turns a full circle again; left at 360,
			// the image would not move.
			imgSpiralBig.Rotation = 0;
		}
	}
}
