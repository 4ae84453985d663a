/*
 * A seven-choice guessing game page: each tap on one of seven chakra buttons is compared in
 * CheckAnswer with a random result from 0 to 6, then a beam animation is played and the score and
 * round counter are updated. boolButtonsEnabled gates input, and CheckAnswer clears it as soon as
 * a guess is accepted. Three charm counts are kept in GlobalVariables.intCharms and saved through
 * GlobalVariables.SaveCharms. The Time-Turner reads the flags that CheckAnswer leaves behind,
 * boolLastRoundWasHit and boolLastRoundWasSplit, so it can rewind a missed round and re-arm a
 * 50/50. The constructor and ResetGame start music, ads and entry animations, and hide the same
 * set of spiral, block and glow images.
 */
using Android.Media;
using Microsoft.Maui.Dispatching;

namespace mauiNET8PsychicMiniGames;

public partial class ActivitySentience : ContentPage
{
    /// <summary>
    /// Counts correct guesses and grows by one on each hit. No shown code lowers it.
    /// </summary>
    int intScore;
    readonly Random r = new();
    /// <summary>
    /// Starts at 1. CheckAnswer adds one after every accepted guess, and the Time-Turner takes one
    /// back.
    /// </summary>
    int intRounds = 1;
    /// <summary>
    /// The two split cards are 1-based values from 1 to 7. CheckAnswer subtracts one so they can be
    /// compared with the 0-based selection.
    /// </summary>
    int intSplitCard1;
    int intSplitCard2;
    /// <summary>
    /// Input gate: CheckAnswer and the back-button prompt act only while this is true.
    /// </summary>
    bool boolButtonsEnabled;
    /// <summary>
    /// Set by CheckAnswer. The Time-Turner refuses to rewind a round that was a hit.
    /// </summary>
    bool boolLastRoundWasHit;
    bool bool5050;
    bool boolDoubleUp;
    /// <summary>
    /// Lets the Time-Turner restore a 50/50 that was spent on the round it rewinds.
    /// </summary>
    bool boolLastRoundWasSplit;
    int intFinalPoints;
    bool boolRewardGiven;
    bool isAnimationPaused;
    bool boolIsInitialised;
    bool boolLeaving;

    readonly Dependencies.ISharedDataService sharedDataService = GlobalVariables.sharedDataService;
    readonly Dependencies.ISharedAdService sharedAdService = GlobalVariables.sharedAdService;
    readonly Dependencies.ISharedFirebaseService sharedFirebaseService = GlobalVariables.sharedFirebaseService;


    public ActivitySentience()
    {
        InitializeComponent();

        if (!boolIsInitialised)
        {
            // If any step throws, ExceptionCatcher handles it and the remaining steps in this
            // block are skipped. The images below are still hidden.
            try
            {
                if (!GlobalVariables.boolRestarted)
                {
                    // Any failure while stopping is ignored, so initialising and playing the music
                    // still run.
                    try { sharedDataService.StopBGMusic(); } catch { }
                    sharedDataService.InitBGMusic(true);
                    sharedDataService.PlayBGMusic();
                }

                if (GlobalVariables.boolMusicOn && !GlobalVariables.boolRestarted)
                {
                    sharedDataService.PlayBGMusic();
                }
                CallInterstitial();

                SetCharmNumbers();
                AnimationFirstEntry();
                PlaySound(GlobalVariables.FXReward, 1f, 0);
                CallRewarded();
            }
            catch (Exception ex) { ExceptionCatcher("OnCreate()", ex, 2); }

            // Spirals, blocks and glows start hidden. ResetGame hides the same set.
            imgSpiral5.IsVisible = imgSpiral6.IsVisible = imgSpiral7.IsVisible = imgSpiral1.IsVisible = imgSpiral2.IsVisible = imgSpiral3.IsVisible = imgSpiral4.IsVisible = false;
            imgBlock5.IsVisible = imgBlock6.IsVisible = imgBlock7.IsVisible = imgBlock1.IsVisible = imgBlock2.IsVisible = imgBlock3.IsVisible = imgBlock4.IsVisible = false;

            imgGlowWin.IsVisible = false;
            gifBeam.IsVisible = false;
            imgSparkle.IsVisible = false;
            imgCharm3Glow.IsVisible = imgCharm2Glow.IsVisible = imgCharm1Glow.IsVisible = false;

            layoutPopup.IsVisible = false;

            SetAdActions();
            SmokeAnimation();
            StarAnimation();
        }

       
        boolIsInitialised = true;
    }



