/*
 * Runs the in-game side of one chakra guessing session: spending or buying charms, the chakra,
 * spiral, beam and glow animations, ad event handling, and final scoring. A round's visuals run as
 * fire-and-forget async steps: BeamStretchAnimation grows the beam and then triggers BlockGlow,
 * HideSpirals and ResetChakras. ResetChakras either fades the chakras back in for the next round
 * or, once intRounds reaches 16, calls ShowInterstitial. ShowInterstitial either shows an ad, with
 * InterstitialAdClosedHandler continuing afterwards, or goes straight to ShowResult or
 * ExitToMainMenu. ShowResult computes the points and stores them in intFinalPoints, which
 * OnRewarded later grants again as the video bonus. Ad handlers are attached with SetAdActions and
 * must be detached with RemoveAdActions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Maui.Alerts;
using System.Globalization;
using CommunityToolkit.Maui.Core;
using Plugin.InAppBilling;


namespace mauiNET8PsychicMiniGames;

public partial class ActivitySentience : ContentPage
{
    /// <summary>
    /// When charm slot 1 is empty and the device is online, fetches the price and subscribes a
    /// purchase handler to a confirm popup. Otherwise it spends one charm to leave only two chakras
    /// selectable.
    /// </summary>
    async Task FiftyFiftyAsync ()
    {
       if (GlobalVariables.intCharms[1] == 0)
        {
            if (GlobalVariables.boolOnline)
            {
                var billing = new Billing();

                // The price is fetched before the prompt is built because the prompt text embeds
                // the returned price string.
                var resultPrice = await billing.PurchaseGetPrice("pmg_single_charm");

                string caption = "Acquire Charm";
                string text = "You are out of Guidance charms. Would you like to purchase one for " + resultPrice + "?";

                var popup = new CustomPopup(this, caption, text, "Confirm", "Cancel", "");
                // The purchase runs only when the positive button is raised. A false result leaves
                // the charm count unchanged. A true result increments, saves and refreshes the
                // count through CheckCharmCount.
                popup.ButtonPositiveClicked += async (object sender, EventArgs e) =>

                    {
                        var result = await billing.PurchaseItemAsync("pmg_single_charm", true);

                        if (result)
                        {
                            GlobalVariables.intCharms[1]++;
                            GlobalVariables.SaveCharms();
                            CheckCharmCount();
                            await DisplayAlert("Success", "You have 1 Guidance Charm ready for use!", "Close");
                        }
                    };

            }
            else { await DisplayAlert("Internet Required", "Please check your connection settings and try again.", "Close"); }

        } else

        {
            btnCharmSplit.IsEnabled = false;

            PlaySound(GlobalVariables.FXPowerup);

            bool5050 = true;

            // The other charm button is dimmed to half opacity but not disabled here.
            btnCharmTimeTurner.Opacity = 0.50;
            ImageFadeIn(imgCharm2Glow, 0, 1);

            var random = new Random();

            // Random.Next(1, 8) excludes its upper bound, so both picks fall in 1..7. The loop
            // rerolls the second pick until it differs; for example 3 and 3 may become 3 and 6.
            intSplitCard1 = random.Next(1, 8);
            intSplitCard2 = random.Next(1, 8);

            while (intSplitCard2 == intSplitCard1)
            {
                intSplitCard2 = random.Next(1, 8);
            }

            // Each line disables and dims a chakra unless it is one of the two picks. With picks 3
            // and 6, chakras 1, 2, 4, 5 and 7 drop to 0.20 opacity.
            if (intSplitCard1 != 1 && intSplitCard2 != 1) { imgChakra1.IsEnabled = false;  imgChakra1.Opacity = 0.20; }
            if (intSplitCard1 != 2 && intSplitCard2 != 2) { imgChakra2.IsEnabled = false; imgChakra2.Opacity = 0.20; }
            if (intSplitCard1 != 3 && intSplitCard2 != 3) { imgChakra3.IsEnabled = false; imgChakra3.Opacity = 0.20; }
            if (intSplitCard1 != 4 && intSplitCard2 != 4) { imgChakra4.IsEnabled = false; imgChakra4.Opacity = 0.20; }
            if (intSplitCard1 != 5 && intSplitCard2 != 5) { imgChakra5.IsEnabled = false; imgChakra5.Opacity = 0.20; }
            if (intSplitCard1 != 6 && intSplitCard2 != 6) { imgChakra6.IsEnabled = false; imgChakra6.Opacity = 0.20; }
            if (intSplitCard1 != 7 && intSplitCard2 != 7) { imgChakra7.IsEnabled = false; imgChakra7.Opacity = 0.20; }

            // The decrement is saved right away, so the charm stays spent even if the round is
            // abandoned.
            GlobalVariables.intCharms[1]--;
            GlobalVariables.SaveCharms();
            SetCharmNumbers();
        }
    }

    /// <summary>
    /// Follows the same purchase flow as FiftyFiftyAsync, using charm slot 2 and the same product
    /// id. Spending a charm sets boolDoubleUp, which ShowResult uses to double the multiplier.
    /// </summary>
    async Task DoubleUpAsync()
    {
        if (GlobalVariables.intCharms[2] == 0)
        {
            if (GlobalVariables.boolOnline)
            {
                var billing = new Billing();

                var resultPrice = await billing.PurchaseGetPrice("pmg_single_charm");

                string caption = "Acquire Charm";
                string text = "You are out of Abundance charms. Would you like to purchase one for " + resultPrice + "?";

                var popup = new CustomPopup(this, caption, text, "Confirm", "Cancel", "");
                popup.ButtonPositiveClicked += async (object sender, EventArgs e) =>

                    {
                        var result = await billing.PurchaseItemAsync("pmg_single_charm", true);

                        if (result)
                        {
                            GlobalVariables.intCharms[2]++;
                            GlobalVariables.SaveCharms();
                            CheckCharmCount();
                            await DisplayAlert("Success", "You have 1 Abundance Charm ready for use!", "Close");
                        }
                    };


            }
            else { await DisplayAlert("Internet Required", "Please check your connection settings and try again.", "Close"); }
        }

        else
        {

            btnCharmDoublePoints.IsEnabled = false;
            boolDoubleUp = true;
            ImageFadeIn(imgCharm3Glow, 0, 1);
            PlaySound(GlobalVariables.FXPowerup);

            GlobalVariables.intCharms[2]--;
            GlobalVariables.SaveCharms();
            SetCharmNumbers();
        }
    }

    /// <summary>
    /// Sets every chakra to opacity 0 before making it visible, so none flashes in at full opacity.
    /// The base fades in first, the glow plays after 1 s, and the chakras fade in 0.5 s after that.
    /// As an async void method, its caller continues immediately.
    /// </summary>
    async void AnimationFirstEntry()
    {
        imgChakraBase.Opacity = 0;
        imgChakra1.Opacity = imgChakra2.Opacity = imgChakra3.Opacity = imgChakra4.Opacity = imgChakra5.Opacity = imgChakra6.Opacity = imgChakra7.Opacity = 0;
        imgChakra6.IsVisible = imgChakra7.IsVisible = imgChakra5.IsVisible = imgChakra4.IsVisible = imgChakra3.IsVisible = imgChakra2.IsVisible = imgChakra1.IsVisible = true;

        imgGlowWin.Opacity = 0; imgGlowWin.IsVisible = true;
        imgSparkle.Opacity = 0; imgSparkle.IsVisible = true;


        ImageFadeIn(imgChakraBase, 0, 1);

        await Task.Delay(1000);

        GlowAnimation();

        await Task.Delay(500);

        FadeInChakras();
        boolButtonsEnabled = true;
    }


    /// <summary>
    /// Points all three views at one shared smoke source and plays them. After 2.9 s it switches
    /// all three to a different resource in the same way.
    /// </summary>
    async void SmokeAnimation ()
    {
        gifSmoke1X.SourceType = CommunityToolkit.Maui.Core.MediaSourceType.Resource;
        gifSmoke2X.SourceType = CommunityToolkit.Maui.Core.MediaSourceType.Resource;
        gifSmoke3X.SourceType = CommunityToolkit.Maui.Core.MediaSourceType.Resource;

        gifSmoke1X.ShouldAutoPlay= gifSmoke2X.ShouldAutoPlay = gifSmoke3X.ShouldAutoPlay= true;

        gifSmoke1X.Source = MediaSource.FromResource("animsmoke.gif");

        gifSmoke2X.Source = gifSmoke1X.Source;

        gifSmoke3X.Source = gifSmoke1X.Source;

        gifSmoke1X.Play();
        gifSmoke2X.Play();
        gifSmoke3X.Play();

        await Task.Delay(2900);

        gifSmoke1X.Source = MediaSource.FromResource("nonexist.gif");

        gifSmoke2X.Source = gifSmoke1X.Source;

        gifSmoke3X.Source = gifSmoke1X.Source;

    }

    /// <summary>
    /// Plays the star clip and clears its source after 4 s.
    /// </summary>
    async void StarAnimation()
    {

        gifStarsX.SourceType = CommunityToolkit.Maui.Core.MediaSourceType.Resource;
        gifStarsX.ShouldAutoPlay= true;
        gifStarsX.Source = MediaSource.FromResource("win_stars.gif");


        gifStarsX.Play();

        await Task.Delay(4000);

        gifStarsX.Source = null;

    }

    /// <summary>
    /// Timeline: glow fades in and sparkle rises to 0.2 over 0–0.5 s, while the glow rotates 45°
    /// over 1 s. The glow then fades out from 0.5 s to 1.0 s. The awaited sparkle fade runs from
    /// 1.0 s to 1.5 s, after which both views are hidden.
    /// </summary>
    async void GlowAnimation()
    {
        imgGlowWin.Opacity = 0; imgGlowWin.IsVisible = true;
        imgSparkle.Opacity = 0; imgSparkle.IsVisible = true;
        imgGlowWin.Rotation = 0;

        imgGlowWin.FadeTo(1.0, 500, Easing.CubicIn);

        imgSparkle.FadeTo(0.2, 500);

        imgGlowWin.RotateTo(45.0, 1000);

        await Task.Delay(500);

        await imgGlowWin.FadeTo(0, 500);

        imgGlowWin.FadeTo(0, 500,Easing.CubicIn);

        await imgSparkle.FadeTo(0, 500);

        imgGlowWin.IsVisible = false;
        imgSparkle.IsVisible = false;

    }

    /// <summary>
    /// Opacity is zeroed and the view made visible before the delay, so the view sits invisible
    /// during the offset and does not show its old opacity. It then fades to f over 250 ms without
    /// being awaited.
    /// </summary>
    async void ImageFadeIn (Image view, int offset, float f)
    {
        view.Opacity = 0;
        view.IsVisible = true;

        await Task.Delay(offset);

        view.FadeTo(f,250);
    }

    async void ImageButtonFadeIn(ImageButton view, int offset, float f)
    {
        view.Opacity = 0;
        view.IsVisible = true;

        await Task.Delay(offset);

        view.FadeTo(f, 250);
    }

    /// <summary>
    /// Only opacity changes here; IsVisible stays true after the fade. FadeOutSpiral's visibility
    /// check therefore still passes for views that have already faded.
    /// </summary>
    async void ImageFadeOut (Image input, int delay)
    {
        await Task.Delay(delay);

        input.FadeTo(0, 250);
    }

    async void ImageButtonFadeOut(ImageButton input, int delay)
    {
        await Task.Delay(delay);

        input.FadeTo(0, 250);
    }

    /// <summary>
    /// RotateTo targets an absolute angle, so Rotation is reset to 0 before each pass. Without the
    /// reset, the later RotateTo(360) calls would not turn the view. Three passes at 800 ms take
    /// about 2.4 s.
    /// </summary>
    async void RotateAnimation(Image view, uint animDuration)
    {
        int counter = 0;

        while (counter < 3)
        {
            view.Rotation = 0;
            await view.RotateTo(360, animDuration);

            counter++;
        }


    }



    /// <summary>
    /// The fade is awaited so the vibration fires only when the spiral becomes fully opaque.
    /// </summary>
    async void FadeInSpiral (Image view, int offset, int answer)
    {
        view.Opacity = 0;
        view.IsVisible = true;

        await Task.Delay(offset);

        await view.FadeTo(1.0, 500);

        Vibrate(10);

    }

    void FadeOutSpiral (Image view)
    {
        if (view.IsVisible) { ImageFadeOut(view, 0); }
    }

    /// <summary>
    /// On a miss, plays a quieter power-down sound and a short vibration, then flashes the block to
    /// full opacity and fades and hides it over 0.5 s. On a hit, it uses a longer vibration and
    /// PlayHit.
    /// </summary>
    async void BlockGlow (Image block, bool hit)
    {
        if (!hit)
        {
            PlaySound(GlobalVariables.FXPowerdown, 0.5f);

            Vibrate(10);

            block.Opacity = 1;
            block.IsVisible = true;

            await block.FadeTo(0, 500);

            block.IsVisible = false;
        } else

        {

            Vibrate(500);

            PlayHit();
        }
    }

    /// <summary>
    /// Always shows spiral 1, and each answer &gt; k adds spiral k+1, so answer 0 shows one spiral
    /// and answer 6 shows all seven. Spirals 4–7 fade in at 200 ms steps, and each rotation period
    /// is 200 ms longer than the last. Only the fade is delayed; the rotation starts immediately.
    /// </summary>
    async void ShowSpirals (int answer)
    {
        FadeInSpiral(imgSpiral1, 0, answer);

        RotateAnimation(imgSpiral1, 800);


        if (answer > 0)
        {
            FadeInSpiral(imgSpiral2, 0, answer);
            RotateAnimation(imgSpiral2, 1000);
        }

        if (answer > 1)
        {
            FadeInSpiral(imgSpiral3, 0, answer);
            RotateAnimation(imgSpiral3, 1200);
        }

        if (answer > 2)
        {
            FadeInSpiral(imgSpiral4, 200, answer);
            RotateAnimation(imgSpiral4, 1400);
        }

        if (answer > 3)
        {
            FadeInSpiral(imgSpiral5, 400, answer);
            RotateAnimation(imgSpiral5, 1600);
        }

        if (answer > 4)
        {
            FadeInSpiral(imgSpiral6, 600, answer);
            RotateAnimation(imgSpiral6, 1800);
        }

        if (answer > 5)
        {
            FadeInSpiral(imgSpiral7, 800, answer);
            RotateAnimation(imgSpiral7, 2000);

            // The glow follows only when all seven spirals are shown, 1 s after they start.
            await Task.Delay(1000);

            GlowAnimation();
        }



    }

    /// <summary>
    /// Waits 1 s so the spirals stay on screen briefly after the beam lands.
    /// </summary>
    async void HideSpirals()
    {
        await Task.Delay(1000);

        FadeOutSpiral(imgSpiral1);
        FadeOutSpiral(imgSpiral2);
        FadeOutSpiral(imgSpiral3);
        FadeOutSpiral(imgSpiral4);
        FadeOutSpiral(imgSpiral5);
        FadeOutSpiral(imgSpiral6);
        FadeOutSpiral(imgSpiral7);
    }

     /// <summary>
     /// After 1.5 s, all chakras fade out, and the first charm glow fades 500 ms later if it is
     /// showing. After another 500 ms, intRounds below 16 starts the next round; for example, 15
     /// shows "Round 15 of 15". At 16, the session ends through ShowInterstitial(false), which
     /// leads to ShowResult.
     /// </summary>
     async void ResetChakras ()
    {
        await Task.Delay(1500);

        ImageButtonFadeOut(imgChakra1, 0);
        ImageButtonFadeOut(imgChakra2, 0);
        ImageButtonFadeOut(imgChakra3, 0);
        ImageButtonFadeOut(imgChakra4, 0);
        ImageButtonFadeOut(imgChakra5, 0);
        ImageButtonFadeOut(imgChakra6, 0);
        ImageButtonFadeOut(imgChakra7, 0);

        if (imgCharm1Glow.IsVisible)
        {
            ImageFadeOut(imgCharm1Glow, 500);
        }

        await Task.Delay(500);

        if (intRounds < 16)
        {
            FadeInChakras();

            tboxRound.Text = "Round " + intRounds.ToString() + " of 15";
            return;
        }

        ShowInterstitial(false);
    }

     /// <summary>
     /// Re-enables all seven chakras, undoing any split dimming, and refreshes charm state through
     /// CheckCharmCount before the fade-ins restore full opacity.
     /// </summary>
     void FadeInChakras ()
    {
        imgChakra1.IsEnabled = imgChakra2.IsEnabled = imgChakra3.IsEnabled = imgChakra4.IsEnabled = imgChakra5.IsEnabled = imgChakra6.IsEnabled = imgChakra7.IsEnabled = true;
        CheckCharmCount();
        ImageButtonFadeIn(imgChakra1, 0, 1);
        ImageButtonFadeIn(imgChakra2, 0, 1);
        ImageButtonFadeIn(imgChakra3, 0, 1);
        ImageButtonFadeIn(imgChakra4, 0, 1);
        ImageButtonFadeIn(imgChakra5, 0, 1);
        ImageButtonFadeIn(imgChakra6, 0, 1);
        ImageButtonFadeIn(imgChakra7, 0, 1);

        boolButtonsEnabled = true;
    }

    /// <summary>
    /// AnchorY 1.0 pins the beam at its bottom edge, so scaling Y from 0 to ratio grows it upward
    /// over the given duration.
    /// </summary>
    async void BeamStretchAnimation(bool hit, Image block, float ratio, uint duration)
    {
        try
        {
            gifBeam.ScaleY = 0;
            gifBeam.AnchorY = 1.0;

            ImageFadeIn(gifBeam, 20, 1.0f);

            await gifBeam.ScaleYTo(ratio, duration, Easing.CubicOut);

            BlockGlow(block, hit);

            HideSpirals();

            ImageFadeOut(gifBeam, 1000);

            ResetChakras();
        }
        catch {
            // The catch repeats the follow-up steps, so ResetChakras still advances the round if
            // the scale animation throws.
            BlockGlow(block, hit);

            HideSpirals();

            ImageFadeOut(gifBeam, 1000);

            ResetChakras();
        }
    }

    /// <summary>
    /// Disables input, then reveals the result overlay: the glass fades in over 1 s and the score
    /// and reward panels over 0.5 s.
    /// </summary>
    void FadeInResult ()
    {
        imgGlass.Opacity = 0;

        layoutPopupSub.Opacity = 0;
        layoutRewarded.Opacity = 0;
        layoutPopup.Opacity = 1.0;
        boolButtonsEnabled = false;

        layoutPopup.IsVisible = true;
        layoutRewarded.IsVisible = true;

        imgGlass.FadeTo(1, 1000);
        layoutPopupSub.FadeTo(1, 500);
        layoutRewarded.FadeTo(1, 500);

    }

    #region Google Ads

    /// <summary>
    /// SetAdActions and RemoveAdActions must be paired. Subscribing twice without removing would
    /// run every handler twice per ad event.
    /// </summary>
    void SetAdActions()
    {
        sharedAdService.InterstitialAdClosed += InterstitialAdClosedHandler;
        sharedAdService.InterstitialAdLoaded += InterstitialAdLoadedHandler;

        sharedAdService.RewardedAdLoaded += RewardedAdLoadedHandler;
        sharedAdService.RewardedAdRewardGranted += RewardedAdRewardGrantedHandler;
    }

    void RemoveAdActions()
    {
        sharedAdService.InterstitialAdClosed -= InterstitialAdClosedHandler;
        sharedAdService.InterstitialAdLoaded -= InterstitialAdLoadedHandler;

        sharedAdService.RewardedAdLoaded -= RewardedAdLoadedHandler;
        sharedAdService.RewardedAdRewardGranted -= RewardedAdRewardGrantedHandler;
    }

    /// <summary>
    /// boolLeaving, set by ShowInterstitial, decides whether closing the ad exits the page or shows
    /// the result.
    /// </summary>
    void InterstitialAdClosedHandler(object sender, bool isClosed)
    {
        if (isClosed)
        {
            sharedDataService.Log("Interstitial closed (MAUI-side Sentience)");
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

    void InterstitialAdLoadedHandler(object sender, bool isLoaded)
    {
        if (isLoaded)
        {
            sharedDataService.Log("Interstitial loaded (MAUI-side Sentience)");
        }
    }

    /// <summary>
    /// Restores the reward offer that CallRewarded hid while the ad loaded.
    /// </summary>
    void RewardedAdLoadedHandler(object sender, bool isLoaded)
    {
        if (isLoaded)
        {
            GlobalVariables.Log("Rewarded ad Loaded - MAUI Side (Sentience)");
            layoutRewarded.IsVisible = true;
            tboxVideoBonus.Text = "Double your total points";
            btnPlayRewarded.Opacity = 1.0;
            btnPlayRewarded.IsEnabled = true;
            btnPlayRewarded.IsVisible = true;
        }
    }

    void RewardedAdRewardGrantedHandler(object sender, bool isGranted)
    {
        if (isGranted)
        {
            OnRewarded();
            sharedDataService.Log("Reward granted (MAUI side Sentience)");
        }
    }

    /// <summary>
    /// Ad service errors are logged and not rethrown.
    /// </summary>
    void CallInterstitial()
    {
        try
        {
            sharedAdService.CallInterstitial();
        }
        catch (Exception ex)
        {
            GlobalVariables.Log("Error calling Sentience interstitial: " + ex);
        }
    }

    /// <summary>
    /// With ads removed, continues at once. Otherwise the ad is shown only when boolCH_FirstGame is
    /// set and an interstitial is loaded, and the continuation then waits for
    /// InterstitialAdClosedHandler. Every other case, including an exception, continues directly.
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
        } else
        {
            try
            {
                
                GlobalVariables.Log("SHowing interstitial - ");

                // The inner if has no braces, so the else below pairs with the outer
                // boolCH_FirstGame check.
                if (GlobalVariables.boolCH_FirstGame)
                    if (sharedAdService.IsInterstitialLoaded())
                    { sharedAdService.ShowInterstitial(); }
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





    }

    /// <summary>
    /// Does nothing once boolRewardGiven is set. Otherwise it hides the offer and shows
    /// "Loading..." until RewardedAdLoadedHandler re-shows it.
    /// </summary>
    void CallRewarded() //Calls the rewarded video ad to be loaded
    {
        if (!boolRewardGiven)
        {
            GlobalVariables.Log("Call Rewarded - Sentience");

            layoutRewarded.IsVisible = false;
            tboxVideoBonus.Text = "Loading...";
            btnPlayRewarded.IsVisible = false;

            try
            {
                sharedAdService.CallRewarded();
            }
            catch
            {
                //ad error, reward been skipped
            }

        }
    }

    /// <summary>
    /// Music is stopped before the video. OnRewarded restarts it after a reward, and the catch
    /// restarts it after a failure.
    /// </summary>
    void ShowRewarded()
    {
        try
        {
            GlobalVariables.Log("Call Rewarded - Sentience");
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
    /// Grants intFinalPoints a second time, which doubles the session total; a 1200 point result
    /// adds 1200 more. Setting boolRewardGiven stops CallRewarded from offering the reward again.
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
    #endregion

    void ShowResult()
    {
        boolButtonsEnabled = false;

        bool boolBonusRound = false;

        tboxFinalScore.Text = "FINAL SCORE:  " + intScore.ToString();

        // Each session pays 50 plus 50 per hit, and each hit beyond 2 adds 100.
        int totalPoints = 50 + (50 * intScore);
        tboxGameBonus.Text = "+50";
        tboxHits.Text = "+" + (50 * intScore).ToString();

        if (intScore > 2)
        {
            boolBonusRound = true;

            tboxBTO.Text = "+" + ((intScore - 2) * 100).ToString();
            totalPoints = totalPoints + ((intScore - 2) * 100);
        }
        else { tboxBTO.Text = "-"; }

        // A perfect 15 gives 50 + 750 + 1300 + 500 = 2600 before the multiplier.
        if (intScore == 15)
        {
            tboxPerfect.Text = "+500";
            totalPoints = totalPoints + 500;
        }
        else { tboxPerfect.Text = "-"; }

        // The day bonus and the Abundance charm each double the base multiplier. For example,
        // score 5 with multiplier 1 and the charm gives 50 + 250 + 300 = 600, then 600 × 2 = 1200.
        double m = GlobalVariables.dblMultiplier;

        if (GlobalVariables.boolDoublePointsDay)
            { m = m * 2; }

        if (boolDoubleUp == true)
            { m = m * 2; }

        // Invariant culture keeps the decimal point as '.' regardless of device locale.
        tboxMultiplier.Text = m.ToString(System.Globalization.CultureInfo.InvariantCulture) + "x";

        // Convert.ToInt32 rounds half to even, so a product such as 62.5 becomes 62.
        totalPoints = Convert.ToInt32(totalPoints * m, System.Globalization.CultureInfo.InvariantCulture);
        Console.WriteLine("Setting final points...");

        tboxFinalPoints.Text = "TOTAL POINTS:   " + totalPoints.ToString(System.Globalization.CultureInfo.InvariantCulture);

        FadeInResult();

        PlaySound(GlobalVariables.FXReward);

        Console.WriteLine("Calling globalvariable.updatepoints...");
       GlobalVariables.UpdatePoints(totalPoints);


        Console.WriteLine("Saving score data...");
        SaveScoreData(intScore, totalPoints);

        // Stored for OnRewarded, which awards this same amount as the video bonus.
        intFinalPoints = totalPoints;

        Console.WriteLine("Checking challenges...");
        // The bonus round flag passed here is true only when more than two hits were scored.
        GlobalVariables.CheckChallenges(boolBonusRound, DateTime.UtcNow);
    }

    /// <summary>
    /// The top score is saved whenever it is beaten, online or not. Running totals and history are
    /// saved only when online.
    /// </summary>
    public void SaveScoreData(int score, int points)
    {
        if (score > GlobalVariables.statsSentience[0]) { sharedDataService.SaveInt("Scores", "TopScoreSentience", score); GlobalVariables.statsSentience[0] = score; }

        if (GlobalVariables.boolOnline)
        {
            // The += updates the in-memory total and passes the new value to SaveInt in one step.
            sharedDataService.SaveInt("Scores", "TotalPointsSentience", GlobalVariables.statsSentience[1] += points);
            // Appends "~ST" and the points to the stored history; the first entry yields "History:
            // ~ST1200".
            sharedDataService.SaveString("Scores", "PointsHistory", PointsHistory() + "~ST" + points.ToString());
        }
    }

    string PointsHistory()
    {

        // "History: " is the value returned when no history has been stored yet.
        return sharedDataService.GetString("Scores", "PointsHistory", "History: ");
    }
}
