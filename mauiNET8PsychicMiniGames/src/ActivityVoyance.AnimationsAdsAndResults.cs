/*
 * Runs the end-of-game flow of this game screen: staggered fade animations for the answer buttons
 * and the result popup, the interstitial and rewarded-ad hooks, score calculation and saving, and
 * an error popup that can start an email report. ShowInterstitial is called after a game or when
 * leaving. It either shows an interstitial, whose closed event later resumes through the
 * boolLeaving flag, or goes straight to ShowResult or ExitToMainMenu. ShowResult computes and
 * saves the points and keeps them in intFinalPoints, so a later rewarded video can award the same
 * amount again through OnRewarded. Ad handlers are attached by SetAdActions and detached by
 * RemoveAdActions, which must be called in pairs.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;

using CommunityToolkit.Maui.Views;
using System.Globalization;

namespace mauiNET8PsychicMiniGames;

public partial class ActivityVoyance : ContentPage
{
    //FUNCTIONS FOR THIS ACTIVITY BELOW

    private async void ImageButtonFadeIn(ImageButton view, int offset, float f)
    {
        // Opacity is zeroed before the view is made visible, so it starts transparent and fades up
        // to f instead of flashing at its previous opacity.
        view.Opacity = 0;
        view.IsVisible = true;

        // The delay staggers a group of views; the fade itself is not awaited, so callers return
        // immediately.
        await Task.Delay(offset);
        view.FadeTo(f, 250);
    }

    private async void ImageFadeOut(Image input, int delay)
    {
        await Task.Delay(delay);
        // Only opacity is animated; IsVisible stays true, so the view keeps its place in the
        // layout after fading.
        input.FadeTo(0, 250);
    }
    private async void ImageButtonFadeOut(ImageButton input, int delay)
    {
        await Task.Delay(delay);
        input.FadeTo(0, 250);
    }

    private void FadeButtonsIn()
    {
        // Images fade to half opacity and buttons to full, each starting 50 ms after the previous
        // one, so the last button starts at 400 ms and finishes at 400 + 250 = 650 ms.
        ImageFadeIn(img1, 0, 0.5f);
        ImageFadeIn(img2, 50, 0.5f); ImageFadeIn(img3, 100, 0.5f); ImageFadeIn(img4, 150, 0.5f); ImageFadeIn(img5, 200, 0.5f);

        ImageButtonFadeIn(btn1, 200, 1); ImageButtonFadeIn(btn2, 250, 1); ImageButtonFadeIn(btn3, 300, 1); ImageButtonFadeIn(btn4, 350, 1); ImageButtonFadeIn(btn5, 400, 1);

        // Input is re-enabled at once, while the fades are still running, because none of the
        // calls above are awaited.
        boolButtonsEnabled = true;
		btn1.IsEnabled = true; btn2.IsEnabled = true; btn3.IsEnabled = true; btn4.IsEnabled = true; btn5.IsEnabled = true;
        CheckCharmCount();
    }

    private void FadeButtonsOut()
    {

        // This is the reverse order of FadeButtonsIn: the buttons leave first, then the images
        // from 200 ms, with the last one finishing at 650 ms.
        ImageButtonFadeOut(btn1, 0); ImageButtonFadeOut(btn2, 50); ImageButtonFadeOut(btn3, 100); ImageButtonFadeOut(btn4, 150); ImageButtonFadeOut(btn5, 200);
        ImageFadeOut(img1, 200); ImageFadeOut(img2, 250); ImageFadeOut(img3, 300); ImageFadeOut(img4, 350); ImageFadeOut(img5, 400);
    }


    private async void SparkleAnimation(bool boolInitial)
    {
        Console.WriteLine("sparkle animation");

        // Rotation and scale are reset on every run, so a repeated sparkle starts from the same
        // state instead of the 20 degrees and 2.5x left by the previous run.
        imgSparks.Opacity = 0;
        imgSparks.Rotation = 0;
        imgSparks.Scale = 1;
        imgSparks.IsVisible = true;

        await Task.Delay(500);
        // Rotation and scaling start without being awaited, so they run alongside the two awaited
        // fades, which together also last 1500 ms.
        imgSparks.RotateTo(20, 1500, Easing.CubicOut);
        imgSparks.ScaleTo(2.5, 1500, Easing.CubicOut);

        await imgSparks.FadeTo(0.4, 750);
        await imgSparks.FadeTo(0, 750);

    }

    private async void RearGlowAnimation()
    {
        imgRearGlow.Opacity = 0;
        imgRearGlow.IsVisible = true;

        await Task.Delay(500);
        await imgRearGlow.FadeTo(0.9, 500);
        await imgRearGlow.FadeTo(0, 500);
        // The rotation runs after the glow has faded to zero, so it is not seen; the image is
        // hidden afterwards.
        await imgRearGlow.RotateTo(45, 1000);
        imgRearGlow.IsVisible = false;

    }

    private void FadeInResult()
    {
        // The children start transparent while the popup container is opaque, so they fade in over
        // it: the glass takes 1000 ms and the panels 500 ms.
        imgGlass.Opacity = 0;
        layoutPopupSub.Opacity = 0;
        layoutRewarded.Opacity = 0;
        layoutPopup.Opacity = 1;
        // Clears the same flag that FadeButtonsIn sets.
        boolButtonsEnabled = false;
        layoutPopup.IsVisible = true;
        layoutRewarded.IsVisible = true;

        imgGlass.FadeTo(1, 1000);
        layoutPopupSub.FadeTo(1, 500);
        layoutRewarded.FadeTo(1, 500);
    }
    
    private void SetAdActions()
    {
        Console.WriteLine("Setting ad actions voyance");
        // Each += adds another subscription, so calling this twice before RemoveAdActions would
        // run every handler twice per event.
        sharedAdService.InterstitialAdClosed += InterstitialAdClosedHandler;
        sharedAdService.InterstitialAdLoaded += InterstitialAdLoadedHandler;
        sharedAdService.RewardedAdLoaded += RewardedAdLoadedHandler;
        sharedAdService.RewardedAdRewardGranted += RewardedAdRewardGrantedHandler;
        Console.WriteLine("Voyance Ad Actions set");
    }

    private void RemoveAdActions()
    {
        // Removing a handler that is not attached does nothing for C# events, so this can run even
        // if SetAdActions was never called.
        sharedAdService.InterstitialAdClosed -= InterstitialAdClosedHandler;
        sharedAdService.InterstitialAdLoaded -= InterstitialAdLoadedHandler;
        sharedAdService.RewardedAdLoaded -= RewardedAdLoadedHandler;
        sharedAdService.RewardedAdRewardGranted -= RewardedAdRewardGrantedHandler;

        Console.WriteLine("Voyance ad actions removed (local)");
    }


    #region "interstitial functions"

    private void CallInterstitial()
    {
        // This only requests an ad, and errors are just logged; ShowInterstitial later falls back
        // if nothing is loaded.
        try { sharedAdService.CallInterstitial(); }
        catch (Exception ex)
        {
            GlobalVariables.Log("Error calling voyance interstitial: " + ex);
        }
    }

    private void InterstitialAdClosedHandler(object sender, bool isClosed)
    {
        if (isClosed)
        {
            sharedDataService.Log("Interstitial closed (MAUI-side Voyance)");

            // ShowInterstitial stored boolLeaving before showing the ad, and it picks where the
            // game continues once the ad is dismissed.
            if (boolLeaving) { ExitToMainMenu(); }
            else { ShowResult(); }
        }
    }

    /// <summary>
    /// called once the interstitial ad has been loaded - logs the event.
    /// </summary>
    private void InterstitialAdLoadedHandler(object sender, bool isLoaded)
    {
        if (isLoaded)
        {
            sharedDataService.Log("Interstitial loaded (MAUI-side Voyance)");
        }
    }

    /// <summary>
    /// shows the interstitial if it is loaded, otherwise exits to the main menu (leaving) or shows the result.
    /// </summary>
    public void ShowInterstitial(bool leaving)
    {
        // Stored first so the closed handler can follow the same route when an ad is actually
        // shown.
        boolLeaving = leaving;

        GlobalVariables.Log("Show interstitial Voyance called");
        // When ads are removed, the same two continuations run directly.
        if (GlobalVariables.boolRemoveAds)
        {
            if (leaving) { ExitToMainMenu(); }
            else { ShowResult(); }

            return;
        }
        try
        {
            // An ad is shown only when boolCH_FirstGame is set and an ad is loaded. Otherwise, or
            // if the ad service throws, the game continues at once, so it never waits for a closed
            // event that will not come.
            if (GlobalVariables.boolCH_FirstGame && sharedAdService.IsInterstitialLoaded())
            {
                GlobalVariables.Log("SHowing interstitial Voyance");
                sharedAdService.ShowInterstitial();
            }
            else
            {
                if (leaving) { ExitToMainMenu(); }
                else { ShowResult(); }
            }
        }
        catch
        {
            if (leaving) { ExitToMainMenu(); }
            else { ShowResult(); }
        }
    }
    #endregion

    #region "rewarded video functions"

    private void CallRewarded()
    {
        // Once a reward has been given, further requests are ignored, so one game can earn the
        // bonus only once.
        if (!boolRewardGiven)
        {
            GlobalVariables.Log("Call Rewarded - Voyance");
            // The panel stays hidden with a loading text until RewardedAdLoadedHandler shows it
            // again with the play button.
            layoutRewarded.IsVisible = false;
            tboxVideoBonus.Text = "Loading...";
            btnPlayRewarded.IsVisible = false;
            try { sharedAdService.CallRewarded(); } catch { }
        }
    }

    private void ShowRewarded()
    {
        try
        {
            GlobalVariables.Log("Call Rewarded - Voyance");
            // Music stops while the video plays; the catch restarts it on failure, and on success
            // OnRewarded restarts it after the reward.
            GlobalVariables.StopBGMusic();
            sharedAdService.ShowRewarded();
        }
        catch
        {
            Toast.Make("Error playing video, try again later.", ToastDuration.Long, 14).Show();
            GlobalVariables.PlayBGMusic();
        }
    }

    private void RewardedAdLoadedHandler(object sender, bool isLoaded)
    {
        if (isLoaded)
        {
            GlobalVariables.Log("Rewarded ad Loaded - MAUI Side (Voyance)");
            layoutRewarded.IsVisible = true;
            tboxVideoBonus.Text = "Double your total points";
            btnPlayRewarded.Opacity = 1;
            btnPlayRewarded.IsEnabled = true;
            btnPlayRewarded.IsVisible = true;
        }
    }

    private void RewardedAdRewardGrantedHandler(object sender, bool isGranted)
    {
        if (isGranted)
        {
            OnRewarded();
            sharedDataService.Log("Reward granted (MAUI side voyance)");
        }
    }

    public void OnRewarded()
    {
        // intFinalPoints holds the total that ShowResult already awarded, so granting it again
        // doubles the game's points; for example, an 825-point game adds another 825.
        Toast.Make(intFinalPoints.ToString() + " Bonus Points awarded!", ToastDuration.Long, 14).Show();

        tboxVideoBonus.Text = intFinalPoints.ToString() + " Bonus Points awarded!";
        btnPlayRewarded.Opacity = 0.5;
        btnPlayRewarded.IsEnabled = false;

        GlobalVariables.UpdatePoints(intFinalPoints);
        PlaySound(GlobalVariables.FXReward, 1, 0);
        GlobalVariables.PlayBGMusic();
        // Setting this blocks CallRewarded, while the button stays disabled at half opacity.
        boolRewardGiven = true;
    }
    #endregion

    /// <summary>
    /// ShowResult handles the calculation and displaying of the player's score at the end of each game.
    /// </summary>
    private void ShowResult()
    {
        Console.WriteLine("SHow result started...");

        boolButtonsEnabled = false;
        bool boolPositiveBrain = false;

        Console.WriteLine("Updating display...");

        tboxFinalScore.Text = "FINAL SCORE:  " + intScore.ToString();
        // The base score is 50 for finishing plus 50 per hit; for example, 6 hits gives 350.
        int intFinalScore = 50 + 50 * intScore;

		tboxGameBonus.Text = "+50";
        tboxHits.Text = "+" + (50 * intScore).ToString();

        // From 5 hits on, each hit beyond 4 adds 100: 6 hits adds 200, making 550, and 20 hits
        // adds 1600.
        if (intScore >= 5)
        {
            boolPositiveBrain = true;
            tboxBTO.Text = "+" + ((intScore - 4) * 100).ToString();
            intFinalScore += (intScore - 4) * 100;
        }
        else { tboxBTO.Text = "-"; }


        // A score of 20 earns the extra 500, so a perfect game is 50 + 1000 + 1600 + 500 = 3150
        // before multipliers.
        if (intScore == 20)
        {
            tboxPerfect.Text = "+500";
            intFinalScore += 500;
        }
        else { tboxPerfect.Text = "-"; }

        Console.WriteLine("Setting multipliers...");

        // The base multiplier is doubled on a double-points day and again for boolDoubleUp, so a
        // base of 1.5 with both becomes 6.
        double dblMultiplier = GlobalVariables.dblMultiplier;
        if (GlobalVariables.boolDoublePointsDay) { dblMultiplier = dblMultiplier * 2; }
        if (boolDoubleUp) { dblMultiplier = dblMultiplier * 2; }

        tboxMultiplier.Text = dblMultiplier.ToString(CultureInfo.InvariantCulture) + "x";
        // Convert.ToInt32 on a double rounds to the nearest integer, with halves going to the even
        // one; 550 at 1.5x gives 825.
        intFinalScore = Convert.ToInt32(intFinalScore * dblMultiplier, CultureInfo.InvariantCulture);

        Console.WriteLine("Setting final points...");

        tboxFinalPoints.Text = "TOTAL POINTS:   " + intFinalScore.ToString(CultureInfo.InvariantCulture);

        FadeInResult();

        PlaySound(GlobalVariables.FXReward, 1, 0);
        Console.WriteLine("Calling globalvariable.updatepoints...");
        
        // Points are credited before saving and before intFinalPoints is set, and that stored
        // value later lets OnRewarded credit the same amount.
        GlobalVariables.UpdatePoints(intFinalScore);

        Console.WriteLine("Saving score data...");
        SaveScoreData(intScore, intFinalScore);

        intFinalPoints = intFinalScore;
        Console.WriteLine("Checking challenges...");
        GlobalVariables.CheckChallenges(boolPositiveBrain, DateTime.UtcNow);
    }

    public void SaveScoreData(int score, int points)
    {
        // statsVoyance[0] holds the best hit count and is saved only when it is beaten.
        if (score > GlobalVariables.statsVoyance[0]) { sharedDataService.SaveInt("Scores", "TopScoreVoyance", score); GlobalVariables.statsVoyance[0] = score; }
        // Totals and history are written only when boolOnline is set; the += updates
        // statsVoyance[1] in memory and passes the new total to SaveInt.
        if (GlobalVariables.boolOnline)
        {
            sharedDataService.SaveInt("Scores", "TotalPointsVoyance", GlobalVariables.statsVoyance[1] += points);
            // Each game appends one entry such as ~VO825 to the stored history string, which
            // starts as "History: " when nothing is stored yet.
            sharedDataService.SaveString("Scores", "PointsHistory", PointsHistory() + "~VO" + points.ToString());
        }
    }

    private string PointsHistory()
    {
        return sharedDataService.GetString("Scores", "PointsHistory", "History: ");
    }

    /// <summary>
    /// exception catcher pops up to notify the user that an error has occurred.
    /// </summary>
    private async void ExceptionCatcher(string method, Exception e, int intErrorMethod)
    {
        var PopupException = new Popup();

        Label ExceptionHeader = new Label();
        ExceptionHeader.Text = "Uh oh...";
        ExceptionHeader.TextColor = Color.FromArgb("#ffe5a312");
        ExceptionHeader.Padding = 20;
        ExceptionHeader.FontSize = 16;
        ExceptionHeader.FontAttributes = FontAttributes.Bold;
        ExceptionHeader.HorizontalTextAlignment = TextAlignment.Center;

        Label ExceptionMessage = new Label();
        ExceptionMessage.Text = "Unfortunately a problem occurred and the app needs to close." + Environment.NewLine + Environment.NewLine + "Please report this error to us for a reward of up to 1,000 bonus points!";
        ExceptionMessage.TextColor = Color.FromArgb("#ffffff");
        ExceptionMessage.Padding = 20;

        Button btnReport = new Button();
        btnReport.Text = "REPORT";
        btnReport.BackgroundColor = Color.FromArgb("#00ffffff");
        btnReport.TextColor = Color.FromArgb("#ffe5a312");
        btnReport.Padding = 5;
        btnReport.HorizontalOptions = LayoutOptions.Center;
        btnReport.BorderColor = Color.FromArgb("00ffffff");
        // Report opens the email and closes the popup without exiting the app; Close ends the
        // process with exit code 0.
        btnReport.Clicked += (sender, args) => { sendErrorMessage(e, intErrorMethod); PopupException.CloseAsync(); };

        Button btnClose = new Button();
        btnClose.Text = "CLOSE";
        btnClose.BackgroundColor = Color.FromArgb("#00ffffff");
        btnClose.TextColor = Color.FromArgb("#ffe5a312");
        btnClose.Padding = 5;
        btnClose.HorizontalOptions = LayoutOptions.Center;
        btnClose.BorderColor = Color.FromArgb("00ffffff");
        btnClose.Clicked += (sender, args) => { Environment.Exit(0); };

        double widthPixels = DeviceDisplay.MainDisplayInfo.Width;
        // Display width is given in pixels, so dividing by density converts it to
        // device-independent units, and the popup takes 80% of that; for example, 1080 / 2.625 *
        // 0.8 ≈ 329.
        double width = widthPixels / DeviceDisplay.MainDisplayInfo.Density * 0.8;

        var PopupLayout = new StackLayout { Children = { ExceptionHeader, ExceptionMessage, btnReport, btnClose }, BackgroundColor = Color.FromArgb("#ff272f44"), WidthRequest = width };
        // The user has to choose one of the two buttons to leave the popup.
        PopupException.CanBeDismissedByTappingOutsideOfPopup = false;
        PopupException.Content = PopupLayout;

        // The e?. access lets a null exception still be logged, with an empty suffix.
        sharedDataService.Log("Exception Catcher: " + e?.ToString());

        await this.ShowPopupAsync(PopupException);
    }

    /// <summary>
    /// sendErrorMessage opens an email with the error message to allow for bug fixing.
    /// </summary>
    private async void sendErrorMessage(Exception e, int intErrorMethod)
    {
        string strTO = "support@mail.example";
        string strSubject = "PMG Error Report";
        string strPlatform = "Android";

        // The body carries the app version, a prompt asking the user to describe what they were
        // doing, and then the exception text with intErrorMethod.
        string strBody = "Error report for 'Psychic Mini Games' on " + strPlatform + ". v " + GlobalVariables.strCurrentVersion + Environment.NewLine + Environment.NewLine;
        strBody = strBody + "Thank you for helping us improve. Please take a moment to tell us what you were doing in the app when the problem occurred." + Environment.NewLine + Environment.NewLine;
        strBody = strBody + "When the problem occurred I was: " + Environment.NewLine + Environment.NewLine;
        // The subject and body are escaped for the mailto URI, so characters like & or # in the
        // message stay in the body.
        strBody = strBody + "The error generated was: " + e.ToString() + ": (1." + intErrorMethod + "in V." + GlobalVariables.strCurrentVersion;

        // Launcher hands the mailto URI to the device's mail app, which opens a draft with the
        // recipient, subject and body filled in.
        await Launcher.OpenAsync($"mailto:{strTO}?subject={Uri.EscapeDataString(strSubject)}&body={Uri.EscapeDataString(strBody)}");
    }
}