    /// <summary>
    /// Returns counters and flags to the start of a game. Charm counts live in GlobalVariables and
    /// are not reset.
    /// </summary>
    private void ResetGame()
    {
        intRounds = 1;
        intScore = 0;
        intSplitCard1 = 0;
        intFinalPoints = 0;

        boolRewardGiven = false;
        boolButtonsEnabled = false;
        boolLastRoundWasHit = false;
        bool5050 = false;
        boolDoubleUp = false;
        boolLastRoundWasSplit = false;

        layoutPopup.FadeTo(0, 250);

        FadeInChakras();

        // The round text always names 15 as the total.
        tboxRound.Text = "Round " + intRounds.ToString() + " of 15";
        tboxScore.Text = "Score: 0";

        AnimationFirstEntry( );

        CallInterstitial();

        CallRewarded();

        PlaySound(GlobalVariables.FXReward, 1f, 0);


        imgSpiral5.IsVisible = imgSpiral6.IsVisible = imgSpiral7.IsVisible = imgSpiral1.IsVisible = imgSpiral2.IsVisible = imgSpiral3.IsVisible = imgSpiral4.IsVisible = false;
        imgBlock5.IsVisible = imgBlock6.IsVisible = imgBlock7.IsVisible = imgBlock1.IsVisible = imgBlock2.IsVisible = imgBlock3.IsVisible = imgBlock4.IsVisible = false;

        imgGlowWin.IsVisible = false;
        gifBeam.IsVisible = false;
        imgSparkle.IsVisible = false;
        imgCharm3Glow.IsVisible = imgCharm2Glow.IsVisible = imgCharm1Glow.IsVisible = false;

        layoutPopup.IsVisible = false;
    }

    private void BtnBack_Clicked(object sender, EventArgs e)
    {
        OnBackButtonPressed();
    }

