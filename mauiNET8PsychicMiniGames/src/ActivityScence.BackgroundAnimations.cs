/*
 * Runs three endless background loops for the page: the centre image spins, the smoke layer drifts
 * and pulses in opacity, and the star layer drifts and twinkles. Each loop is async void, so
 * callers cannot await it. Each keeps going until boolPageClosed is seen true at the top of a
 * cycle. Before each new cycle it polls GlobalVariables.IsAnimationPaused once a second, so a
 * pause or close takes effect only after the running cycle finishes.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using static Microsoft.Maui.ApplicationModel.Permissions;
using Microsoft.Maui.Controls.Shapes;
using System.Threading.Channels;
using Plugin.InAppBilling;
using CommunityToolkit.Maui;

namespace mauiNET8PsychicMiniGames;

public partial class ActivityScence : ContentPage
{
    // Rotate the image infinitely
    private async void GalaxySpinAnimation()
    {
        // The spin shows the centre image in place of the result image.
        imgResult.IsVisible = false;
        imgCentre.IsVisible = true;

        while (!boolPageClosed)
        {
            // Check if animations are paused
            while (GlobalVariables.IsAnimationPaused)
            {
                // Wait until animations resume
                await Task.Delay(1000);
            }

            // RotateTo animates from the current angle to 360, so resetting to 0 afterwards lets
            // every pass make a full 20-second turn; without the reset, later passes would already
            // sit at 360 and not move.
            await imgCentre.RotateTo(360, 20000);
            imgCentre.Rotation = 0;
        }
    }

    

    private async void SmokeAnimation()
    {
        


        imgSmoke.Opacity = 0.1;

        while (!boolPageClosed)
        {
            await Task.Delay(1000);

            // Check if animations are paused
            while (GlobalVariables.IsAnimationPaused)
            {
                // Wait until animations resume
                await Task.Delay(1000);
            }

            // The 40-second drift left is not awaited, so it runs while the four awaited 10-second
            // fades play, and both end together; one smoke cycle is about 81 seconds, the 1-second
            // wait plus 80 seconds.
            imgSmoke.TranslateTo(-200, 0, 40000);
            await imgSmoke.FadeTo(0.4, 10000);
            await imgSmoke.FadeTo(0.1, 10000);
            await imgSmoke.FadeTo(0.4, 10000);
            await imgSmoke.FadeTo(0.1, 10000);
            // The drift back takes 40 seconds, the same as the four fades awaited alongside it.
            imgSmoke.TranslateTo(0, 0, 40000);
            await imgSmoke.FadeTo(0.4, 10000);
            await imgSmoke.FadeTo(0.1, 10000);
            await imgSmoke.FadeTo(0.4, 10000);
            await imgSmoke.FadeTo(0.1, 10000);
        }  
    }

    private async void StarAnimation()
    {
        


        imgStars.Opacity = 1;

        while (!boolPageClosed)
        {
            await Task.Delay(1000);
            // Check if animations are paused
            while (GlobalVariables.IsAnimationPaused)
            {
                // Wait until animations resume
                await Task.Delay(1000);
            }
            Console.WriteLine($"Stars moving left...");
            // The 60-second drift is not awaited; the four 15-second fades between 1 and 0.7 run
            // alongside it, so a full star cycle is about 121 seconds.
            imgStars.TranslateTo(-150, 0, 60000);
            Console.WriteLine($"Stars fading out 1...");    
            await imgStars.FadeTo(0.7, 15000);
            Console.WriteLine($"Stars fading in 1...");
            await imgStars.FadeTo(1, 15000);
            Console.WriteLine($"Stars fading out 2...");
            await imgStars.FadeTo(0.7, 15000);
            Console.WriteLine($"Stars fading in 2...");
            await imgStars.FadeTo(1, 15000);
            Console.WriteLine($"Stars moving right...");
            imgStars.TranslateTo(0, 0, 60000);
            Console.WriteLine($"Stars fading out 3...");    
            await imgStars.FadeTo(0.7, 15000);
            Console.WriteLine($"Stars fading in 3...");
            await imgStars.FadeTo(1, 15000);
            Console.WriteLine($"Stars fading out 4...");
            await imgStars.FadeTo(0.7, 15000);
            Console.WriteLine($"Stars fading in 4...");
            await imgStars.FadeTo(1, 15000);
        }
    }
}
