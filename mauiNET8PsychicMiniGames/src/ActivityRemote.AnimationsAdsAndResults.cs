/*
 * Runs the charm power-ups, board animations, ad events and end-of-game scoring for this page's
 * three-location guessing game. A charm method spends a stored charm and changes the board. When
 * the player has no charm of that kind and is online, it instead builds a purchase popup whose
 * confirm handler adds one charm. Ad handlers are attached by SetAdActions and detached by
 * RemoveAdActions. ShowInterstitial either shows an ad, whose close event later calls ShowResult
 * or ExitToMainMenu, or calls one of them directly. ShowResult computes and saves the points and
 * keeps them in intFinalPoints, which OnRewarded awards a second time when a rewarded ad grants
 * its reward.
 */
using System.Globalization;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls.PlatformConfiguration;


namespace mauiNET8PsychicMiniGames;

public partial class ActivityRemote : ContentPage
{
    private async Task FiftyFiftyAsync()
    {
        string title, message;

        // Index 1 of intCharms holds the Guidance charm count. Zero leads to the purchase offer,
        // and any other count spends one charm on the 50/50 effect.
        if (GlobalVariables.intCharms[1] == 0)
        {
            if (GlobalVariables.boolOnline)
            {
                Billing Billing = new Billing();
                // The price is fetched before the message is built, so the prompt can quote it in
                // the text.
                string itemPrice = await Billing.PurchaseGetPrice("pmg_single_charm");
                title = "Acquire Charm";
                message = "You are out of Guidance charms. Would you like to purchase one for " + itemPrice + "?";

                var popup = new CustomPopup(this, title, message, "Confirm", "Cancel");

                // A charm is added only when PurchaseItemAsync returns true, so a failed or
                // cancelled purchase leaves the count at zero. CheckCharmCount then refreshes the
                // charm state.
                popup.ButtonPositiveClicked += async (sender, e) =>
                {
                    if (await Billing.PurchaseItemAsync("pmg_single_charm", true))
                    {
                        GlobalVariables.intCharms[1]++;
                        GlobalVariables.SaveCharms();
                        CheckCharmCount();
                        await DisplayAlert("Success", "You have 1 Guidance Charm ready for use!", "Close");
                    }
                };
            }
            else
            {
                await DisplayAlert("Internet Required", "Please check your connection settings and try again.", "Close");
            }
        }
        else
        {
            // Disabling the split button stops the charm from being used again. The time-turner
            // button is only dimmed here.
            btnCharmSplit.IsEnabled = false;
            PlaySound(GlobalVariables.FXPowerup, 1f);
            btnCharmTimeTurner.Opacity = 0.5;

            bool5050 = true;
            ImageFadeIn(imgCharm2Glow, 0, 1f);

            Random random = new Random();
            // Random.Next(1, 4) excludes its upper bound, so it returns 1, 2 or 3. For example, 2
            // disables imgLocation2 and drops it to 0.2 opacity, removing it as a choice.
            intHiddenLocation = random.Next(1, 4);

            if (intHiddenLocation == 1)
            {
                imgLocation1.IsEnabled = false;
                imgLocation1.Opacity = 0.2f;
            }
            if (intHiddenLocation == 2)
            {
                imgLocation2.IsEnabled = false;
                imgLocation2.Opacity = 0.2f;
            }
            if (intHiddenLocation == 3)
            {
                imgLocation3.IsEnabled = false;
                imgLocation3.Opacity = 0.2f;
            }
            // The count is decremented only after the effect is applied. SaveCharms stores the new
            // count and SetCharmNumbers updates the displayed numbers.
            GlobalVariables.intCharms[1]--;
            GlobalVariables.SaveCharms();
            SetCharmNumbers();
        }
    }

