/*
 * Runs the game page's charm purchase and use, its button and glow animations, and its ad and
 * end-of-round flow. Buttons fade in and then set boolButtonsEnabled. ButtonsOutAnimation fades
 * them out and either shuffles for another round or, after 12 rounds, hands off to
 * ShowInterstitial. ShowInterstitial either shows an ad, whose closed event later calls ShowResult
 * or ExitToMainMenu according to the shared boolLeaving flag, or calls one of these directly. Ad
 * events reach the page only between SetAdActions and RemoveAdActions, and errors surface through
 * ExceptionCatcher, which offers an emailed report or closing the app.
 */
#nullable disable
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;

namespace mauiNET8PsychicMiniGames
{
    public partial class ActivityScence : ContentPage
    {
        /// <summary>
        /// Spends one Abundance charm (index 2 of intCharms) for double points. When none remain
        /// and the device is online, it fetches the store price and prepares a purchase prompt.
        /// Offline with no charms, it only shows an alert.
        /// </summary>
        private async Task DoubleUpAsync()
        {
            if (GlobalVariables.intCharms[2] == 0)
            {
                if (GlobalVariables.boolOnline)
                {
                    Billing b = new Billing();
                    string title, message, priceString;

                    priceString = await b.PurchaseGetPrice("pmg_single_charm");
                    title = "Acquire Charm";
                    message = "You are out of Abundance charms. Would you like to purchase one for " + priceString + "?";

                    CustomPopup popup = new CustomPopup(this, title, message, "Confirm", "Cancel", "");

                    // The charm is counted, saved and shown only when PurchaseItemAsync reports
                    // success, so a cancelled or failed purchase leaves the count at zero.
                    popup.ButtonPositiveClicked += async (sender, e) =>
                    {
                        if (await b.PurchaseItemAsync("pmg_single_charm", true))
                        {
                            GlobalVariables.intCharms[2]++;
                            GlobalVariables.SaveCharms();
                            CheckCharmCount();

                            await DisplayAlert("Success", "You have 1 Abundance Charm ready for use!", "Close");
                        }
                    };

                }
                else //device offline
                {
                    await DisplayAlert("Internet Required", "Please check your connection settings and try again.", "Close");
                }
            }
            else
            {
                // Disabling the button first means a second tap cannot spend another charm in the
                // same round.
                btnCharmDoublePoints.IsEnabled = false;
                boolDoubleUp = true;

                ImageFadeIn(imgCharm3Glow, 0);
                PlaySound(GlobalVariables.FXPowerup);
                // The count is decremented and saved before SetCharmNumbers refreshes the display,
                // so the shown number matches the stored one.
                GlobalVariables.intCharms[2]--;
                GlobalVariables.SaveCharms();

                SetCharmNumbers();
            }

        }

        private void AnimationFirstEntry()
        {
            ButtonsInAnimation();
        }

        /// <summary>
        /// As an async void method, callers continue at once. boolButtonsEnabled becomes true only
        /// after the 300 ms pause and imgRight's 500 ms fade, about 800 ms after the call, so input
        /// can be gated on it.
        /// </summary>
        private async void ButtonsInAnimation()
        {
            CheckCharmCount();
            ImageFadeIn(imgGlowLeft, 0);
            ImageFadeIn(imgGlowRight, 0);
            ImageFadeIn(imgGlowTop, 0);
            ImageFadeIn(imgGlowBottom, 0);

            await Task.Delay(300);

            ImageButtonFadeIn(imgTop, 0);
            ImageButtonFadeIn(imgBottom, 0);
            ImageButtonFadeIn(imgLeft, 0);

            // imgRight is faded inline rather than through ImageButtonFadeIn because that helper
            // returns void and cannot be awaited, and input must wait for this fade to end.
            imgRight.Opacity = 0;
            imgRight.IsVisible = true;
            imgRight.IsEnabled = true;
            await imgRight.FadeTo(1, 500);

            boolButtonsEnabled = true;
        }

        /// <summary>
        /// Fades the buttons, then the glows and result image, and waits for the 500 ms
        /// imgGlowRight fade before deciding what comes next.
        /// </summary>
        private async void ButtonsOutAnimation()
        {
            if (imgCharm1Glow.IsVisible) { ImageFadeOut(imgCharm1Glow, 0); }

            ImageButtonFadeOut(imgLeft, 0);
            ImageButtonFadeOut(imgTop, 0);
            ImageButtonFadeOut(imgBottom, 0);
            ImageButtonFadeOut(imgRight, 0);

            await Task.Delay(300);

            ImageFadeOut(imgGlowBottom, 0);
            ImageFadeOut(imgGlowTop, 0);
            ImageFadeOut(imgGlowLeft, 0);
            ImageFadeOut(imgResult, 0);

            await imgGlowRight.FadeTo(0, 500);

            // Below 12 rounds another round starts through ShuffleDeck. At 12 or more, input is
            // turned off and ShowInterstitial(false) leads to the result screen rather than the
            // main menu.
            if (intRounds < 12)
            {
                ShuffleDeck();
            }
            else
            {
                Console.WriteLine("Round over. Calling show interstitial...");
                boolButtonsEnabled = false;
                ShowInterstitial(false);
            }
        }

