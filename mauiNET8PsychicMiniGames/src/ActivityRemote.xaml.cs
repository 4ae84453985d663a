/*
 * Runs an eight-round guessing game page. Each round the player types into five entry fields,
 * presses the arrow to reveal three location image buttons, then picks one. A randomly chosen slot
 * from 1 to 3 scores a point. The shared flag boolButtonsEnabled gates every input: it is cleared
 * as soon as a choice or continue is taken and set again only at the end of ResetRounds. Three
 * charms, whose counts live in GlobalVariables.intCharms, can alter a round: the Time-Turner
 * rewinds the round counter after a miss, and the split flag changes how CheckAnswer picks the
 * winning slot. Row heights are saved at construction so the input row and the choices row can be
 * swapped each round.
 */
using Plugin.InAppBilling;
using System.Threading.Tasks;
using System;
using System.Linq;
using Microsoft.Maui.Graphics;
using System.IO.Compression;
using Microsoft.Maui.Animations;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Devices;



namespace mauiNET8PsychicMiniGames;

public partial class ActivityRemote : ContentPage
{
    /// <summary>
    /// intAnswer holds the winning slot (1 to 3). intHiddenLocation holds the slot disabled by the
    /// split charm, and stays 0 while no slot is hidden.
    /// </summary>
    int intScore, intAnswer, intHiddenLocation;
    bool boolButtonsEnabled;
    Random r = new Random();
    /// <summary>
    /// Per-round charm state: whether the previous round scored, whether the split effect is active
    /// for the current choice, and whether the previous round was played with it.
    /// </summary>
    bool boolLastRoundWasHit = false, bool5050 = false, boolDoubleUp = false, boolLastRoundWasSplit = false;
    int intRounds = 1;
    bool boolIsInitialised = false;
    int intFinalPoints = 0;
    /// <summary>
    /// Ten location pictures; SetLocations shows three distinct ones per reveal.
    /// </summary>
    ImageSource[] locationImages = { ImageSource.FromFile("location0.png"), ImageSource.FromFile("location1.png"), ImageSource.FromFile("location2.png"),
        ImageSource.FromFile("location3.png"), ImageSource.FromFile("location4.png"), ImageSource.FromFile("location5.png"),
        ImageSource.FromFile("location6.png"), ImageSource.FromFile("location7.png"), ImageSource.FromFile("location8.png"), ImageSource.FromFile("location9.png")};
    /// <summary>
    /// Designed heights of the choices row and the input row, captured in the constructor before
    /// the choices row is collapsed, so later code can restore them.
    /// </summary>
    GridLength choicesRowHeight = 0, inputRowHeight = 0;
    bool boolRewardGiven = false, boolLeaving = false;

    /// <summary>
    /// Both services are read from GlobalVariables once, when the page object is created.
    /// </summary>
    private Dependencies.ISharedDataService sharedDataService = GlobalVariables.sharedDataService;
    private Dependencies.ISharedAdService sharedAdService = GlobalVariables.sharedAdService;