    private async Task DoubleUpAsync()
    {
        string title, message;

        // Index 2 holds the Abundance charm count and follows the same buy-or-spend pattern as the
        // Guidance charm.
        if (GlobalVariables.intCharms[2] == 0)
        {
            if (GlobalVariables.boolOnline)
            {
                Billing Billing = new Billing();
                string itemPrice = await Billing.PurchaseGetPrice("pmg_single_charm");
                title = "Acquire Charm";
                message = "You are out of Abundance charms. Would you like to purchase one for " + itemPrice + "?";

                var popup = new CustomPopup(this, title, message, "Confirm", "Cancel");

                popup.ButtonPositiveClicked += async (sender, e) =>
                {
                    if (await Billing.PurchaseItemAsync("pmg_single_charm", true))
                    {
                        GlobalVariables.intCharms[2]++;
                        GlobalVariables.SaveCharms();
                        CheckCharmCount();
                        await DisplayAlert("Success", "You have 1 Abundance Charm ready for use!", "Close");
                    }
                };
            }
            else
            {
                await DisplayAlert("Internet Required", "Please check your connection settings and try again.", "Close");
            }
        }
        else
        {
            btnCharmDoublePoints.IsEnabled = false;
            // ShowResult reads boolDoubleUp and doubles the score multiplier, so this flag is the
            // charm's only scoring effect.
            boolDoubleUp = true;
            ImageFadeIn(imgCharm3Glow, 0, 1f);
            PlaySound(GlobalVariables.FXPowerup, 1f);

            GlobalVariables.intCharms[2]--;
            GlobalVariables.SaveCharms();
            SetCharmNumbers();
        }
    }

    private void AnimationFirstEntry()
    {
        // Lets the page accept button input again.
        boolButtonsEnabled = true;
    }

    async void SmokeAnimation()
    {
        // The empty catch discards any error raised while building or committing the animations,
        // so a failed animation never ends the round.
        try
        {
            Animation animSplit1 = new Animation();
            SmokeAnimationSplit(animSplit1);

            Animation animDouble = new Animation();
            SmokeAnimationDouble(animDouble);

            Animation animTimeTurner = new Animation();
            SmokeAnimationTimeTurner(animTimeTurner);

            // Each button gets its own 1500 ms, 16 ms-step, CubicOut animation, and the three run
            // at the same time.
            animSplit1.Commit(this.btnCharmSplit, "Split1", 16, 1500, Easing.CubicOut, (v, c) => { });
            animDouble.Commit(this.btnCharmDoublePoints, "Double", 16, 1500, Easing.CubicOut, (v, c) => { });
            animTimeTurner.Commit(this.btnCharmTimeTurner, "TimeTurner", 16, 1500, Easing.CubicOut, (v, c) => { });
        }
        catch { }
    }

    async void StarAnimation()
    {
        try
        {
            Animation animSplit1 = new Animation();
            // Rotates each charm button one full turn, from 0 to 360 degrees, over the same timing
            // as the smoke fade.
            StarAnimationSplit(animSplit1);


            Animation animDouble = new Animation();
            StarAnimationDouble(animDouble);

            Animation animTimeTurner = new Animation();
            StarAnimationTimeTurner(animTimeTurner);

            animSplit1.Commit(this.btnCharmSplit, "Split1", 16, 1500, Easing.CubicOut, (v, c) => { });
            animDouble.Commit(this.btnCharmDoublePoints, "Double", 16, 1500, Easing.CubicOut, (v, c) => { });
            animTimeTurner.Commit(this.btnCharmTimeTurner, "TimeTurner", 16, 1500, Easing.CubicOut, (v, c) => { });
        }
        catch { }
    }

    // Each charm button gets one child animation: smoke fades it in, a star turns it once.
    void SmokeAnimationSplit(Animation animation) => animation.Add(0, 1, new Animation(v => btnCharmSplit.Opacity = v, 0, 1));
    void SmokeAnimationDouble(Animation animation) => animation.Add(0, 1, new Animation(v => btnCharmDoublePoints.Opacity = v, 0, 1));
    void SmokeAnimationTimeTurner(Animation animation) => animation.Add(0, 1, new Animation(v => btnCharmTimeTurner.Opacity = v, 0, 1));
    void StarAnimationSplit(Animation animation) => animation.Add(0, 1, new Animation(v => btnCharmSplit.Rotation = v, 0, 360));
    void StarAnimationDouble(Animation animation) => animation.Add(0, 1, new Animation(v => btnCharmDoublePoints.Rotation = v, 0, 360));
    void StarAnimationTimeTurner(Animation animation) => animation.Add(0, 1, new Animation(v => btnCharmTimeTurner.Rotation = v, 0, 360));

