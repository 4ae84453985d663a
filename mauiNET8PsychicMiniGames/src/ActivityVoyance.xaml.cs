/*
 * A five-card guessing game: each round the player taps one of five buttons, a card from 1 to 5 is
 * drawn and shown, and a match adds a point. Rounds run until the counter passes 20, and then
 * ResetRounds hands over to ShowInterstitial(false). The constructor starts music, the centre
 * fade-in and three looping animations (galaxy, stars, smoke), which keep running until
 * ExitToMainMenu sets boolPageClosed. CheckAnswer and ResetRounds drive each round through
 * boolButtonsEnabled, intRounds and intScore. Three charms change a round: TimeTurnerAsync replays
 * a missed round, FiftyFiftyAsync narrows the choice to two cards, and DoubleUpAsync sets
 * boolDoubleUp; when a charm's count in GlobalVariables.intCharms is zero, its handler offers a
 * purchase instead.
 */
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls.Shapes;
using Rect = Microsoft.Maui.Graphics.Rect;

namespace mauiNET8PsychicMiniGames;

public partial class ActivityVoyance : ContentPage
{
    /// <summary>
    /// Number of hits in this game. CheckAnswer adds one for each hit and writes it to tboxScore;
    /// ResetGame sets it back to zero.
    /// </summary>
    private int intScore;
    /// <summary>
    /// Current round, counting from 1. ResetRounds increments it after each answer and ends the
    /// game once it reaches 21; TimeTurnerAsync steps it back by one to replay a round.
    /// </summary>
    private int intRounds = 1;
    /// <summary>
    /// The card drawn for this round, from 1 to 5. SetImage turns it into a card image; in split
    /// mode it is set from the player's choice or from the other split card.
    /// </summary>
    private int intAnswer;
    /// <summary>
    /// Split cards for the Guidance charm: card 1 is drawn from 1 to 3 and card 2 from 4 to 5, so
    /// the two can never match.
    /// </summary>
    private int intSplitCard1;
    private int intSplitCard2;
    /// <summary>
    /// Gates CheckAnswer and the exit prompt. CheckAnswer clears it first, so taps made during its
    /// reveal delays are ignored.
    /// </summary>
    bool boolButtonsEnabled;
    /// <summary>
    /// Checked by TimeTurnerAsync, which refuses to rewind a round that was won.
    /// </summary>
    bool boolLastRoundWasHit;
    /// <summary>
    /// Set by the Guidance charm, or by Time-Turner when it replays a split round; the next
    /// CheckAnswer reads it, clears it and takes the coin-flip path.
    /// </summary>
    bool bool5050;
    /// <summary>
    /// Set by DoubleUpAsync and cleared by ResetGame.
    /// </summary>
    bool boolDoubleUp;
    /// <summary>
    /// Lets TimeTurnerAsync restore the two-card layout when it rewinds a round that was lost in
    /// split mode.
    /// </summary>
    bool boolLastRoundWasSplit;
    private int intFinalPoints;
    private bool boolRewardGiven;
    private bool boolLeaving;
    /// <summary>
    /// Starts false, so the constructor's setup block runs; it is set to true once that block has
    /// finished.
    /// </summary>
    private bool boolIsInitialised = false;
    private bool boolPageClosed = false;   // Set on exit, so the animation loops end with the page
    /// <summary>
    /// Shared generator for the card draws in CheckAnswer. PlayHit and the charm methods create
    /// their own local Random instead.
    /// </summary>
    private Random r = new();
    //CROSS-PLATFORM SERVICES IMPLEMENTATION------------------
    readonly Dependencies.ISharedDataService sharedDataService = GlobalVariables.sharedDataService;
    readonly Dependencies.ISharedAdService sharedAdService = GlobalVariables.sharedAdService;
    // Views created by InitializeComponent
    private AbsoluteLayout LayoutBaseVoyance;
    private Image imgStars;
    private Image imgSmoke;
    private Grid layoutBase;
    private Label tboxRound;
    private Label tboxInstructions;
    private Image imgGlow2;
    private Image imgRearGlow;
    private Image imgSpiralBig;
    private Image imgResult;
    private Image imgCentre;
    private Image imgSparks;
    private Grid layoutButtons;
    private Image img1;
    private Image img2;
    private Image img3;
    private Image img4;
    private Image img5;
    private ImageButton btn1;
    private ImageButton btn2;
    private ImageButton btn3;
    private ImageButton btn4;
    private ImageButton btn5;
    private Label tboxScore;
    private ImageButton btnBack;
    private Border layoutCharms;
    private Image imgCharm1Glow;
    private Image imgCharm2Glow;
    private Image imgCharm3Glow;
    private Ellipse imgCharm1Base;
    private Ellipse imgCharm2Base;
    private Ellipse imgCharm3Base;
    private ImageButton btnCharmTimeTurner;
    private ImageButton btnCharmSplit;
    private ImageButton btnCharmDoublePoints;
    private Label tboxCharmCount1;
    private Label tboxCharmCount2;
    private Label tboxCharmCount3;
    private Grid layoutPopup;
    private Image imgGlass;
    private Border layoutPopupSub;
    private Label tboxFinalScore;
    private Label tboxFinalPoints;
    private Label tboxGameBonus;
    private Label tboxHits;
    private Label tboxBTO;
    private Label tboxPerfect;
    private Label tboxMultiplier;
    private Border layoutRewarded;
    private Label tboxVideoBonus;
    private ImageButton btnPlayRewarded;
    private Grid layoutPopupButtons;
    private ImageButton btnReplay;
    private ImageButton btnContinue;
    public ActivityVoyance()
    {
        // Must run before the setup below, because every step after it touches the view fields.
        InitializeComponent();

        if (!boolIsInitialised)
        {
            try
            {
                System.Console.WriteLine("Initialising voyance");
                if (GlobalVariables.boolRestarted == false)  //means resume from resume state, so don't reinitialise BGM and restart it
                {
                    //stop whatever music is currently going, even though it is probably this one
                    try
                    {
                        // If stopping the music fails, the empty catch lets the reinitialisation
                        // go ahead.
                        sharedDataService.StopBGMusic();
                    }
                    catch { }
                    System.Console.WriteLine("Voyance init music...");
                    sharedDataService.InitBGMusic(true);
                    System.Console.WriteLine("Music init complete voyance");
                }
                
                // Music plays only when it is switched on and the page is not restarted; the
                // console line after it is written in both cases.
                if (GlobalVariables.boolMusicOn)
                {
                    if (GlobalVariables.boolRestarted == false)
                    {
                        sharedDataService.PlayBGMusic();
                    }
                    System.Console.WriteLine("Not playing because not restarted");
                }
                // Fills the three charm count labels before the player can use a charm.
                SetCharmNumbers();
                //call animation methods
                AnimationFirstEntry();

                //trigger sound
                System.Console.WriteLine("Playing fxreward sound");
                PlaySound(GlobalVariables.FXReward, 1, 0);
            }
            catch (Exception e)
            {
                // An exception anywhere in the music, animation or sound block is reported under
                // the name "OnCreate()" with level 2; the hiding and ad setup below still run.
                ExceptionCatcher("OnCreate()", e, 2);
            }

            //hide these images and labels
            imgSparks.IsVisible = false;
            // The result, glow and spark images start hidden; ImageFadeIn makes each one visible
            // again when it is needed.
            imgRearGlow.IsVisible = false;
            imgResult.IsVisible = false;
            imgCharm1Glow.IsVisible = imgCharm2Glow.IsVisible = imgCharm3Glow.IsVisible = false;
            
            //SEARCHABLE:  ADS: Init ad unit IDs.
            SetAdActions();

			//Start animation threads
			StarAnimation();
			SmokeAnimation();
		}

        boolIsInitialised = true;
    }

