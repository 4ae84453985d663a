/*
 * Supplies MainPage's popup handlers and two endless background animations. NameEntryContext and
 * BonusCodeContext each carry the page and the controls that a handler needs. Their methods can
 * then be attached as event handlers, and they detach themselves once their popup's work is done.
 * The bonus flow sends a seven-character lowercased code to the shared service and turns its
 * integer result into a success or failure popup. StarsDriftAnimation and SmokeDriftAnimation loop
 * forever, sliding an image sideways while pulsing its opacity, and skip a cycle while
 * GlobalVariables.IsAnimationPaused is set.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;

namespace mauiNET8PsychicMiniGames
{

    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Carries the page and the background tap recognizer into the name-entry handlers; both
        /// fields must be set before either handler fires, or the handler throws on a null
        /// reference.
        /// </summary>
        sealed class NameEntryContext
        {
            public MainPage page;
            public TapGestureRecognizer tapGesture;

            internal void BackgroundTapped(object sender, EventArgs args)
            {
                // Tapping the background only dismisses the keyboard; the name is not saved here.
                page.EditTextEnterName.Unfocus();
            }

            internal void NameCompleted(object sender, EventArgs e)
            {
                // SaveName validates the name (blank becomes "Anonymous") and keeps it in strName.
                // A null Text, from an entry never typed in, counts as blank.
                GlobalVariables.SaveName(page.EditTextEnterName.Text ?? "");
                page.EditTextEnterName.Unfocus();
                page.layoutGetName.IsVisible = false;
                page.boolButtonsEnabled = true;
                // Both handlers are detached so that later Completed events or background taps no
                // longer reach this context.
                page.EditTextEnterName.Completed -= NameCompleted;
                tapGesture.Tapped -= BackgroundTapped;
            }
        }

        /// <summary>
        /// Carries the page, the popup and its entry into PositiveClicked.
        /// </summary>
        sealed class BonusCodeContext
        {
            public MainPage page;
            public CustomPopup alert;
            public Entry et;

            internal async void PositiveClicked(object sender, EventArgs e)
            {
                // Unsubscribing before the await means further taps on the positive button while
                // the check runs don't start a second check from this popup.
                alert.ButtonPositiveClicked -= PositiveClicked;
                try
                {
                    string code = et.Text;
                    // Lowercasing makes codes case-insensitive; a null Text throws here, and the
                    // catch below turns that into the generic problem popup.
                    code = code.ToLower();
                    if (code.Length == 7)
                    {
                        Console.WriteLine("Checking bonus code...");
                        // A positive result is the number of points granted, zero means no such
                        // code, and a negative value means the check failed; e.g. 25 shows "25
                        // bonus points applied succesfully!" and adds 25 points.
                        int result = await page.sharedFirebaseService.CheckBonusCode(code);
                        if (result > 0)
                        {
                            Console.WriteLine("Bonus code success!");
                            page.BonusPopupResult(result.ToString() + " bonus points applied succesfully!", true);
                            page.UpdatePoints(result);
                            page.LoadBonuses();
                        }
                        else
                        {
                            Console.WriteLine("Bonus code not successful! state: " + result.ToString());
                            if (result == 0)
                            {
                                page.BonusPopupResult("That code isn't valid or doesn't exist.", false);
                            }
                            if (result < 0)
                            {
                                page.BonusPopupResult("An error occured checking your code. Please report this at support@help-desk.example", false);
                            }
                        }
                    }
                    else
                    {
                        page.BonusPopupResult("That code isn't valid.", false);
                        Console.WriteLine("Bonus code more than 7");
                    }
                }
                catch
                {
                    // Being async void, any exception from the await or the page calls would
                    // otherwise escape the method; here it becomes a failure popup.
                    page.BonusPopupResult("A problem occured. Please try again later! If this keeps happening contact us at support@help-desk.example", false);
                }
            }
        }

        /// <summary>
        /// One cycle takes about 121 s (a 1 s wait plus eight 15 s fades), and the pause flag is
        /// read only at the top of each cycle, so a pause takes effect after the current cycle
        /// ends.
        /// </summary>
        async void StarsDriftAnimation()
        {
            imgStars.Opacity = 1.0;
            while (true)
            {
                await Task.Delay(1000);

                if (!GlobalVariables.IsAnimationPaused)
                {
                    Console.WriteLine("Stars moving left...");

                    // Not awaited: the 60 s slide runs alongside the four 15 s fades below, so the
                    // stars reach -150 as the fourth fade ends.
                    imgStars.TranslateTo(-150, 0, 60000);

                    Console.WriteLine("Stars fading out 1...");

                    await imgStars.FadeTo(0.7, 15000);

                    Console.WriteLine("Stars fading in 1...");

                    await imgStars.FadeTo(1.0, 15000);

                    Console.WriteLine("Stars fading out 2...");

                    await imgStars.FadeTo(0.7, 15000);

                    Console.WriteLine("Stars fading in 2...");

                    await imgStars.FadeTo(1.0, 15000);

                    Console.WriteLine("Stars moving right...");

                    // Slides back to the start over the next four fades, so each cycle ends where
                    // it began.
                    imgStars.TranslateTo(0, 0, 60000);

                    Console.WriteLine("Stars fading out 3...");

                    await imgStars.FadeTo(0.7, 15000);

                    Console.WriteLine("Stars fading in 3...");

                    await imgStars.FadeTo(1.0, 15000);

                    Console.WriteLine("Stars fading out 4...");

                    await imgStars.FadeTo(0.7, 15000);

                    Console.WriteLine("Stars fading in 4...");

                    await imgStars.FadeTo(1.0, 15000);
                }
            }

        }

        /// <summary>
        /// Same pattern as the stars, but with two 40 s slides and 10 s fades, so one cycle takes
        /// about 81 s; opacity pulses between 0.1 and 0.4.
        /// </summary>
        async void SmokeDriftAnimation()
        {
            imgSmoke.Opacity = 0.1;
            while (true)
            {
                await Task.Delay(1000);



                if (!GlobalVariables.IsAnimationPaused)
                {
                    // Refits the title font at the start of each unpaused smoke cycle.
                    ResizeLabelFontToFitBounds(tboxTitle);

                    // Not awaited, so the 40 s slide overlaps the four 10 s fades.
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

        }
    }
}