        /// <summary>
        /// Resets opacity, rotation and scale so repeated calls start from the same state, waits
        /// 500 ms, then rotates to 20 degrees and scales to 2.5 over 1.5 s while opacity rises to
        /// 0.4 and falls back to 0.
        /// </summary>
        private async void SparkleAnimation(bool boolInitial)
        {
            Console.WriteLine("sparkle animation");
            imgSparkle.Opacity = 0;
            imgSparkle.Rotation = 0;
            imgSparkle.Scale = 1;
            imgSparkle.IsVisible = true;

            await Task.Delay(500);

            // RotateTo and ScaleTo are not awaited so they run alongside the two awaited 750 ms
            // fades, which together also last 1500 ms.
            imgSparkle.RotateTo(20, 1500, Easing.CubicOut);
            imgSparkle.ScaleTo(2.5, 1500, Easing.CubicOut);
            await imgSparkle.FadeTo(0.4, 750);
            await imgSparkle.FadeTo(0, 750);
        }

        /// <summary>
        /// Opacity is set to 0 before the view is made visible so it never flashes fully opaque. It
        /// then waits offset ms and starts a 250 ms fade to f without awaiting it, so the caller
        /// cannot tell when the fade ends.
        /// </summary>
        private async void ImageFadeIn(Microsoft.Maui.Controls.Image view, int offset = 0, float f = 1)
        {
            view.Opacity = 0;
            view.IsVisible = true;

            await Task.Delay(offset);

            view.FadeTo(f, 250);
        }

        /// <summary>
        /// Also re-enables the button, because the fade-out helpers only lower opacity and leave
        /// IsVisible and IsEnabled as they were.
        /// </summary>
        private async void ImageButtonFadeIn(Microsoft.Maui.Controls.ImageButton view, int offset, float f = 1)
        {
            view.Opacity = 0;
            view.IsVisible = true;
            view.IsEnabled = true;

            await Task.Delay(offset);

            view.FadeTo(f, 250);
        }

        /// <summary>
        /// Waits delay ms, then fades to 0 over 250 ms. IsVisible stays true, so the view keeps its
        /// place in the layout at zero opacity.
        /// </summary>
        private async void ImageFadeOut(Microsoft.Maui.Controls.Image input, int delay = 0)
        {
            await Task.Delay(delay);

            input.FadeTo(0, 250);
        }

        private async void ImageButtonFadeOut(Microsoft.Maui.Controls.ImageButton input, int delay)
        {
            await Task.Delay(delay);

            input.FadeTo(0, 250);
        }

        /// <summary>
        /// The popup container turns opaque at once while its glass fades in over 1 s and the body
        /// and rewarded area over 0.5 s. Game buttons stop taking input first.
        /// </summary>
        private void FadeInResult()
        {
            imgGlass.Opacity = 0;
            layoutPopupSub.Opacity = 0;
            layoutRewarded.Opacity = 0;
            layoutPopup.Opacity = 1;

            boolButtonsEnabled = false;

            layoutPopup.IsVisible = true;
            layoutRewarded.IsVisible = true;

            imgGlass.FadeTo(1, 1000);
            layoutPopupSub.FadeTo(1, 500);
            layoutRewarded.FadeTo(1, 500);
        }

        /// <summary>
        /// Each call adds another subscription. Calling it twice without RemoveAdActions in between
        /// would run every handler twice per ad event.
        /// </summary>
        private void SetAdActions()
        {
            sharedAdService.InterstitialAdClosed += InterstitialAdClosedHandler;
            sharedAdService.InterstitialAdLoaded += InterstitialAdLoadedHandler;
            sharedAdService.RewardedAdLoaded += RewardedAdLoadedHandler;
            sharedAdService.RewardedAdRewardGranted += RewardedAdRewardGrantedHandler;
        }