    /// <summary>
    /// The seven chakra handlers pass 0-based selections, 0 to 6, to CheckAnswer.
    /// </summary>
    private void BtnChakra1_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(0);
    }

    private void BtnChakra2_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(1);
    }

    private void BtnChakra3_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(2);
    }

    private void BtnChakra4_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(3);
    }

    private void BtnChakra5_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(4);
    }

    private void BtnChakra6_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(5);
    }

    private void BtnChakra7_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(6);
    }

    private void BtnContinue_Clicked(object sender, EventArgs e)
    {
        ExitToMainMenu();
    }

    private void BtnRetryGame_Clicked(object sender, EventArgs e)
    {
        ResetGame();
    }

    private void btnPlayRewarded_Clicked(object sender, EventArgs e)
    {
        ShowRewarded();
    }

    private async void btnCharmTimeTurner_Clicked(object sender, EventArgs e)
    {
       await TimeTurnerAsync();
    }

    private async void btnCharmSplit_Clicked(object sender, EventArgs e)
    {
        await FiftyFiftyAsync();
    }

    private async void btnCharmDoublePoints_Clicked(object sender, EventArgs e)
    {
        await DoubleUpAsync();
    }

    /// <summary>
    /// Only soundId and volume are passed on. Any exception is swallowed, so a sound failure cannot
    /// interrupt a round.
    /// </summary>
    private void PlaySound(int soundId, float volume = 1, int loop = 0)
    {
        try
        {
            sharedDataService.PlaySound(soundId, volume);
        }
        catch { }
    }

    /// <summary>
    /// Runs only when sound is on. Next(1, 4) yields 1, 2 or 3, and each value picks one of the
    /// three hit sounds.
    /// </summary>
    private void PlayHit()
    {
        try
        {
            if (GlobalVariables.boolSoundOn)
            {
                int intSoundHit = 0;
                //pick a random hit sound
                int intRandom = new Random().Next(1, 4);
                if (intRandom == 1) { intSoundHit = GlobalVariables.FXHitLow; }
                if (intRandom == 2) { intSoundHit = GlobalVariables.FXHitMid; }
                if (intRandom == 3) { intSoundHit = GlobalVariables.FXHitHigh; }

                sharedDataService.PlaySound(intSoundHit, 1f);
            }
        }
        catch { }
    }

    /// <summary>
    /// Scores one guess. The gate is cleared first, so further taps are ignored until something
    /// enables the buttons again.
    /// </summary>
    private void CheckAnswer(int selection)
    {
        if (boolButtonsEnabled)
        {
            boolButtonsEnabled = false;

            // Next(0, 7) yields 0 to 6, the same 0-based range as the selections.
            int intResult = r.Next(0, 7);

            // With a 50/50 active, the result is forced to one of the two split cards. For
            // example, cards 3 and 6 give a result of 2 or 5.
            if (bool5050)
            {
                int intRandomCard = new Random().Next(0, 2);
                if (intRandomCard == 0) { intResult = intSplitCard1 - 1; }
                else { intResult = intSplitCard2 - 1; }  
            }

            if (intResult == selection)
            {
                // A hit shows all seven spirals and stretches a full-length beam onto the first
                // block.
                ShowSpirals(7);
                BeamStretchAnimation(true, imgBlock1, 1f, 1200);
                intScore++;
                boolLastRoundWasHit = true;
            }
            else
            {
                // On a miss, the beam length and duration grow with the result. For example,
                // result 3 gives length 0.50, ShowSpirals(2), imgBlock4 and 200 × 4 = 800 ms.
                // Result 0 keeps length 0 and shows no spirals.
                float beamLength = 0;
                if (intResult == 1) { beamLength = 0.15f; }
                if (intResult == 2) { beamLength = 0.32f; }
                if (intResult == 3) { beamLength = 0.50f; }
                if (intResult == 4) { beamLength = 0.65f; }
                if (intResult == 5) { beamLength = 0.80f; }
                if (intResult == 6) { beamLength = 1.0f; }


                if (intResult > 0) { ShowSpirals(intResult - 1); }

                boolLastRoundWasHit = false;
                BeamStretchAnimation(false, getBlock(intResult), beamLength, Convert.ToUInt32(200 * (intResult + 1)));
            }


            // A 50/50 lasts one round. Recording it here lets a later Time-Turner re-arm it.
            if (bool5050)
            {
                bool5050 = false;
                boolLastRoundWasSplit = true;
                ImageFadeOut(imgCharm2Glow, 0);
            }
            else { boolLastRoundWasSplit = false; }

            tboxScore.Text = "Score : " + intScore;

            intRounds++;
        }
    }

    /// <summary>
    /// Maps a 0-based result to imgBlock1 through imgBlock7. Any value outside 0 to 6 falls back to
    /// imgBlock1.
    /// </summary>
    private Microsoft.Maui.Controls.Image getBlock(int answer)
    {
        Microsoft.Maui.Controls.Image imgBlock = imgBlock1;
        if (answer == 0) { imgBlock = imgBlock1; }
        if (answer == 1) { imgBlock = imgBlock2; }
        if (answer == 2) { imgBlock = imgBlock3; }
        if (answer == 3) { imgBlock = imgBlock4; }
        if (answer == 4) { imgBlock = imgBlock5; }
        if (answer == 5) { imgBlock = imgBlock6; }
        if (answer == 6) { imgBlock = imgBlock7; }

        return imgBlock;
    }

    /// <summary>
    /// Always returns true, so the system back action never pops the page itself. The exit prompt
    /// appears only while guesses are enabled.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        if (boolButtonsEnabled)
        {
            ExitPrompt();
        }

        return true;
    }

    /// <summary>
    /// The duration is in milliseconds. The device only vibrates when vibration is on, and errors
    /// are ignored.
    /// </summary>
    private void Vibrate(long l)
    {
        if (GlobalVariables.boolVibrationOn)
        {
            try { Vibration.Vibrate(TimeSpan.FromMilliseconds(l)); }
            catch { }
            
        }
    }

    private void ExitPrompt()
    {
        string strTitle = "Leave Game";
        string strMessage = "Are you sure you want to forfeit? All points for this game will be lost.";

        // Only the positive button has a handler here. Confirming calls ShowInterstitial(true),
        // and Cancel does nothing further.
        CustomPopup customPopup = new(this, strTitle, strMessage, "Exit", "Cancel","");
        customPopup.ButtonPositiveClicked += (sender, e) =>
        {
            ShowInterstitial(true);
        };
    }

    private void ExitToMainMenu()
    {
        // Ad callbacks are removed before the page is popped and removed from the navigation
        // stack.
        RemoveAdActions();
        Navigation.PopAsync();
        Navigation.RemovePage(this);
    }

    private void CheckCharmCount()
    {

        // All three charm buttons are re-enabled here, at the start of each round. A charm's use
        // only calls SetCharmNumbers, so its button stays disabled until the next round.
        btnCharmTimeTurner.IsEnabled = btnCharmSplit.IsEnabled = btnCharmDoublePoints.IsEnabled = true;

        SetCharmNumbers();
    }

    private void SetCharmNumbers()
    {
        // Index 0 holds the Time-Turner count, index 1 the Split count and index 2 the Double-up
        // count.
        tboxCharmCount1.Text = GlobalVariables.intCharms[0].ToString();   //Time Turner
        tboxCharmCount2.Text = GlobalVariables.intCharms[1].ToString();   //Split - split 2 cards
        tboxCharmCount3.Text = GlobalVariables.intCharms[2].ToString();   //Double up

    }

    /// <summary>
    /// With no charms left, offers to buy one online and shows an alert when offline. Otherwise it
    /// spends a charm to rewind the last missed round.
    /// </summary>
    private async Task TimeTurnerAsync()
    {

        if (GlobalVariables.intCharms[0] == 0)
        {
            if (GlobalVariables.boolOnline)
            {

                Billing billing = new Billing();

                // The price string is fetched before the popup, so the message can show it.
                string strPrice = await billing.PurchaseGetPrice("pmg_single_charm");
                string strTitle = "Acquire Charm";
                string strMessage = "You are out of Time-Turner charms. Would you like to purchase one for " + strPrice + "?";

                CustomPopup customPopup = new(this, strTitle, strMessage, "Confirm", "Cancel","");

                customPopup.ButtonPositiveClicked += async (sender, e) =>
                {
                    if (await billing.PurchaseItemAsync("pmg_single_charm", true))
                    {
                        // Only a successful purchase adds the charm and saves the counts.
                        // CheckCharmCount also re-enables all three charm buttons at once.
                        GlobalVariables.intCharms[0]++;
                        GlobalVariables.SaveCharms();
                        CheckCharmCount();

                        await DisplayAlert("Success", "You have 1 Time-Turner Charm ready for use!", "Close");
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
            // Allowed only after round 1, after a miss and while no 50/50 is pending. The score
            // needs no change because a miss added nothing.
            if (intRounds > 1 && !boolLastRoundWasHit && !bool5050)
            {
                PlaySound(GlobalVariables.FXPowerup, 1f, 0);
                ImageFadeIn(imgCharm1Glow, 0, 1f);
                btnCharmTimeTurner.IsEnabled = false;
                intRounds--;
                tboxRound.Text = "Round " + intRounds.ToString() + " of 15";

                if (boolLastRoundWasSplit)
                {
                    // Re-arms the 50/50 with a fresh pair of cards rather than the old one. The
                    // loop rerolls until the two cards differ.
                    bool5050 = true;

                    Random random = new();
                    intSplitCard1 = random.Next(1, 8);
                    intSplitCard2 = random.Next(1, 8);
                    while (intSplitCard2 == intSplitCard1)
                    {
                        intSplitCard2 = random.Next(1, 8);
                    }
                    ImageFadeIn(imgCharm2Glow, 0, 1f);

                    //disable the others manually
                    if (intSplitCard1 != 1 && intSplitCard2 != 1) { imgChakra1.IsEnabled = false; imgChakra1.Opacity = 0.2; }
                    if (intSplitCard1 != 2 && intSplitCard2 != 2) { imgChakra2.IsEnabled = false; imgChakra2.Opacity = 0.2; }
                    if (intSplitCard1 != 3 && intSplitCard2 != 3) { imgChakra3.IsEnabled = false; imgChakra3.Opacity = 0.2; }
                    if (intSplitCard1 != 4 && intSplitCard2 != 4) { imgChakra4.IsEnabled = false; imgChakra4.Opacity = 0.2; }
                    if (intSplitCard1 != 5 && intSplitCard2 != 5) { imgChakra5.IsEnabled = false; imgChakra5.Opacity = 0.2; }
                    if (intSplitCard1 != 6 && intSplitCard2 != 6) { imgChakra6.IsEnabled = false; imgChakra6.Opacity = 0.2; }
                    if (intSplitCard1 != 7 && intSplitCard2 != 7) { imgChakra7.IsEnabled = false; imgChakra7.Opacity = 0.2; }


                }
                // The charm is spent and saved only after the rewind has been applied.
                GlobalVariables.intCharms[0]--;   //removes a charm
                GlobalVariables.SaveCharms();

                SetCharmNumbers();
            }

        }
    }
}