    private async void SparkleAnimation(int answer)
    {
        // Answers 1 to 3 choose imgSparks1 to imgSparks3, and any other value falls back to
        // imgSparks1. All three are reset to opacity 0 first, so only the chosen one shows.
        Image glow = imgSparks1;
        imgSparks2.Opacity = imgSparks3.Opacity = imgSparks1.Opacity = 0;

        if (answer == 1)
        {
            glow = imgSparks1;
        }
        if (answer == 2)
        {
            glow = imgSparks2;
        }
        if (answer == 3)
        {
            glow = imgSparks3;
        }
        Console.WriteLine("sparkle animation");
        glow.Rotation = 0;
        glow.Scale = 1;
        glow.IsVisible = true;
        // Rotation and scale are not awaited, so they run alongside the two awaited fades. The
        // fades total 750 + 750 = 1500 ms, which matches the rotate and scale length.
        glow.RotateTo(20, 1500, Easing.CubicOut);
        glow.ScaleTo(2.5, 1500, Easing.CubicOut);
        await glow.FadeTo(0.4, 750);
        await glow.FadeTo(0, 750);
    }

    private async void GlowSpinAnimation(int answer)
    {
        // Picks the glow for answer 1 to 3 and falls back to imgGlow1 for any other value.
        Image glow = imgGlow1;
        if (answer == 1)
        {
            glow = imgGlow1;
        }
        if (answer == 2)
        {
            glow = imgGlow2;
        }
        if (answer == 3)
        {
            glow = imgGlow3;
        }

        glow.Opacity = 0;
        glow.IsVisible = true;
        // The fade in, fade out and rotation run one after another, about 500 + 500 + 1000 = 2000
        // ms. ResetRounds is called only after the glow is hidden.
        await glow.FadeTo(0.9, 500);
        await glow.FadeTo(0, 500);
        await glow.RotateTo(45, 1000);
        glow.IsVisible = false;
        ResetRounds();
    }

    private async void AttentionAnimation(ImageButton img)
    {
        // Pulses the button twice between scale 1 and 1.2, four 250 ms steps for 1000 ms in all,
        // and only then moves on to ResetRounds.
        img.Scale = 1f;
        await img.ScaleTo(1.2, 250, Easing.CubicOut);
        await img.ScaleTo(1f, 250, Easing.CubicOut);
        await img.ScaleTo(1.2, 250, Easing.CubicOut);
        await img.ScaleTo(1f, 250, Easing.CubicOut);
        ResetRounds();
    }

    private async void SlideInImageButton(ImageButton layout, int offset, bool EnableButtons)
    {

        layout.IsVisible = true;
        // The button starts 50 units to the right and waits offset ms. It then slides back and
        // fades to full opacity together over 500 ms. Only the fade is awaited, and input is
        // re-enabled after it when EnableButtons is true.
        layout.TranslationX = 50;
        await Task.Delay(offset);
        layout.TranslateTo(0, 0, 500, Easing.SinOut);
        await layout.FadeTo(1, 500, Easing.SinOut);

        if (EnableButtons)
        {
            boolButtonsEnabled = true;
        }
    }

    private async void ImageFadeIn(Image view, int offset, float f)
    {
        // The image is set to opacity 0 before it is made visible, so it does not flash at its old
        // opacity. The 250 ms fade to f is not awaited, so the method returns without waiting for
        // it.
        view.Opacity = 0;
        view.IsVisible = true;
        await Task.Delay(offset);
        view.FadeTo(f, 250);
    }

    private async void ImageButtonFadeIn(ImageButton view, int offset, float f)
    {
        view.Opacity = 0;
        view.IsVisible = true;
        await Task.Delay(offset);
        view.FadeTo(f, 250);
    }

    private async void ImageFadeOut(Image input, int delay)
    {
        await Task.Delay(delay);
        // Only opacity changes. IsVisible stays true, so the faded element keeps its place in the
        // layout.
        input.FadeTo(0, 250);
    }

    private async void ImageButtonFadeOut(ImageButton input, int delay)
    {
        await Task.Delay(delay);
        input.FadeTo(0, 250);
    }


