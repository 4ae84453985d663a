/*
 * Two endless loops animate the page's smoke and star images. Each loop waits one second, skips
 * the cycle while GlobalVariables.IsAnimationPaused is set, and otherwise drifts its image left
 * and back. The drifts are not awaited; the awaited opacity fades that run alongside set each
 * cycle's length instead.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Text;

namespace mauiNET8PsychicMiniGames;

public partial class ActivityInfluence : ContentPage
{
    /// <summary>
    /// Being async void, this method cannot be awaited by its caller, and its exceptions cannot be
    /// caught there.
    /// </summary>
    private async void DoAnimations()
    {
        // Smoke

        imgSmoke.Opacity = 0.1;

        while (true)
        {
            await Task.Delay(1000);

            // The pause flag is read only between cycles, so a cycle that has already started runs
            // its full 2 × 40 = 80 seconds.
            if (GlobalVariables.IsAnimationPaused)
                continue;

            // Smoke left to right
            imgSmoke.TranslateTo(-200, 0, 40000);
            // Four 10-second fades take 40 seconds, which matches the drift's duration.
            await imgSmoke.FadeTo(0.4, 10000);
            await imgSmoke.FadeTo(0.1, 10000);
            await imgSmoke.FadeTo(0.4, 10000);
            await imgSmoke.FadeTo(0.1, 10000);

            // Smoke right to left
            imgSmoke.TranslateTo(0, 0, 40000);
            await imgSmoke.FadeTo(0.4, 10000);
            await imgSmoke.FadeTo(0.1, 10000);
            await imgSmoke.FadeTo(0.4, 10000);
            await imgSmoke.FadeTo(0.1, 10000);
        }
    }

    private async void DoAnimationStars()
    {
        // Stars

        imgStars.Opacity = 1;

        while (true)
        {
            await Task.Delay(1000);

            // A star cycle runs 2 × 60 = 120 seconds and cannot be paused once it starts.
            if (GlobalVariables.IsAnimationPaused)
                continue;

            // Stars left to right
            Console.WriteLine("Stars moving left...");
            imgStars.TranslateTo(-150, 0, 60000);

            Console.WriteLine("Stars fading out 1...");
            await imgStars.FadeTo(0.7, 15000);

            Console.WriteLine("Stars fading in 1...");
            await imgStars.FadeTo(1, 15000);

            Console.WriteLine("Stars fading out 2...");
            await imgStars.FadeTo(0.7, 15000);

            Console.WriteLine("Stars fading in 2...");
            await imgStars.FadeTo(1, 15000);

            // Stars right to left
            Console.WriteLine("Stars moving right...");
            // The four 15-second fades before this line take exactly 60 seconds, so the return
            // drift starts as the leftward drift ends.
            imgStars.TranslateTo(0, 0, 60000);

            Console.WriteLine("Stars fading out 3...");
            await imgStars.FadeTo(0.7, 15000);

            Console.WriteLine("Stars fading in 3...");
            await imgStars.FadeTo(1, 15000);

            Console.WriteLine("Stars fading out 4...");
            await imgStars.FadeTo(0.7, 15000);

            Console.WriteLine("Stars fading in 4...");
            await imgStars.FadeTo(1, 15000);
        }
    }

}