        private void RemoveAdActions()
        {
            sharedAdService.InterstitialAdClosed -= InterstitialAdClosedHandler;
            sharedAdService.InterstitialAdLoaded -= InterstitialAdLoadedHandler;
            sharedAdService.RewardedAdLoaded -= RewardedAdLoadedHandler;
            sharedAdService.RewardedAdRewardGranted -= RewardedAdRewardGrantedHandler;
        }
        /// <summary>
        /// Reads boolLeaving, which ShowInterstitial set before showing the ad, so the page exits
        /// or shows its result only once the ad is dismissed.
        /// </summary>
        private void InterstitialAdClosedHandler(object sender, bool isClosed)
        {
            if (isClosed)
            {
                sharedDataService.Log($"Interstitial closed (MAUI-side Scence)");
                if (boolLeaving)
                {
                    ExitToMainMenu();
                }
                else
                {
                    ShowResult();
                }
            }
        }

        private void InterstitialAdLoadedHandler(object sender, bool isLoaded)
        {
            if (isLoaded)
            {
                sharedDataService.Log($"Interstitial loaded (MAUI-side Scence)");
            }
        }

        /// <summary>
        /// Makes the rewarded-video offer visible and clickable once an ad is ready. CallRewarded
        /// hides it while the ad loads.
        /// </summary>
        private void RewardedAdLoadedHandler(object sender, bool isLoaded)
        {
            if (isLoaded)
            {
                GlobalVariables.Log($"Rewarded ad Loaded - MAUI Side (Scence)");

                layoutRewarded.IsVisible = true;
                tboxVideoBonus.Text = "Double your total points";
                btnPlayRewarded.IsVisible = true;
                btnPlayRewarded.IsEnabled = true;
                btnPlayRewarded.Opacity = 1;
            }
        }

        private void RewardedAdRewardGrantedHandler(object sender, bool isGranted)
        {
            if (isGranted)
            {
                OnRewarded();
                sharedDataService.Log($"Reward granted (MAUI side Scence)");
            }
        }

        private void CallInterstitial()
        {
            try
            {
                sharedAdService.CallInterstitial();
            }
            catch (Exception ex)
            {
                GlobalVariables.Log($"Error calling Scence interstitial: {ex.ToString()}");
            }
        }

        /// <summary>
        /// boolLeaving is stored first because InterstitialAdClosedHandler reads it later. The ad
        /// is skipped, going straight to ExitToMainMenu when leaving is true or ShowResult when
        /// false, in four cases: ads are removed, boolCH_FirstGame is false, no interstitial is
        /// loaded, or anything throws. Only a loaded ad with boolCH_FirstGame true defers the
        /// choice to the closed event.
        /// </summary>
        public void ShowInterstitial(bool leaving)
        {
            boolLeaving = leaving;

            if (GlobalVariables.boolRemoveAds)
            {
                if (leaving)
                {
                    ExitToMainMenu();
                }
                else
                {
                    ShowResult();
                }
                return;
            }

            try
            {
                GlobalVariables.Log($"SHowing interstitial - Scence");

                if (GlobalVariables.boolCH_FirstGame)
                {
                    if (sharedAdService.IsInterstitialLoaded())
                    {
                        sharedAdService.ShowInterstitial();
                    }
                    else
                    {
                        if (leaving)
                        {
                            ExitToMainMenu();
                        }
                        else
                        {
                            ShowResult();
                        }
                    }
                }
                else
                {
                    if (leaving)
                    {
                        ExitToMainMenu();
                    }
                    else
                    {
                        ShowResult();
                    }
                }
            }
            catch
            {
                if (leaving)
                {
                    ExitToMainMenu();
                }
                else
                {
                    ShowResult();
                }
            }
        }

        /// <summary>
        /// boolRewardGiven blocks a new request once a bonus has been paid. The offer is hidden and
        /// labelled Loading..., and RewardedAdLoadedHandler shows it again when the ad arrives.
        /// Exceptions from the ad service are swallowed.
        /// </summary>
        private void CallRewarded()
        {
            if (!boolRewardGiven)
            {
                GlobalVariables.Log($"Call Rewarded - Scence");

                layoutRewarded.IsVisible = false;
                tboxVideoBonus.Text = "Loading...";
                btnPlayRewarded.IsVisible = false;

                try
                {
                    sharedAdService.CallRewarded();
                }
                catch { }

            }
        }

        /// <summary>
        /// Music stops before the video plays. OnRewarded restarts it on success, and the catch
        /// restarts it if showing fails.
        /// </summary>
        private void ShowRewarded()
        {
            try
            {
                GlobalVariables.Log($"Call Rewarded - Scence");
                GlobalVariables.StopBGMusic();
                sharedAdService.ShowRewarded();
            }
            catch
            {
                Toast.Make("Error playing video, try again later.", ToastDuration.Long, 14).Show();
                GlobalVariables.PlayBGMusic();
            }
        }