    private void FadeInResult()
    {
        // All three panels are set to opacity 0 before they become visible, so they fade in from
        // nothing. The glass takes 1000 ms and the panels 500 ms, and input is blocked while the
        // result is shown.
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


    #region MediationAdmob 
    private void SetAdActions()
    {
        // Each += adds another subscription. SetAdActions must therefore be paired with
        // RemoveAdActions, or a second call would run every handler twice per event.
        sharedAdService.InterstitialAdClosed            += InterstitialAdClosedHandler;
        sharedAdService.InterstitialAdLoaded            += InterstitialAdLoadedHandler;
        sharedAdService.RewardedAdLoaded                += RewardedAdLoadedHandler;
        sharedAdService.RewardedAdRewardGranted         += RewardedAdRewardGrantedHandler;    
    }
    private void RemoveAdActions()
    {
        sharedAdService.InterstitialAdClosed            -= InterstitialAdClosedHandler;
        sharedAdService.InterstitialAdLoaded            -= InterstitialAdLoadedHandler;
        sharedAdService.RewardedAdLoaded                -= RewardedAdLoadedHandler;
        sharedAdService.RewardedAdRewardGranted         -= RewardedAdRewardGrantedHandler;
    }


    private void InterstitialAdClosedHandler(object sender, bool isClosed)
    {
        if (isClosed)
        {
            sharedDataService.Log("Interstitial closed (MAUI-side Remote)");

            // boolLeaving was set by ShowInterstitial before the ad was shown. It decides whether
            // closing the ad leaves the page or reveals the round result.
            if (boolLeaving) { ExitToMainMenu(); } else { ShowResult(); }
        }
    }

    void InterstitialAdLoadedHandler(object sender, bool isLoaded)
    {
        if (isLoaded)
        {
            sharedDataService.Log("Interstitial loaded (MAUI-side Remote)");
        }
    }

    void RewardedAdLoadedHandler(object sender, bool isLoaded)
    {
        if (isLoaded)
        {
            GlobalVariables.Log("Rewarded ad Loaded - MAUI Side (Remote)");
            // A loaded rewarded ad restores the offer panel and button that CallRewarded hid while
            // it was loading.
            layoutRewarded.IsVisible = true;
            tboxVideoBonus.Text = "Double your total points";
            btnPlayRewarded.IsVisible = true;
            btnPlayRewarded.IsEnabled = true;
            btnPlayRewarded.Opacity = 1;
        }
    }

    void RewardedAdRewardGrantedHandler(object sender, bool isGranted)
    {
        if (isGranted) 
        { 
            // OnRewarded runs only when the service reports the reward as granted.
            OnRewarded();
            sharedDataService.Log("Reward granted (MAUI side Remote)");
        }
    }
    #endregion

    void CallInterstitial()
    {
        try
        {
            sharedAdService.CallInterstitial();
        }
        catch (Exception e)
        {
            // Load errors are logged and not rethrown, so the game carries on without an ad.
            GlobalVariables.Log("Error calling Remote interstitial: " + e?.ToString());
        }

    }

    public void ShowInterstitial(bool leaving)
    {
        // The flag is stored first, because a shown ad finishes later in
        // InterstitialAdClosedHandler, which reads it.
        boolLeaving = leaving;

        // With ads removed, the next screen is reached at once.
        if (GlobalVariables.boolRemoveAds)
        {
            if (leaving) { ExitToMainMenu(); } else { ShowResult(); }
        }
        else
        {
                try
                {
                    {
                        GlobalVariables.Log("SHowing interstitial - ");

                        // An ad is shown only when boolCH_FirstGame is true and an ad is already
                        // loaded. Every other case, and any exception, goes straight on to the
                        // next screen, so the flow cannot stall waiting for a missing ad.
                        if (GlobalVariables.boolCH_FirstGame && sharedAdService.IsInterstitialLoaded())
                        {
                            sharedAdService.ShowInterstitial();
                        }
                        else
                        {
                            if (leaving) { ExitToMainMenu(); } else { ShowResult(); }
                        }
                    }
                }
                catch
                {
                    if (leaving) { ExitToMainMenu(); } else { ShowResult(); }
                }
        }
    }


    void CallRewarded()
    {
        // Once a reward has been given, no further rewarded ad is requested in this game.
        if (!boolRewardGiven)
        {
            GlobalVariables.Log("Call Rewarded - Remote");
            layoutRewarded.IsVisible = false;
            // "Loading..." stays shown until RewardedAdLoadedHandler restores the panel. If the
            // request throws, the empty catch leaves it that way.
            tboxVideoBonus.Text = "Loading...";
            btnPlayRewarded.IsVisible = false;

            try
            {
                sharedAdService.CallRewarded();
            }
            catch
            {
            }
        }
    }


    void ShowRewarded()
    {
        try
        {
            GlobalVariables.Log("Call Rewarded - Remote");
            sharedAdService.ShowRewarded();
            // Background music is stopped only after ShowRewarded returns without an exception.
            // The catch tells the player about the failure and restarts the music.
            GlobalVariables.StopBGMusic();
        }
        catch
        {
            Toast.Make("Error playing video, try again later.", CommunityToolkit.Maui.Core.ToastDuration.Long, 14).Show();
            GlobalVariables.PlayBGMusic();
        }
    }

    public void OnRewarded()
    {
        // The bonus equals intFinalPoints as set by ShowResult, so the reward doubles the round's
        // points. For example, a 1450-point round adds another 1450.
        Toast.Make(intFinalPoints.ToString() + " Bonus Points awarded!", CommunityToolkit.Maui.Core.ToastDuration.Long, 14).Show();
        tboxVideoBonus.Text = intFinalPoints.ToString() + " Bonus Points awarded!";
        btnPlayRewarded.Opacity = 0.5;
        btnPlayRewarded.IsEnabled = false;
        GlobalVariables.UpdatePoints(intFinalPoints);
            PlaySound(GlobalVariables.FXReward, 1f);
        GlobalVariables.PlayBGMusic();

        // Setting this flag makes CallRewarded ignore later calls.
        boolRewardGiven = true;
    }

    private void ShowResult()
    {
        boolButtonsEnabled = false;
        bool boolBTO = false;
        tboxFinalScore.Text = "FINAL SCORE:  " + intScore.ToString();

        // The base is 50 for the game plus 50 per hit. For example, 5 hits give 50 + 250 = 300.
        int intTotalPoints = 50 + (50 * intScore);

        tboxGameBonus.Text = "+50";
        tboxHits.Text = "+" + (50 * intScore).ToString();

        // Hits beyond 3 earn 100 each and set boolBTO, which is passed to CheckChallenges. For
        // example, 5 hits add (5 - 3) * 100 = 200, for 500 in all.
        if (intScore > 3)
        {
            boolBTO = true;
            tboxBTO.Text = "+" + ((intScore - 3) * 100).ToString();
            intTotalPoints += ((intScore - 3) * 100);
        }
        else
        {
            tboxBTO.Text = "-";
        }

        // A hit in all 8 rounds earns the perfect bonus on top of the extra-hits bonus, so 8 hits
        // give 50 + 400 + 500 + 500 = 1450 before the multiplier.
        if (intScore == 8)
        {
            tboxPerfect.Text = "+500";
            intTotalPoints += 500;
        }
        else
        {
            tboxPerfect.Text = "-";
        }

        // The stored multiplier is doubled for a double-points day and doubled again for the
        // Abundance charm. A base of 1 with both active gives 4x, so 500 becomes 2000.
        double dblMultiplier = GlobalVariables.dblMultiplier;

        if (GlobalVariables.boolDoublePointsDay)
        {
            dblMultiplier *= 2;
        }

        if (boolDoubleUp)
        {
            dblMultiplier *= 2;
        }

        // The invariant culture keeps the decimal point as "." in the display, such as "1.5x",
        // whatever the device locale.
        tboxMultiplier.Text = dblMultiplier.ToString(CultureInfo.InvariantCulture) + "x";
        // Convert.ToInt32 rounds a fractional product to the nearest integer, with halves going to
        // the even neighbour. For example, 1025 * 1.5 = 1537.5 becomes 1538.
        intTotalPoints = Convert.ToInt32(intTotalPoints * dblMultiplier, CultureInfo.InvariantCulture);
        Console.WriteLine("Setting final points...");
        tboxFinalPoints.Text = "TOTAL POINTS:   " + intTotalPoints.ToString(CultureInfo.InvariantCulture);

        FadeInResult();
        PlaySound(GlobalVariables.FXReward, 1f);
        Console.WriteLine("Calling globalvariable.updatepoints...");
        // The points are added and saved before intFinalPoints is stored, so a later OnRewarded
        // awards exactly this total.
        GlobalVariables.UpdatePoints(intTotalPoints);
        Console.WriteLine("Saving score data...");
        SaveScoreData(intScore, intTotalPoints);
        intFinalPoints = intTotalPoints;

        Console.WriteLine("Checking challenges...");
        GlobalVariables.CheckChallenges(boolBTO, DateTime.UtcNow);
    }


    public void SaveScoreData(int score,int points)
    {
        // statsRemote[0] holds the top score, which is replaced only by a strictly higher score.
        if (score > GlobalVariables.statsRemote[0])
        {
            sharedDataService.SaveInt("Scores", "TopScoreRemote", score);
            GlobalVariables.statsRemote[0] = score;
        }

        if (GlobalVariables.boolOnline)
        {
            // The += inside the argument updates the in-memory total statsRemote[1] and saves that
            // new sum in one step.
            sharedDataService.SaveInt("Scores", "TotalPointsRemote", GlobalVariables.statsRemote[1] += points);
            // Each game appends "~RE" and its points to the stored history. For example, "History:
            // ~RE500" becomes "History: ~RE500~RE750".
            sharedDataService.SaveString("Scores", "PointsHistory", PointsHistory() + "~RE" + points.ToString());
        }
    }

    private string PointsHistory()
    {
        // "History: " is passed as the fallback value for when no history has been stored yet.
        return sharedDataService.GetString("Scores", "PointsHistory", "History: ");
    }



    private async void ExceptionCatcher(string method, Exception e, int intErrorMethod)
    {
        // Builds an error popup in code that offers two choices: send a report or close the app.
        Popup PopupException = new Popup();

        Label Title = new Label
        {
            Text = "Uh oh...",
            TextColor = Color.FromArgb("#ffe5a312"),
            Padding = 20,
            FontSize = 16,
            FontAttributes = FontAttributes.Bold,
            HorizontalTextAlignment = TextAlignment.Center,
        };

        Label ReportMessage = new Label
        {
            Text = "Unfortunately a problem occurred and the app needs to close." + Environment.NewLine + Environment.NewLine + "Please report this error to us for a reward of up to 1,000 bonus points!",
            TextColor = Color.FromArgb("#ffffff"),
            Padding = 20,
        };

        Button ReportButton = new Button
        {
            Text = "REPORT",
            BackgroundColor = Color.FromArgb("#00ffffff"),
            TextColor = Color.FromArgb("#ffe5a312"),
            Padding = 5,
            HorizontalOptions = LayoutOptions.Center,
            BorderColor = Color.FromArgb("00ffffff"),
        };
        ReportButton.Clicked += (sender, args) =>
        {
            sendErrorMessage(e, intErrorMethod);
            // The report opens the mail composer and then closes the popup. The app keeps running
            // after this.
            PopupException.CloseAsync();
        };

        Button CloseButton = new Button
        {
            Text = "CLOSE",
            BackgroundColor = Color.FromArgb("#00ffffff"),
            TextColor = Color.FromArgb("#ffe5a312"),
            Padding = 5,
            HorizontalOptions = LayoutOptions.Center,
            BorderColor = Color.FromArgb("00ffffff"),
        };
        CloseButton.Clicked += (sender, args) =>
        {
            // Close ends the process at once with exit code 0.
            Environment.Exit(0);
        };

        // Screen pixels are divided by density to get device-independent units, then scaled to
        // 80%. For example, 1080 / 2.75 * 0.8 is about 314.
        double width = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density * 0.8;

        StackLayout content = new StackLayout
        {
            Children = { Title, ReportMessage, ReportButton, CloseButton },
            BackgroundColor = Color.FromArgb("#ff272f44"),
            WidthRequest = width,

        };

        // Tapping outside cannot dismiss the popup, so the player must choose one of the two
        // buttons.
        PopupException.CanBeDismissedByTappingOutsideOfPopup = false;
        PopupException.Content = content;
        // The exception is logged before the popup appears, so it is recorded even if the player
        // never reports it.
        sharedDataService.Log("Exception Catcher: " + e?.ToString());

        await this.ShowPopupAsync(PopupException);
    }
    private async void sendErrorMessage(Exception e, int intErrorMethod)
    {
        string email = "support@studio.example";
        string subject = "PMG Error Report";
        string platform = "Android";

        // Subject and body are escaped for the mailto URI.
        string body = "Error report for 'Psychic Mini Games' on " + platform + ". v " + GlobalVariables.strCurrentVersion + Environment.NewLine + Environment.NewLine;
        body = body + "Thank you for helping us improve. Please take a moment to tell us what you were doing in the app when the problem occurred." + Environment.NewLine + Environment.NewLine;
        body = body + "When the problem occurred I was: " + Environment.NewLine + Environment.NewLine;
        // The body carries the exception text, the intErrorMethod code and the app version, so a
        // report can be traced to where it arose.
        body = body + "The error generated was: " + e.ToString() + ": (1." + intErrorMethod.ToString() + "in V." + GlobalVariables.strCurrentVersion;
        // Launcher.OpenAsync passes the mailto URI to the device's mail handler, which opens a
        // prefilled message that the player still has to send.
        await Microsoft.Maui.ApplicationModel.Launcher.OpenAsync($"mailto:{email}?subject={Uri.EscapeDataString(subject)}&body={Uri.EscapeDataString(body)}");
    }


}
