/*
 * Runs two endless background loops on this page that drift and pulse the smoke and star images.
 * Each loop checks a shared pause flag once a second before starting a cycle. A cycle starts a
 * slow horizontal drift without awaiting it, then awaits two fade pairs, drifts back, and awaits
 * two more.
 */
using System;
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Threading.Tasks;

namespace mauiNET8PsychicMiniGames;

public partial class ActivitySentience : ContentPage
{

    private async void StartSmokeFadeAnimation()
    {
        imgSmoke.Opacity = 0.1;
        while (true)
        {
            await Task.Delay(1000);
            // The pause flag is read only here, so a cycle that has already started runs to its
            // end, about 80 seconds for the smoke.
            if (GlobalVariables.IsAnimationPaused)
                continue;

            // Not awaited, so this 40 second drift runs alongside the next two 10 second fades and
            // finishes as the return drift starts.
            imgSmoke.TranslateTo(-200, 0, 40000); // Move from right to left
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

    /// <summary>
    /// Same pattern as the smoke, with 60 second drifts and 15 second fades between 0.7 and full
    /// opacity.
    /// </summary>
    private async void StartStarFadeAnimation()
    {
        imgStars.Opacity = 1;
        while (true)
        {
            await Task.Delay(1000);
            if (GlobalVariables.IsAnimationPaused)
                continue;

            Console.WriteLine("Stars moving left...");
            imgStars.TranslateTo(-150, 0, 60000); // Move from right to left
            Console.WriteLine("Stars fading out 1...");
            await imgStars.FadeTo(0.7, 15000);
            Console.WriteLine("Stars fading in 1...");
            await imgStars.FadeTo(1, 15000);

            Console.WriteLine("Stars fading out 2...");
            await imgStars.FadeTo(0.7, 15000);
            Console.WriteLine("Stars fading in 2...");
            await imgStars.FadeTo(1, 15000);
            Console.WriteLine("Stars moving right...");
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