        /// <summary>
        /// The bonus equals intFinalPoints, so a round ending on 250 points adds another 250
        /// through UpdatePoints. The button is dimmed to 0.5 and disabled, and boolRewardGiven
        /// stops CallRewarded from requesting another ad.
        /// </summary>
        public void OnRewarded()
        {
            Toast.Make(intFinalPoints.ToString() + " Bonus Points awarded!", ToastDuration.Long, 14).Show();

            tboxVideoBonus.Text = intFinalPoints.ToString() + " Bonus Points awarded!";
            btnPlayRewarded.Opacity = 0.5;
            btnPlayRewarded.IsEnabled = false;
            GlobalVariables.UpdatePoints(intFinalPoints);
            PlaySound(GlobalVariables.FXReward);
            GlobalVariables.PlayBGMusic();
            boolRewardGiven = true;
        }

        private string PointsHistory()
        {
            return sharedDataService.GetString("Scores", "PointsHistory", "History: ");
        }

        /// <summary>
        /// Builds a modal popup in code that cannot be dismissed by tapping outside. The user must
        /// choose REPORT, which opens a prefilled error email and closes the popup, or CLOSE, which
        /// ends the process with exit code 0. The exception is logged before the popup is shown.
        /// </summary>
        private async void ExceptionCatcher(string method, Exception e, int intErrorMethod)
        {
            Popup PopupException = new Popup();

            Label labelHeading = new Label()
            {
                Text = "Uh oh...",
                TextColor = Color.FromArgb("#ffe5a312"),
                Padding = 20,
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center
            };

            Label labelDescription = new Label()
            {
                Text = "Unfortunately a problem occurred and the app needs to close." + Environment.NewLine +
                Environment.NewLine + "Please report this error to us for a reward of up to 1,000 bonus points!",
                TextColor = Color.FromArgb("#ffffff"),
                Padding = 20,
            };

            Button btnReport = new Button
            {
                Text = "REPORT",
                BackgroundColor = Color.FromArgb("#00ffffff"),
                TextColor = Color.FromArgb("#ffe5a312"),
                Padding = 5,
                HorizontalOptions = LayoutOptions.Center,
                BorderColor = Color.FromArgb("00ffffff"),
            };

            btnReport.Clicked += (sender, args) =>
            {
                sendErrorMessage(e, intErrorMethod);
                PopupException.CloseAsync();
            };


            Button btnClose = new Button
            {
                Text = "CLOSE",
                BackgroundColor = Color.FromArgb("#00ffffff"),
                TextColor = Color.FromArgb("#ffe5a312"),
                Padding = 5,
                HorizontalOptions = LayoutOptions.Center,
                BorderColor = Color.FromArgb("00ffffff"),
            };

            btnClose.Clicked += (sender, args) =>
            {
                Environment.Exit(0);
            };


            // Width is 80% of the screen in device-independent units. For example, a 1080-pixel
            // display at density 2.75 gives 1080 / 2.75 * 0.8 ≈ 314.
            double screenWidth = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density * 0.8;

            StackLayout stackLayoutPopup1 = new StackLayout()
            {
                Children =
                {
                    labelHeading,
                    labelDescription,
                    btnReport,
                    btnClose
                },
                BackgroundColor = Color.FromArgb("#ff272f44"),
                WidthRequest = screenWidth,
            };

            PopupException.CanBeDismissedByTappingOutsideOfPopup = false;
            PopupException.Content = stackLayoutPopup1;

            sharedDataService.Log($"Exception Catcher: {e?.ToString()}");

            await this.ShowPopupAsync(PopupException);
        }

        /// <summary>
        /// Composes a report with the app version, a prompt for the user to describe what they were
        /// doing, the full exception text and the error method number. It then hands it to the
        /// device mail app as a mailto link. The platform text is fixed to Android.
        /// </summary>
        private async void sendErrorMessage(Exception e, int intErrorMethod)
        {
            string emailSubject = "PMG Error Report";
            string platform = "Android";
            string to = "support@gamestudio.example";
            string emailBody = "Error report for 'Psychic Mini Games' on " + platform + ". v " + GlobalVariables.strCurrentVersion + Environment.NewLine + Environment.NewLine +

              "Thank you for helping us improve. Please take a moment to tell us what you were doing in the app when the problem occurred." + Environment.NewLine + Environment.NewLine +

              "When the problem occurred I was: " + Environment.NewLine + Environment.NewLine +

              "The error generated was: " + e.ToString() + ": (1." + intErrorMethod.ToString() + "in V." + GlobalVariables.strCurrentVersion;

            // The subject and body are escaped, so characters such as & or # in the exception text
            // stay in the body.
            await Launcher.OpenAsync($"mailto:{to}?subject={Uri.EscapeDataString(emailSubject)}&body={Uri.EscapeDataString(emailBody)}");
        }
    }
}