    private void ResetGame()
    {
        // Set to 0 rather than 1 because ResetRounds, called below, increments it after its delay,
        // so the label then reads "Round 1 of 20".
        intRounds = 0;
        intScore = 0;
        intAnswer = 0;
        intSplitCard1 = 0;
        intFinalPoints = 0;
        boolRewardGiven = false;
        // Clears the global pause flag so the animation loops start drawing again.
        GlobalVariables.IsAnimationPaused = false;

        boolButtonsEnabled = false;
        boolLastRoundWasHit = false;
        bool5050 = false;
        boolDoubleUp = false;
        boolLastRoundWasSplit = false;

        layoutPopup.FadeTo(0, 250);

        // Fades the result card, waits 500 ms, then moves to round 1 and fades the buttons in.
        ResetRounds();
        //reset score text
        tboxScore.Text = "Score: 0";
        ImageFadeIn(imgCentre, 250, 1f);

        FadeButtonsIn();
        // The same pair of ad calls that CheckAnswer makes at round 3 is made again for the new
        // game.
        CallInterstitial();
        CallRewarded();

        PlaySound(GlobalVariables.FXReward, 1, 0);

        //hide these images and labels
        imgSparks.IsVisible = false;
        imgRearGlow.IsVisible = false;
        imgResult.IsVisible = false;
        imgCharm1Glow.IsVisible = imgCharm2Glow.IsVisible = imgCharm3Glow.IsVisible = false;
        layoutPopup.IsVisible = false;

    }