    public ActivityRemote()
    {
        InitializeComponent();
        if (boolIsInitialised == false)
        {
            try
            {
                Console.WriteLine("Initialising remote");
                if (GlobalVariables.boolRestarted == false)
                {
                    try
                    {
                        // A failure to stop music is swallowed so that InitBGMusic and PlayBGMusic
                        // still run.
                        sharedDataService.StopBGMusic();
                    }
                    catch
                    {
                    }
                    sharedDataService.InitBGMusic(true);
                    sharedDataService.PlayBGMusic();
                }
                if (GlobalVariables.boolMusicOn == true)
                {
                    if (GlobalVariables.boolRestarted == false)
                    {
                        sharedDataService.PlayBGMusic();
                    }
                }
                SetCharmNumbers();
                SetLocations();
                AnimationFirstEntry();
                CallInterstitial();
                PlaySound(GlobalVariables.FXReward, 1, 0);
                CallRewarded();
            }
            catch (Exception ex)
            {
                ExceptionCatcher("OnCreate()", ex, 2);
            }
            layoutChoices.IsVisible = false;
            tboxInstructions2.IsVisible = false;
            imgSparks1.Opacity = imgSparks2.Opacity = imgSparks3.Opacity = 0;
            imgGlow1.Opacity = imgGlow2.Opacity = imgGlow3.Opacity = 0;
            imgCharm1Glow.Opacity = imgCharm2Glow.Opacity = imgCharm3Glow.Opacity = 0;

            // These heights must be read before row 3 is set to zero below; otherwise the saved
            // value would be the collapsed one.
            choicesRowHeight = gridRemoteBase.RowDefinitions[3].Height;
            inputRowHeight = layoutBase.RowDefinitions[2].Height;

            gridRemoteBase.RowDefinitions[3].Height = new GridLength(0);

            // Ad handlers attached here are detached again by RemoveAdActions in ExitToMainMenu.
            SetAdActions();
            StarAnimation();
            SmokeAnimation();
        }
        boolIsInitialised = true;
    }
    void ResetGame()
    {
        // intRounds is set to 0 rather than 1 because ResetRounds increments it, so the new game
        // starts at round 1 once its 500 ms delay has passed.
        intRounds = 0;
        intScore = 0;
        intAnswer = 0;
        intHiddenLocation = 0;
        intFinalPoints = 0;
        boolRewardGiven = false;
        boolButtonsEnabled = false;
        boolLastRoundWasHit = false;
        bool5050 = false;
        boolDoubleUp = false;
        boolLastRoundWasSplit = false;
        layoutPopup.FadeTo(0);
        SetLocations();
        tboxRound.Text = "Round " + (intRounds) + " of 8";
        tboxScore.Text = "Score: " + 0;
        // ResetRounds is async void and not awaited, so the rest of this method runs before the
        // new round's inputs are enabled.
        ResetRounds();
        AnimationFirstEntry();
        CallInterstitial();
        CallRewarded();
        PlaySound(GlobalVariables.FXReward, 1, 0);
        layoutChoices.IsVisible = false;
        tboxInstructions2.IsVisible = false;
        layoutPopup.IsVisible = false;
        imgSparks1.Opacity = imgSparks2.Opacity = imgSparks3.Opacity = 0;
        imgGlow1.Opacity = imgGlow2.Opacity = imgGlow3.Opacity = 0;
        imgCharm1Glow.Opacity = imgCharm2Glow.Opacity = imgCharm3Glow.Opacity = 0;
    }

    private void BtnBack_Clicked(object sender, EventArgs e)
    {
        OnBackButtonPressed();
    }


