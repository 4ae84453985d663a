namespace mauiNET8PsychicMiniGames;

public partial class ActivityRemote : ContentPage
{
    /// <summary>
    /// Runs forever on the UI thread; each pass is one left-then-back sweep of 80 seconds plus the
    /// 1-second wait, and nothing here ever ends the loop.
    /// </summary>
    private async void AnimateSmoke()
    {
        // Initialize opacity
        imgSmoke.Opacity = 0.1;

        while (true)
        {
            // Wait for 1 second before starting the first animation
            await Task.Delay(1000);

            // The pause flag is only checked between cycles, so a pause set mid-cycle takes effect
            // after the current 80-second pass finishes.
            if (GlobalVariables.IsAnimationPaused)
                continue;

            // Not awaited so the 40-second slide runs alongside the four 10-second fades, which
            // together last the same 40 seconds.
            imgSmoke.TranslateTo(-200, 0, 40000);

            // Fade to 40% opacity and back to 10% opacity
            await imgSmoke.FadeTo(0.40, 10000);
            await imgSmoke.FadeTo(0.1, 10000);
            await imgSmoke.FadeTo(0.40, 10000);
            await imgSmoke.FadeTo(0.1, 10000);

            // Smoke with warp to center - going right to center

            imgSmoke.TranslateTo(0, 0, 40000);

            await imgSmoke.FadeTo(0.40, 10000);
            await imgSmoke.FadeTo(0.1, 10000);
            await imgSmoke.FadeTo(0.40, 10000);
            await imgSmoke.FadeTo(0.1, 10000);
        }
    }

    /// <summary>
    /// Same pattern as the smoke: each pass is 120 seconds plus the 1-second wait, and the pause
    /// flag is read only between passes.
    /// </summary>
    private async void AnimateStars()
    {
        // Initialize opacity to 1
        imgStars.Opacity = 1.0;

        while (true)
        {
            // Wait for 1 second before starting the first animation
            await Task.Delay(1000);

            if (GlobalVariables.IsAnimationPaused)
                continue;

            // Move to left while fading out
            System.Console.WriteLine("Stars moving left...");
            // Not awaited; its 60 seconds match the four 15-second fades that follow, so the next
            // slide starts as this one ends.
            imgStars.TranslateTo(-150, 0, 60000); // Move 150 units to left over 60 seconds
            System.Console.WriteLine("Stars fading out 1...");
            await imgStars.FadeTo(0.7, 15000); // Fade to 0.7 opacity over 15 seconds

            // Fade in
            System.Console.WriteLine("Stars fading in 1...");
            await imgStars.FadeTo(1.0, 15000); // Fade to 1.0 opacity over 15 seconds

            // Fade out again
            System.Console.WriteLine("Stars fading out 2...");
            await imgStars.FadeTo(0.7, 15000); // Fade to 0.7 opacity over 15 seconds

            // Fade in again
            System.Console.WriteLine("Stars fading in 2...");
            await imgStars.FadeTo(1.0, 15000); // Fade to 1.0 opacity over 15 seconds

            // second, move to right
            System.Console.WriteLine("Stars moving right...");
            imgStars.TranslateTo(0, 0, 60000);
            System.Console.WriteLine("Stars fading out 3...");
            await imgStars.FadeTo(0.7, 15000); // Fade to 0.7 opacity over 15 seconds
            System.Console.WriteLine("Stars fading in 3...");
            await imgStars.FadeTo(1.0, 15000); // Fade to 1.0 opacity over 15 seconds
            System.Console.WriteLine("Stars fading out 4...");
            await imgStars.FadeTo(0.7, 15000); // Fade to 0.7 opacity over 15 seconds
            System.Console.WriteLine("Stars fading in 4...");
            await imgStars.FadeTo(1.0, 15000); // Fade to 1.0 opacity over 15 seconds
        }
    }
}