    protected override void OnAppearing()
    {
        System.Console.WriteLine("Voyance OnAppearing called...");
        base.OnAppearing();
    }

    protected override void OnDisappearing()
    {
        System.Console.WriteLine("Voyance OnDisappearing called...");
        base.OnDisappearing();
    }

    //UI EVENT HANDLERS ----------------------

    private void BtnBack_Clicked(object sender, EventArgs e)
    {
        // The on-screen back button goes through the same override as the hardware back key, so
        // both only open the exit prompt.
        OnBackButtonPressed();
    }

    private async void Btn1_Clicked(object sender, EventArgs e)
    {
        // Each of the five buttons passes its card number, 1 to 5, to CheckAnswer; nothing is
        // awaited, so the handler returns at CheckAnswer's first await.
        CheckAnswer(1);
    }

    private async void Btn2_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(2);
    }

    private async void Btn3_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(3);
    }

    private async void Btn4_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(4);
    }

    private async void Btn5_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(5);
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
        // Starts the rewarded ad from the end-of-game popup.
        ShowRewarded();
    }
    
    private async void btnCharmTimeTurner_Clicked(object sender, EventArgs e)
    {
        // The three charm handlers each await their charm method, so a purchase prompt or alert
        // runs before the handler ends.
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

    //GAME LOGIC -----------------------------

    //method for sound effects
    //https://stackoverflow.com/questions/30729924/need-to-add-sound-to-a-onclick-button-which-need-to-be-added-with-custom-sound-f
    private void PlaySound(int soundId, float volume, int loop)
    {
        // Only soundId and volume are passed on. Any exception is swallowed, so a sound failure
        // does not interrupt the game.
        try
        {
            //API 21+
            sharedDataService.PlaySound(soundId, volume);
        }
        catch { }
    }

    private void PlayHit()
    {

        try
        {
            // A hit sound plays only when sound is switched on in the settings.
            if (GlobalVariables.boolSoundOn)
            {
                //play a random sound
                int randomSound = 0;
                Random r = new Random();
                // r.Next(1, 4) returns 1, 2 or 3, and each value picks one of the three hit
                // sounds. The local r hides the field of the same name.
                int intCoinFlip = r.Next(1, 4);
                if (intCoinFlip == 1) { randomSound = GlobalVariables.FXHitLow; }
                if (intCoinFlip == 2) { randomSound = GlobalVariables.FXHitMid; }
                if (intCoinFlip == 3) { randomSound = GlobalVariables.FXHitHigh; }


                sharedDataService.PlaySound(randomSound, 1);

            }
        }
        catch { }
    }

    private async void CheckAnswer(int choice)
    {
        //check that button has actually been pressed on widgets
        System.Console.WriteLine("Voyance check answer");
        // Taps are handled only while buttons are enabled. The flag is cleared at once, so a
        // second tap during the awaits below does nothing.
        if (boolButtonsEnabled == true)
        {
            boolButtonsEnabled = false;
            //take away buttons methods
            FadeButtonsOut();

            //code for split powerup
            if (bool5050 == true)
            {
                //if the user pressed the real answer
                bool5050 = false;

                // r.Next(0, 2) returns 0 or 1, so a split-card tap wins half the time. On 0 the
                // chosen card is shown as the answer; on 1 the other split card is shown.
                int intFiftyFifty = r.Next(0, 2);
                if (intFiftyFifty == 0)//guess answer
                {
                    intAnswer = choice;//prevents the note appearing as a miss
                    SetImage();
                    ImageFadeIn(imgResult, 0, 1);
                    intScore++;
                    SparkleAnimation(false);
                    PlayHit();
                    RearGlowAnimation();
                    Vibrate(500);
                    boolLastRoundWasHit = true;
                    boolLastRoundWasSplit = false;
                    // Both split outcomes fade the Guidance glow, because its effect has been
                    // spent on this round.
                    ImageFadeOut(imgCharm2Glow, 0);
                    await Task.Delay(1500);
                    ResetRounds();
                }
                else//guess split power
                {
                    
                    // Shows the split card the player did not pick. For example, with split cards
                    // 2 and 5, a tap on 2 reveals card 5.
                    if (choice == intSplitCard1) { intAnswer = intSplitCard2; } else { intAnswer = intSplitCard1; }
                    SetImage();
                    ImageFadeIn(imgResult, 0, 1);
                    ImageFadeOut(imgCharm2Glow, 0);
                    await Task.Delay(500);
                    boolLastRoundWasHit = false;
                    boolLastRoundWasSplit = true;
                    ResetRounds();
                }

            }
            else//no guidance charm - standard function
            {
                // r.Next(1, 6) draws 1 to 5, which gives a one-in-five chance of a hit.
                intAnswer = r.Next(1, 6);
                SetImage();
                ImageFadeIn(imgResult, 0, 1);

                if (choice == intAnswer)
                {
                    {
                        intScore++;
                        SparkleAnimation(false);
                        PlayHit();
                        RearGlowAnimation();
                        Vibrate(500);
                        boolLastRoundWasHit = true;
                        boolLastRoundWasSplit = false;

                        // A hit waits 1500 ms so the sparkle, glow and vibration can play; a miss
                        // waits only 500 ms.
                        await Task.Delay(1500);
                        ResetRounds();
                    }
                }
                else
                {
                    await Task.Delay(500);
                    boolLastRoundWasHit = false;
                    boolLastRoundWasSplit = false;
                    ResetRounds();
                }
            }
            // ResetRounds is async void and is not awaited, so this line runs when ResetRounds
            // reaches its first await, before the round counter moves on.
            tboxScore.Text = "Score: " + intScore.ToString();
        }
        // This runs on every call, including ignored taps. Because ResetRounds increments the
        // counter only after its delay, the check fires as the third round's answer finishes. The
        // interstitial is requested only when ads have not been removed.
        if (intRounds == 3) { CallRewarded(); if (GlobalVariables.boolRemoveAds == false) { CallInterstitial(); } }
    }

    private async void ResetRounds()
    {
        // The result card fades over 500 ms, and the wait lets it disappear before the next round
        // starts.
        ImageFadeOut(imgResult, 500);
        await Task.Delay(500);
        // Clears the Time-Turner glow once the replayed round's answer is over.
        if(imgCharm1Glow.IsVisible == true) { ImageFadeOut(imgCharm1Glow, 500); }
        intRounds++;
        // Rounds 2 to 20 continue. For example, after round 20's answer intRounds becomes 21, the
        // else branch runs and ShowInterstitial(false) ends the game.
        if (intRounds < 21)
        {
            tboxRound.Text = "Round " + intRounds.ToString() + " of 20";
            FadeButtonsIn();
           
        }
        else//end game method
        {

            ShowInterstitial(false);//function
         
        }
    }

    //Method to set the image for the results area
    private void SetImage()
    {
        // A value outside 1 to 5, such as the 0 set by ResetGame, matches no branch and leaves the
        // previous image in place.
        if (intAnswer == 1) { imgResult.Source = "card1.png"; }
        if (intAnswer == 2) { imgResult.Source = "card2.png"; }
        if (intAnswer == 3) { imgResult.Source = "card3.png"; }
        if (intAnswer == 4) { imgResult.Source = "card4.png"; }
        if (intAnswer == 5) { imgResult.Source = "card5.png"; }
    }

    //Prompt user before leaving
    protected override bool OnBackButtonPressed()
    {

        // Returns true on every path, so the system back key never pops the page itself. Leaving
        // goes through ExitPrompt, which opens only while the answer buttons are enabled.
        if (boolButtonsEnabled == true) { ExitPrompt(); }

        return true;

    }

    private void Vibrate(long l)
    {
        //SAFETY:  Check user preferences are set to vibrate:
        if (GlobalVariables.boolVibrationOn)
        {

            // Asks for a vibration of l milliseconds; any exception from the platform is
            // swallowed.
            try { Vibration.Vibrate(TimeSpan.FromMilliseconds(l)); } catch { }

        }
    }

    private void ExitPrompt()
    {
        string strTitle = "Leave Game";
        string strMessage = "Are you sure you want to forfeit? All points for this game will be lost.";

        // Only the positive "Exit" button has a handler here. It calls ShowInterstitial(true),
        // while the end of the game calls ShowInterstitial(false).
        CustomPopup popup = new CustomPopup(this, strTitle, strMessage, "Exit", "Cancel", "");
        popup.ButtonPositiveClicked += (sender, e) =>
        {
            ShowInterstitial(true);
        };
    }

    private void ExitToMainMenu()
    {
        //Unsubscribe prior to leaving the page
        RemoveAdActions();
        // RemoveAdActions runs first. The flag is set before the page is popped, so the galaxy,
        // star and smoke loops end on their next check.
        boolPageClosed = true;
        Navigation.PopAsync();
        Navigation.RemovePage(this);

    }

    private async Task TimeTurnerAsync()
    {
        // With no charms left, the player is offered a purchase, but only when online. The price
        // is fetched before the popup opens. After a successful purchase the count is raised and
        // saved, and CheckCharmCount enables the buttons and refreshes the labels.
        if (GlobalVariables.intCharms[0] == 0)//insufficient charm count
        {
            if (GlobalVariables.boolOnline)
            {
                Billing billing = new Billing();
                string strPrice = await billing.PurchaseGetPrice("pmg_single_charm");
                string strTitle = "Acquire Charm";
                string strText = "You are out of Time-Turner charms. Would you like to purchase one for " + strPrice + "?";
                CustomPopup popup = new CustomPopup(this, strTitle, strText, "Confirm", "Cancel", "");
                popup.ButtonPositiveClicked += async (sender, e) =>
                    {
                        if (await billing.PurchaseItemAsync("pmg_single_charm", true))
                        {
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
        else if (intRounds > 1 && boolLastRoundWasHit == false && bool5050 == false)
        {
            PlaySound(GlobalVariables.FXPowerup, 1, 0);
            ImageFadeIn(imgCharm1Glow, 0, 1);
            // Disables the button so Time-Turner cannot be used twice on the same replayed round.
            btnCharmTimeTurner.IsEnabled = false;
            intRounds--;
            tboxRound.Text = "Round " + intRounds.ToString() + " of 20";

            // If the rewound round was lost in split mode, the two-card narrowing comes back, with
            // new split cards drawn.
            if (boolLastRoundWasSplit == true)
            {
                bool5050 = true;
                Random r = new();
                // Card 1 comes from 1 to 3 and card 2 from 4 to 5. Every button that is not one of
                // these two cards is disabled and dimmed to 0.2.
                intSplitCard1 = r.Next(1, 4);
                intSplitCard2 = r.Next(4, 6);

                ImageFadeIn(imgCharm2Glow, 0, 1);

                if (intSplitCard1 != 1) { btn1.IsEnabled = false; btn1.Opacity = 0.2f; }
                if (intSplitCard1 != 2) { btn2.IsEnabled = false; btn2.Opacity = 0.2f; }
                if (intSplitCard1 != 3) { btn3.IsEnabled = false; btn3.Opacity = 0.2f; }
                if (intSplitCard2 != 4) { btn4.IsEnabled = false; btn4.Opacity = 0.2f; }
                if (intSplitCard2 != 5) { btn5.IsEnabled = false; btn5.Opacity = 0.2f; }
            }
            // The charm is counted only after its effect is applied; the new count is saved and
            // shown.
            GlobalVariables.intCharms[0]--;
            GlobalVariables.SaveCharms();
            SetCharmNumbers();




        }
    }

    private async Task FiftyFiftyAsync()
    {
        if (GlobalVariables.intCharms[1] == 0)//insufficient charm count
        {
            if (GlobalVariables.boolOnline)
            {
                Billing billing = new Billing();
                string strPrice = await billing.PurchaseGetPrice("pmg_single_charm");
                string strTitle = "Acquire Charm";
                string strText = "You are out of Guidance charms. Would you like to purchase one for " + strPrice + "?";
                CustomPopup popup = new CustomPopup(this, strTitle, strText, "Confirm", "Cancel", "");
                popup.ButtonPositiveClicked += async (sender, e) =>
                {
                    if (await billing.PurchaseItemAsync("pmg_single_charm", true))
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
            // Disables the Guidance button for this round. The Time-Turner button is dimmed to 0.5
            // but its IsEnabled is not changed.
            btnCharmSplit.IsEnabled = false;
            PlaySound(GlobalVariables.FXPowerup, 1, 0);
            btnCharmTimeTurner.Opacity = 0.5;
            // Makes the next CheckAnswer take the coin-flip path.
            bool5050 = true;
            ImageFadeIn(imgCharm2Glow, 0, 1);

            {
                //get the split cards
                Random r = new();
                // For example, split cards 2 and 4 leave only btn2 and btn4 usable; btn1, btn3 and
                // btn5 are disabled and dimmed.
                intSplitCard1 = r.Next(1, 4);
                intSplitCard2 = r.Next(4, 6);


                //if button is not one of the split cards, shade it:
                if (intSplitCard1 != 1) { btn1.IsEnabled = false; btn1.Opacity = 0.2f; }
                if (intSplitCard1 != 2) { btn2.IsEnabled = false; btn2.Opacity = 0.2f; }
                if (intSplitCard1 != 3) { btn3.IsEnabled = false; btn3.Opacity = 0.2f; }
                if (intSplitCard2 != 4) { btn4.IsEnabled = false; btn4.Opacity = 0.2f; }
                if (intSplitCard2 != 5) { btn5.IsEnabled = false; btn5.Opacity = 0.2f; }
            }
            // The count is decreased, saved and shown once the narrowing is in place.
            GlobalVariables.intCharms[1]--;
            GlobalVariables.SaveCharms();
            SetCharmNumbers();
        }
    }

    private async Task DoubleUpAsync()
    {
        if (GlobalVariables.intCharms[2] == 0)//insufficient charm count
        {
            if (GlobalVariables.boolOnline)
            {
                Billing billing = new Billing();
                string strPrice = await billing.PurchaseGetPrice("pmg_single_charm");
                string strTitle = "Acquire Charm";
                string strText = "You are out of Abundance charms. Would you like to purchase one for " + strPrice + "?";
                CustomPopup popup = new CustomPopup(this, strTitle, strText, "Confirm", "Cancel", "");
                popup.ButtonPositiveClicked += async (sender, e) =>
                {
                    if (await billing.PurchaseItemAsync("pmg_single_charm", true))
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
            // Disables the Abundance button for this round, sets boolDoubleUp and shows the
            // charm's glow; the count is then decreased and saved.
            btnCharmDoublePoints.IsEnabled = false;
            boolDoubleUp = true;
            ImageFadeIn(imgCharm3Glow, 0, 1);
            PlaySound(GlobalVariables.FXPowerup, 1, 0);
            GlobalVariables.intCharms[2]--;
            GlobalVariables.SaveCharms();
            SetCharmNumbers();
        }
    }

    private void CheckCharmCount()
    {
        // All three charm buttons are enabled again at the start of each round. A charm's use only
        // calls SetCharmNumbers, so its button stays disabled until the next round.
        btnCharmTimeTurner.IsEnabled = btnCharmSplit.IsEnabled = btnCharmDoublePoints.IsEnabled = true;
        SetCharmNumbers();
    }

    private void SetCharmNumbers()
    {
        // Index 0 holds Time-Turner charms, 1 Guidance and 2 Abundance, matching the three
        // purchase handlers.
        tboxCharmCount1.Text = GlobalVariables.intCharms[0].ToString();
        tboxCharmCount2.Text = GlobalVariables.intCharms[1].ToString();
        tboxCharmCount3.Text = GlobalVariables.intCharms[2].ToString();
    }

    private async void SmokeAnimation()
    {
        imgSmoke.IsVisible = true;
        // This loop ends once the page is closed. When the app is not running nothing is awaited,
        // so the loop spins without yielding.
        while (!boolPageClosed)
        {
            //Ten seconds
            if (GlobalVariables.boolIsRunning == true)
            {
                // Each pass raises the opacity from 0 to 59/120 (about 0.49) in 60 steps, then
                // lowers it from 0.5 to 1/120. Each step waits 8 ms. While paused, the opacity
                // stays where it is but the delays still run.
                for (int i = 0; i < 60; i++)
                {
                    //Half a second
                    if (GlobalVariables.boolIsRunning == true)
                    {
                        if (GlobalVariables.IsAnimationPaused == false)
                        {
                            imgSmoke.Opacity = i / 120.0;
                        }
                        await Task.Delay(8);
                    }
                }

                for (int i = 60; i > 0; i--)
                {
                    //Half a second
                    if (GlobalVariables.boolIsRunning == true)
                    {
                        if (GlobalVariables.IsAnimationPaused == false)
                        {
                            imgSmoke.Opacity = i / 120.0;
                        }
                        await Task.Delay(8);
                    }
                }
            }
        }
    }

    private async void StarAnimation()
    {
        // The direction flips on every pass. A pass has 30 steps of 12 degrees, from 0 up to 348
        // (or down to -348), and each step awaits a 1 ms RotateTo and an 8 ms delay.
        bool boolOrbitClockwise = true;
        imgStars.IsVisible = true;
        while (!boolPageClosed)
        {
            //ten Seconds
            if (GlobalVariables.boolIsRunning == true)
            {
                if (boolOrbitClockwise)
                {
                    boolOrbitClockwise = false;
                    //rotate clockwise

                    //Quarter of a second
                    for (int i = 0; i < 30; i++)
                    {
                        if (GlobalVariables.boolIsRunning == true)
                        {
                            if (GlobalVariables.IsAnimationPaused == false)
                            {
                                await imgStars.RotateTo(i * 12, 1);
                            }
                            await Task.Delay(8);
                        }
                    }
                }
                else if (boolOrbitClockwise == false)
                {
                    boolOrbitClockwise = true;
                    //rotate counter clockwise

                    //Quarter of a second
                    for (int i = 0; i < 30; i++)
                    {
                        if (GlobalVariables.boolIsRunning == true)
                        {
                            if (GlobalVariables.IsAnimationPaused == false)
                            {
                                await imgStars.RotateTo(-i * 12, 1);
                            }
                            await Task.Delay(8);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// GalaxyAnimation returns at its first await and keeps looping. The centre image then fades in
    /// after 250 ms, and the buttons fade in.
    /// </summary>
    private void AnimationFirstEntry()
    {
        GalaxyAnimation();
        ImageFadeIn(imgCentre, 250, 1f);
        FadeButtonsIn();
    }

    //Animations----------------
    private async void GalaxyAnimation()
    {
        // Starts counter-clockwise. A pass has 100 steps of 3.6 degrees, covering 0 to 356.4
        // degrees, with 10 ms between steps; the direction flips on each pass.
        bool boolOrbitClockwise = false;
        while (!boolPageClosed)
        {
            //random up to ten seconds
            if (GlobalVariables.boolIsRunning == true)
            {
                if (boolOrbitClockwise == true)
                {
                    boolOrbitClockwise = false;
                    //rotate clockwise

                    //Whole second equivalent
                    for (int i = 0; i < 100; i++)
                    {
                        if (GlobalVariables.IsAnimationPaused == false)
                        {
                            await imgSpiralBig.RotateTo(i * 3.6, 1);
                        }
                        await Task.Delay(10);
                    }
                }
                else if (boolOrbitClockwise == false)
                {
                    boolOrbitClockwise = true;
                    //rotate counter clockwise

                    //Whole second equivalent
                    for (int i = 0; i < 100; i++)
                    {
                        if (GlobalVariables.boolIsRunning == true)
                        {
                            if (GlobalVariables.IsAnimationPaused == false)
                            {
                                await imgSpiralBig.RotateTo(-i * 3.6, 1);
                            }
                            await Task.Delay(10);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets opacity to 0 before making the view visible, so it does not flash at full opacity. It
    /// then waits offset ms and fades to f over 250 ms without awaiting the fade. For example,
    /// ImageFadeIn(imgCentre, 250, 1f) starts the fade a quarter second later.
    /// </summary>
    private async void ImageFadeIn(Microsoft.Maui.Controls.Image view, int offset, float f)
    {
        view.Opacity = 0;
        view.IsVisible = true;
        await Task.Delay(offset);
        view.FadeTo(f, 250);
    }
}