    /// <summary>
    /// Moves from the typing phase to the choosing phase. The five entries are locked, the input
    /// row is collapsed to 0 and row 3 is restored to its saved height. The three location buttons
    /// then slide in with staggered delays of 0, 50 and 100.
    /// </summary>
    void BtnContinueGame_Clicked(object sender, EventArgs e)
    {
        if (boolButtonsEnabled)
        {
            // Clearing the flag first makes a second tap on the arrow a no-op.
            boolButtonsEnabled = false;
            tboxInstructions.IsVisible = false;
            tboxInstructions2.Opacity = 0;
            tboxInstructions2.IsVisible = true;
            tboxInstructions2.FadeTo(1);
            EnableTextInput(inputText1, false);
            EnableTextInput(inputText2, false);
            EnableTextInput(inputText3, false);
            EnableTextInput(inputText4, false);
            EnableTextInput(inputText5, false);
            btnArrowR.IsVisible = false;
            // A new winning slot and a new set of pictures are picked here, so the answer is fixed
            // only when the choices are revealed.
            SetLocations();
            layoutChoices.IsVisible = false;
            // Opacity is zeroed before the slide-in calls so the buttons start hidden.
            imgLocation1.Opacity = imgLocation2.Opacity = imgLocation3.Opacity = 0;
            gridRemoteBase.RowDefinitions[3].Height = choicesRowHeight;
            layoutBase.RowDefinitions[2].Height = 0;
            layoutChoices.IsVisible = true;
            SlideInImageButton(imgLocation1, 0, false);
            SlideInImageButton(imgLocation2, 50, false);
            SlideInImageButton(imgLocation3, 100, true);
        }
    }
    void BtnLocation1_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(1);
    }

    void BtnLocation2_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(2);
    }

    void BtnLocation3_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(3);
    }

    void BtnContinue_Clicked(object sender, EventArgs e)
    {
        ExitToMainMenu();
    }

    void BtnRetryGame_Clicked(object sender, EventArgs e)
    {
        ResetGame();
    }

    void btnPlayRewarded_Clicked(object sender, EventArgs e)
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
    /// The loop argument is accepted but not passed on. Any exception from the sound service is
    /// swallowed so gameplay continues.
    /// </summary>
    void PlaySound(int soundId, float volume, int loop = 0)
    {
        try
        {
            sharedDataService.PlaySound(soundId, volume);
        }
        catch { }
    }

    void PlayHit()
    {

        try
        {
            if (GlobalVariables.boolSoundOn)
            {
                int intSoundId = 0;
                // Next(1, 4) yields 1, 2 or 3, and each value selects one of the three hit sounds
                // with equal chance.
                int intRandom = new Random().Next(1, 4);
                if (intRandom == 1)
                {
                    intSoundId = GlobalVariables.FXHitLow;
                }
                if (intRandom == 2)
                {
                    intSoundId = GlobalVariables.FXHitMid;
                }
                if (intRandom == 3)
                {
                    intSoundId = GlobalVariables.FXHitHigh;
                }
                sharedDataService.PlaySound(intSoundId, 1f);
            }
        }
        catch
        {
        }

    }

    void SetLocations()
    {
        // Slot 2, for example, means imgLocation2 wins, whichever picture it shows.
        intAnswer = r.Next(1, 4);
        // Sorting by a fresh random key per element shuffles all ten images; taking the first
        // three guarantees that no picture repeats among the buttons.
        ImageSource[] shuffled = locationImages.OrderBy(x => r.Next()).ToArray();
        imgLocation1.Source = shuffled[0];
        imgLocation2.Source = shuffled[1];
        imgLocation3.Source = shuffled[2];
    }
    void CheckAnswer(int choice)
    {
        // Guards against a second tap while the result animations run. The flag stays false until
        // ResetRounds re-enables input.
        if (boolButtonsEnabled)
        {
            boolButtonsEnabled = false;
            // With the split active, the answer from SetLocations is discarded and a coin flip
            // decides the result, so the hit chance becomes one half.
            if (bool5050)
            {
                int intRandom = new Random().Next(0, 2);
                if (intRandom != 0)
                {

                    // On a losing flip the winning slot moves to the lowest slot that is neither
                    // the pick nor the hidden slot. For example, choice 1 with hidden 2: slot 1
                    // clashes, slot 2 clashes, so the answer is 3. Choice 2 with hidden 3 gives an
                    // answer of 1.
                    intAnswer = 1;
                    if (intAnswer == choice || intAnswer == intHiddenLocation)
                    {
                        intAnswer = 2;
                    }
                    if (intAnswer == choice || intAnswer == intHiddenLocation)
                    {
                        intAnswer = 3;
                    }

                }
                else
                {
                    // On a winning flip the player's pick is made the answer, which guarantees a
                    // hit.
                    intAnswer = choice;
                }
            }
            if (intAnswer == choice)
            {
                GlowSpinAnimation(intAnswer);
                SparkleAnimation(intAnswer);
                Vibrate(500);
                intScore++;
                PlayHit();
                tboxScore.Text = "Score: " + intScore;
                boolLastRoundWasHit = true;
            }
            else
            {
                // On a miss the correct button is highlighted. imgLocation1 is the fallback if
                // intAnswer is outside 1 to 3.
                ImageButton imgChoice = imgLocation1;
                if (intAnswer == 1)
                {
                    imgChoice = imgLocation1;
                }
                if (intAnswer == 2)
                {
                    imgChoice = imgLocation2;
                }
                if (intAnswer == 3)
                {
                    imgChoice = imgLocation3;
                }

                AttentionAnimation(imgChoice);
                boolLastRoundWasHit = false;
            }
            // The split lasts one choice only. Recording that it was used lets the Time-Turner
            // restore it when the round is replayed.
            if (bool5050)
            {
                bool5050 = false;
                boolLastRoundWasSplit = true;
                ImageFadeOut(imgCharm2Glow, 0);
            }
            else { boolLastRoundWasSplit = false; }
        }
    }

    /// <summary>
    /// Runs after a 500 ms pause. At round 8 it ends the game through ShowInterstitial(false),
    /// where the exit prompt passes true. Otherwise it advances the counter and rebuilds the typing
    /// phase.
    /// </summary>
    async void ResetRounds()
    {
        if (intRounds == 8)
        {
            await Task.Delay(500);

            ShowInterstitial(false);
        }
        else
        {
            await Task.Delay(500);
            intRounds = intRounds + 1;
            imgSparks1.Opacity = 0;
            imgSparks2.Opacity = 0;
            imgSparks3.Opacity = 0;
            if (imgCharm1Glow.IsVisible)
            {
                ImageFadeOut(imgCharm1Glow, 500);
            }


            ClearText(inputText1);
            ClearText(inputText2);
            ClearText(inputText3);
            ClearText(inputText4);
            ClearText(inputText5);
            EnableTextInput(inputText1, true);
            EnableTextInput(inputText2, true);
            EnableTextInput(inputText3, true);
            EnableTextInput(inputText4, true);
            EnableTextInput(inputText5, true);
            layoutChoices.IsVisible = false;
            tboxInstructions.Opacity = 0;
            tboxInstructions.IsVisible = true;
            gridRemoteBase.RowDefinitions[3].Height = new GridLength(0);
            layoutBase.RowDefinitions[2].Height = inputRowHeight;
            // Re-enabling all three buttons undoes the disabling a split applies to its hidden
            // slot.
            imgLocation1.IsEnabled = imgLocation2.IsEnabled = imgLocation3.IsEnabled = true;
            CheckCharmCount();
            imgLocation1.Opacity = imgLocation2.Opacity = imgLocation3.Opacity = 1;
            ImageButtonFadeIn(btnArrowR, 0, 1);
            tboxInstructions2.IsVisible = false;
            tboxInstructions.FadeTo(1);
            tboxRound.Text = "Round " + (intRounds) + " of 8";
            // Input is re-enabled last, only after the layout and counters have been reset.
            boolButtonsEnabled = true;
        }
    }

    void ClearText(Entry t)
    {
        t.Text = "";
    }

    void EnableTextInput(Entry i, bool b)
    {
        i.IsEnabled = b;
    }

    /// <summary>
    /// Returning true always consumes the back press. The exit prompt appears only while input is
    /// enabled, so back presses during transitions are ignored.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        if (boolButtonsEnabled == true)
        {
            ExitPrompt();
        }
        return true;
    }

    void Vibrate(long l)
    {
        if (GlobalVariables.boolVibrationOn)
        {
            try
            {
                // Runs only when vibration is switched on. Any exception from the platform
                // vibration API is swallowed.
                Vibration.Vibrate(TimeSpan.FromMilliseconds(l));
            }
            catch
            { }
        }
    }

    void ExitPrompt()
    {
        string strHeading = "Leave Game";
        string strContent = "Are you sure you want to forfeit? All points for this game will be lost.";

        CustomPopup popup = new CustomPopup(this, strHeading, strContent, "Exit", "Cancel", "");

        // Only the positive button is handled; cancelling leaves the game running unchanged.
        popup.ButtonPositiveClicked += delegate
        {
            ShowInterstitial(true);
        };
    }

    /// <summary>
    /// Ad handlers are detached before the page is popped, and background music is stopped only
    /// when it is switched on.
    /// </summary>
    void ExitToMainMenu()
    {
        RemoveAdActions();

        if (GlobalVariables.boolMusicOn == true)
        {
            try
            {
                sharedDataService.StopBGMusic();
            }
            catch
            {
            }
        }
        Navigation.PopAsync();

        Navigation.RemovePage(this);

    }

    void CheckCharmCount()
    {
        // All three charm buttons are re-enabled here, at the start of each round. A charm's use
        // only calls SetCharmNumbers, so its button stays disabled until the next round.
        btnCharmTimeTurner.IsEnabled = btnCharmSplit.IsEnabled = btnCharmDoublePoints.IsEnabled = true;
        SetCharmNumbers();
    }

    void SetCharmNumbers()
    {
        // Index 0 is the Time-Turner count, as shown by TimeTurnerAsync. Indexes 1 and 2 fill the
        // other two counters.
        tboxCharmCount1.Text = GlobalVariables.intCharms[0].ToString();
        tboxCharmCount2.Text = GlobalVariables.intCharms[1].ToString();
        tboxCharmCount3.Text = GlobalVariables.intCharms[2].ToString();
    }

    async Task TimeTurnerAsync()
    {
        // With no Time-Turner charms, the player is offered a purchase, which needs a connection.
        // The charm is not used in this branch, even after a successful purchase.
        if (GlobalVariables.intCharms[0] == 0)
        {
            if (GlobalVariables.boolOnline == true)
            {
                var purchaser = new Billing();

                // The fetched price string is shown to the player in the confirmation message.
                string strPrice = await purchaser.PurchaseGetPrice("pmg_single_charm");

                string strTitle = "Acquire Charm";
                string strMessage = "You are out of Time-Turner charms. Would you like to purchase one for " + strPrice + "?";

                CustomPopup popup = new CustomPopup(this, strTitle, strMessage, "Confirm", "Cancel", "");

                popup.ButtonPositiveClicked += async delegate
                {
                    // The count is increased and saved only when the purchase call returns true.
                    // CheckCharmCount then refreshes the display and re-enables the charm buttons.
                    if (await purchaser.PurchaseItemAsync("pmg_single_charm", true) == true)
                    {
                        GlobalVariables.intCharms[0] = GlobalVariables.intCharms[0] + 1;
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

            // The charm acts only after round 1, only when the previous round was a miss, and only
            // while no split is active. In any other case the tap does nothing and no charm is
            // spent.
            if (intRounds > 1)
            {
                if (boolLastRoundWasHit == false)
                {
                    if (!bool5050)
                    {
                        PlaySound(GlobalVariables.FXPowerup, 1, 0);
                        ImageFadeIn(imgCharm1Glow, 0, 1);
                        btnCharmTimeTurner.IsEnabled = false;
                        // Rewinds the counter by one so the missed round is replayed. Missing
                        // round 3 leaves the counter at 4, and using the charm sets it back to 3;
                        // ResetRounds still ends the game when the counter reaches 8, so one extra
                        // round is played.
                        intRounds = intRounds - 1;
                        tboxRound.Text = "Round " + (intRounds) + " of 8";
                        // If the missed round used a split, the split is re-applied. The hidden
                        // slot is chosen anew from 1 to 3, and that button is disabled and dimmed
                        // to 0.2 opacity.
                        if (boolLastRoundWasSplit)
                        {
                            bool5050 = true;
                            Random random = new Random();
                            intHiddenLocation = random.Next(1, 4);
                            ImageFadeIn(imgCharm2Glow, 0, 1);
                            if (intHiddenLocation == 1)
                            {
                                imgLocation1.IsEnabled = false;
                                imgLocation1.Opacity = 0.2;
                            }
                            if (intHiddenLocation == 2)
                            {
                                imgLocation2.IsEnabled = false;
                                imgLocation2.Opacity = 0.2;
                            }
                            if (intHiddenLocation == 3)
                            {
                                imgLocation3.IsEnabled = false;
                                imgLocation3.Opacity = 0.2;
                            }
                        }
                        // The charm is consumed and saved only on this successful path. Its button
                        // stays disabled until CheckCharmCount runs at the next round.
                        GlobalVariables.intCharms[0] = GlobalVariables.intCharms[0] - 1;
                        GlobalVariables.SaveCharms();
                        SetCharmNumbers();
                    }
                }
            }
        }


    }
}
