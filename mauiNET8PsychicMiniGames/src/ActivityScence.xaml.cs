/*
 * Runs a twelve-round orb guessing game with score screen, sounds, charms and ad hooks.
 * ShuffleDeck deals four orbs from different flavour groups and secretly picks one index; each of
 * the four orb buttons passes an index from 0 to 3 to CheckAnswer, which scores a hit, waits, then
 * hands on to the out animation. The fields intRounds, intAnswer, bool5050, boolLastRoundWasHit
 * and boolLastRoundWasSplit carry each round's state, and the charm methods read and change them.
 * Charm counts live in GlobalVariables.intCharms and can be bought when empty. ShowResult turns
 * the final score into points and saves them.
 */
using static mauiNET8PsychicMiniGames.Dependencies;
using System.Globalization;
using System.Timers;

namespace mauiNET8PsychicMiniGames;

public partial class ActivityScence : ContentPage
{
    int intAnswer; //Saves the correct answer of the round
    int intScore; //Saves points for the game
    int intRounds; //Saves the current round (Max 12)
    /// <summary>
    /// Split cards are 1-based, from 1 to 4, matching top, left, right and bottom; CheckAnswer
    /// subtracts one to get the orb index.
    /// </summary>
    int intSplitCard1; //Saves the card index for double chance of answer.
    int intSplitCard2; //Saves the card index for double chance of answer.
    bool boolButtonsEnabled = false; //Checks if the user is allowed to enter input
    bool boolLastRoundWasHit; //Checks if the previous round was hit
    bool bool5050; //Checks if Hint of any kind is active
    bool boolDoubleUp; //Checks if the Double Up Charm is part of final score calculation
    bool boolLastRoundWasSplit; //Checks if the previous round was a split due to hint
    /// <summary>
    /// The index order matches the orb buttons and CheckAnswer's choices: 0 top, 1 left, 2 right, 3
    /// bottom.
    /// </summary>
    ImageSource[] orbImages = new ImageSource[4]; //Array to save the orb stars
    ImageSource winningImage; //Saves the correct orb resource
    int intFinalPoints; //Saves total points earned
    bool boolRewardGiven;
    bool boolLeaving = false;
    bool boolIsInitialised = false;
    bool boolPageClosed = false; //Set on exit, so the animation loops end with the page
    ISharedDataService sharedDataService = GlobalVariables.sharedDataService;
    ISharedAdService sharedAdService = GlobalVariables.sharedAdService;
    ISharedFirebaseService sharedFirebaseService = GlobalVariables.sharedFirebaseService;
    // Views created by InitializeComponent
    private AbsoluteLayout LayoutBaseScence;
    private Image imgStars;
    private Image imgSmoke;
    private Grid layoutBase;
    private Label tboxRound;
    private Label tboxInstructions;
    private Grid gameGrid;
    private ImageButton imgTop;
    private ImageButton imgLeft;
    private ImageButton imgRight;
    private ImageButton imgBottom;
    private Image imgGlowCentre;
    private Image imgGlowTop;
    private Image imgGlowLeft;
    private Image imgGlowRight;
    private Image imgGlowBottom;
    private Image imgCentre;
    private Image imgResult;
    private Image imgSparkle;
    private Label tboxScore;
    private ImageButton btnBack;
    private Border layoutCharms;
    private Image imgCharm1Glow;
    private Image imgCharm2Glow;
    private Image imgCharm3Glow;
    private Microsoft.Maui.Controls.Shapes.Ellipse imgCharm1Base;
    private Microsoft.Maui.Controls.Shapes.Ellipse imgCharm2Base;
    private Microsoft.Maui.Controls.Shapes.Ellipse imgCharm3Base;
    private ImageButton btnCharmTimeTurner;
    private ImageButton btnCharmSplit;
    private ImageButton btnCharmDoublePoints;
    private Grid layoutPopup;
    private Image imgGlass;
    private Border layoutPopupSub;
    private Label tboxFinalScore;
    private Label tboxFinalPoints;
    private Border layoutRewarded;
    private Label tboxVideoBonus;
    private Label tboxCharmCount1;
    private Label tboxCharmCount2;
    private Label tboxCharmCount3;
    private Label tboxGameBonus;
    private Label tboxHits;
    private Label tboxBTO;
    private Label tboxPerfect;
    private Label tboxMultiplier;
    private ImageButton btnPlayRewarded;
    private Grid layoutPopupButtons;
    private ImageButton btnReplay;
    private ImageButton btnContinue;
    DisplayOrientation orientation;
    public ActivityScence()
	{
		InitializeComponent();
        // A new instance always starts with boolIsInitialised false, so this block runs once per
        // construction.
        if(!boolIsInitialised)
        {
            try
            {
                System.Console.WriteLine("Initialising Scence");
                // Outside a restart, music is stopped with any error ignored, then set up again
                // and started.
                if (!GlobalVariables.boolRestarted)
                {
                    try
                    {
                        sharedDataService.StopBGMusic();
                    }
                    catch { }
                    sharedDataService.InitBGMusic(true);
                    sharedDataService.PlayBGMusic();
                }

                if (GlobalVariables.boolMusicOn && !GlobalVariables.boolRestarted)
                {
                    sharedDataService.PlayBGMusic();
                }
                // ShuffleDeck raises intRounds from 0 to 1 and deals the first round.
                ShuffleDeck();
                SetCharmNumbers();
                GalaxySpinAnimation();
                SparkleAnimation(true);
                AnimationFirstEntry();
                CallInterstitial();
                PlaySound(GlobalVariables.FXReward, 1);
                CallRewarded();
            }
            catch (Exception e) { ExceptionCatcher("OnCreate()", e, 2); }
            // These lines sit outside the try, so they run even when setup threw; the result image
            // stays visible at zero opacity, ready for the fade in CheckAnswer.
            imgSparkle.IsVisible = false;
            imgCharm1Glow.IsVisible = imgCharm2Glow.IsVisible = imgCharm3Glow.IsVisible = false;
            imgResult.Opacity = 0;
            imgResult.IsVisible = true;
            SetAdActions();

            StarAnimation();
            SmokeAnimation();
        }
        boolIsInitialised = true;
    }
    /// <summary>
    /// Puts the game back to the state of a fresh page without rebuilding it. intRounds must be 0
    /// before ShuffleDeck, which adds one, so the first round reads "Round 1 of 12". Music and the
    /// star, smoke and galaxy loops are not restarted here.
    /// </summary>
    void ResetGame()
    {
        intRounds = 0;
        intScore = 0;
        intAnswer = 0;
        intSplitCard1 = 0;
        intFinalPoints = 0;
        boolRewardGiven = false;
        boolButtonsEnabled = boolLastRoundWasHit = bool5050 = boolDoubleUp = boolLastRoundWasSplit = false;

        layoutPopup.FadeTo(0, 250);
        ShuffleDeck();
        SparkleAnimation(true);
        tboxScore.Text = "Score: 0";
        AnimationFirstEntry();
        CallInterstitial();
        CallRewarded();
        PlaySound(GlobalVariables.FXReward, 1);
        imgSparkle.IsVisible = false;
        imgCharm1Glow.IsVisible = imgCharm2Glow.IsVisible = imgCharm3Glow.IsVisible = false;
        imgResult.Opacity = 0;
        imgResult.IsVisible = true;
        layoutPopup.IsVisible = false;
    }
    private void BtnBack_Clicked(object sender, EventArgs e)
    {
        OnBackButtonPressed();
    }
    /// <summary>
    /// Each orb button passes its fixed index to CheckAnswer.
    /// </summary>
    private void BtnTop_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(0);
    }

    private void BtnLeft_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(1);
    }

    private void BtnRight_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(2);
    }

    private void BtnBottom_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(3);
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
    /// Exceptions from the sound service are swallowed, so a sound that fails to play does not stop
    /// the game.
    /// </summary>
    private void PlaySound(int soundId, float volume = 1, int loop = 0)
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
                int fxHit = 0;
                var rnd = new Random();
                // Next(1, 4) excludes its upper bound, so each of the three hit sounds is picked
                // with one chance in three.
                int randomNumber = rnd.Next(1, 4);
                if (randomNumber == 1) { fxHit = GlobalVariables.FXHitLow; }
                if (randomNumber == 2) { fxHit = GlobalVariables.FXHitMid; }
                if (randomNumber == 3) { fxHit = GlobalVariables.FXHitHigh; }

                sharedDataService.PlaySound(fxHit, 1);
            }
        }
        catch { }
    }
    void ShuffleDeck()
    {
        // The round counter is raised here, not in CheckAnswer, so anything that deals a new deck
        // also moves the round on.
        intRounds++;
        tboxRound.Text = "Round " + intRounds.ToString() + " of 12";
        Random rand = new Random();
        int[] array = new int[5] { 1, 2, 3, 4, 5 };
        // Ordering by random keys shuffles the five flavour groups. Only the first four are used,
        // so the four orbs always show different groups and one group is left out.
        array = array.OrderBy(x => rand.Next()).ToArray();
        //Orb set up
        orbImages[0] = FetchImage(array[0], rand.Next(1, 4));
        orbImages[1] = FetchImage(array[1], rand.Next(1, 4));
        orbImages[2] = FetchImage(array[2], rand.Next(1, 4));
        orbImages[3] = FetchImage(array[3], rand.Next(1, 4));


        imgTop.Source = orbImages[0];
        imgLeft.Source = orbImages[1];
        imgRight.Source = orbImages[2];
        imgBottom.Source = orbImages[3];

        // intAnswer is an index from 0 to 3. winningImage is taken now so that CheckAnswer can
        // show it, unless a split draws the answer again.
        intAnswer = rand.Next(0, 4);
        winningImage = orbImages[intAnswer];
        ButtonsInAnimation();
    }
    /// <summary>
    /// Maps group 1 to 5 (sweet, salty, sour, bitter, umami) and picture 1 to 3 to a file name. Any
    /// other pair leaves the "sweet.png" default.
    /// </summary>
    ImageSource FetchImage(int foodgroup, int imageNumber)
    {
        ImageSource ip = "sweet.png";

        //sweet
        if (foodgroup == 1)
        {
            if (imageNumber == 1)
            {
                ip = "sweet1.png";
            }
            if (imageNumber == 2)
            {
                ip = "sweet2.png";
            }
            if (imageNumber == 3)
            {
                ip = "sweet3.png";
            }
        }
        //salty
        if (foodgroup == 2)
        {
            if (imageNumber == 1)
            {
                ip = "salty1.png";
            }
            if (imageNumber == 2)
            {
                ip = "salty2.png";
            }
            if (imageNumber == 3)
            {
                ip = "salty3.png";
            }
        }
        //sour
        if (foodgroup == 3)
        {
            if (imageNumber == 1)
            {
                ip = "sour1.png";
            }
            if (imageNumber == 2)
            {
                ip = "sour2.png";
            }
            if (imageNumber == 3)
            {
                ip = "sour3.png";
            }
        }
        //bitter
        if (foodgroup == 4)
        {
            if (imageNumber == 1)
            {
                ip = "bitter1.png";
            }
            if (imageNumber == 2)
            {
                ip = "bitter2.png";
            }
            if (imageNumber == 3)
            {
                ip = "bitter3.png";
            }
        }
        //umami
        if (foodgroup == 5)
        {
            if (imageNumber == 1)
            {
                ip = "umami1.png";
            }
            if (imageNumber == 2)
            {
                ip = "umami2.png";
            }
            if (imageNumber == 3)
            {
                ip = "umami3.png";
            }
        }
        return ip;
    }
    async void CheckAnswer(int orbChoice)
    {
        // The flag is cleared straight away, so a second tap during the delay below is dropped and
        // no round is scored twice.
        if (boolButtonsEnabled)
        {
            boolButtonsEnabled = false;
            // With a split active, the answer is drawn again from the two lit cards. With cards 2
            // and 4 the answer becomes 1 (left) or 3 (bottom). A pick of either lit orb then wins
            // half the time, whatever intAnswer was when the deck was dealt.
            if (bool5050)
            {
                Random rand = new Random();
                int randomNumber = rand.Next(0, 2);
                if (randomNumber == 0) { intAnswer = intSplitCard1 - 1; }
                else { intAnswer = intSplitCard2 - 1; }
                winningImage = orbImages[intAnswer];
            }
            imgResult.Source = winningImage;

            // boolLastRoundWasSplit lets a Time-Turner used on the next round set up the split
            // again.
            if (bool5050)
            {
                bool5050 = false;
                boolLastRoundWasSplit = true;
                ImageFadeOut(imgCharm2Glow);
            }
            else { boolLastRoundWasSplit = false; }

            //Personalise result image
            imgResult.Opacity = 0;
            imgResult.IsVisible = true;
            imgResult.FadeTo(1, 500);
            // A miss waits 500 ms before moving on and a hit waits 1200 ms, which gives the
            // sparkle, sound and vibration time to play.
            int timetoWait = 500;
            if (intAnswer == orbChoice)
            {
                timetoWait = 1200;
                intScore++;
                SparkleAnimation(false);
                PlayHit();
                Vibrate(500);
                boolLastRoundWasHit = true;
            }
            else { boolLastRoundWasHit=false; }
            tboxScore.Text = "Score: " + intScore.ToString();
            await Task.Delay(timetoWait);
            // ButtonsOutAnimation takes over the round flow from here.
            ButtonsOutAnimation();
        }
    }

    void ShowResult()
    {
        boolButtonsEnabled = false;
        bool boolConstellation = false;
        tboxFinalScore.Text = "FINAL SCORE:  " + intScore.ToString();
        // Each game gives 50 points, plus 50 per hit. Every hit above 3 adds another 100, and a
        // perfect 12 adds 500. With score 5: 50 + 250 + 200 = 500. With score 12: 50 + 600 + 900 +
        // 500 = 2050, and a base multiplier of 1 with Double Up makes 4100.
        int finalPoints = 50 + (50 * intScore);
        tboxGameBonus.Text = "+50";

        tboxHits.Text = "+" + (50 * intScore).ToString();

        //Constellation
        if (intScore > 3)
        {
            boolConstellation = true;
            tboxBTO.Text = "+" + ((intScore - 3) * 100).ToString();
            finalPoints += ((intScore - 3) * 100);
        }
        else { tboxBTO.Text = "-"; }

        //Perfect
        if (intScore == 12)
        {
            tboxPerfect.Text = "+500";
            finalPoints += 500;
        }
        else { tboxPerfect.Text = "-"; }

        // The global multiplier is doubled on a double points day and doubled again by Double Up,
        // so both together give four times the base.
        double multiplier = GlobalVariables.dblMultiplier;
        if (GlobalVariables.boolDoublePointsDay) { multiplier *= 2; }

        if (boolDoubleUp) { multiplier *= 2; }
        tboxMultiplier.Text = multiplier.ToString(CultureInfo.InvariantCulture) + "x";

        // Convert.ToInt32 rounds to the nearest whole number, with halves going to the even
        // number. So 2.5 becomes 2 and 3.5 becomes 4.
        finalPoints = Convert.ToInt32(finalPoints * multiplier, CultureInfo.InvariantCulture);

        System.Console.WriteLine("Setting final points...");
        tboxFinalPoints.Text = "TOTAL POINTS:   " + finalPoints.ToString(CultureInfo.InvariantCulture);
        FadeInResult();
        PlaySound(GlobalVariables.FXReward, 1);
        System.Console.WriteLine("Calling globalvariable.updatepoints...");
        GlobalVariables.UpdatePoints(finalPoints);
        System.Console.WriteLine("Saving score data...");
        SaveScoreData(intScore, finalPoints);
        intFinalPoints = finalPoints;
        System.Console.WriteLine("Checking challenges...");
        // boolConstellation is true only when the score was above 3.
        GlobalVariables.CheckChallenges(boolConstellation, DateTime.UtcNow);
    }
    /// <summary>
    /// statsScence[0] holds the best score and statsScence[1] the running point total. The best
    /// score is saved whatever the connection, but the total and history are saved only when
    /// online.
    /// </summary>
    public void SaveScoreData(int score, int points)
    {
        if (score > GlobalVariables.statsScence[0])
        {
            sharedDataService.SaveInt("Scores", "TopScoreScence", score);
            GlobalVariables.statsScence[0] = score;
        }
        if (GlobalVariables.boolOnline)
        {
            // The compound assignment adds to the in-memory total and saves the new value in one
            // step.
            sharedDataService.SaveInt("Scores", "TotalPointsScence", GlobalVariables.statsScence[1] += points);
            // Adds an entry marked "~SC" with this game's points to the end of the existing
            // history string.
            sharedDataService.SaveString("Scores", "PointsHistory", (PointsHistory() + "~SC" + points.ToString())
);
        }
    }
    /// <summary>
    /// Returning true takes the back press, so the system never pops the page. The exit prompt
    /// appears only while a pick is awaited; at other times back does nothing.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        if (boolButtonsEnabled)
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
                Vibration.Vibrate(TimeSpan.FromMilliseconds(l));
            }
            catch { }
        }
    }
    void ExitPrompt()
    {
        string popTitle = "Leave Game";
        string popBody = "Are you sure you want to forfeit? All points for this game will be lost.";
        // Only the Exit button has a handler. Cancel just closes the popup and the game goes on.
        var popup = new CustomPopup(this,popTitle ,popBody,"Exit","Cancel");
        popup.ButtonPositiveClicked += (sender,e) =>
        {
            ShowInterstitial(true);
        };
    }
    /// <summary>
    /// Detaches the ad handlers and stops music only if it was on. It then pops this page and
    /// removes it from the navigation stack.
    /// </summary>
    void ExitToMainMenu()
    {
        RemoveAdActions();
        boolPageClosed = true;
        if (GlobalVariables.boolMusicOn)
        {
            try
            {
                sharedDataService.StopBGMusic();
            }
            catch { }
        }
        Navigation.PopAsync();
        Navigation.RemovePage(this);
    }
    void CheckCharmCount()
    {
        // Turns every charm button back on at the start of each round and after a purchase. A
        // charm's use only calls SetCharmNumbers, so its button stays disabled until the next round.
        btnCharmTimeTurner.IsEnabled =
        btnCharmSplit.IsEnabled =
        btnCharmDoublePoints.IsEnabled = true;
        SetCharmNumbers();
    }
    /// <summary>
    /// Index 0 counts Time-Turner charms, 1 Guidance (split) charms and 2 Double Up charms.
    /// </summary>
    void SetCharmNumbers()
    {
        tboxCharmCount1.Text = GlobalVariables.intCharms[0].ToString();
        tboxCharmCount2.Text = GlobalVariables.intCharms[1].ToString();
        tboxCharmCount3.Text = GlobalVariables.intCharms[2].ToString();
    }
    async Task TimeTurnerAsync()
    {
        // With none left, the tap becomes a purchase offer, which needs a connection. No game
        // state changes on this path.
        if (GlobalVariables.intCharms[0] == 0)
        {
            if (GlobalVariables.boolOnline)
            {
                var bill = new Billing();
                string price = await bill.PurchaseGetPrice("pmg_single_charm");
                string popupTitle = "Acquire Charm";
                string popupBody = "You are out of Time-Turner charms. Would you like to purchase one for " + price + "?";
                CustomPopup popup = new CustomPopup(this, popupTitle, popupBody, "Confirm", "Cancel");
                // The purchase runs only after Confirm. On success one charm is added and saved,
                // and CheckCharmCount turns every charm button back on.
                popup.ButtonPositiveClicked += async (sender, e) =>
                {
                    var result = await bill.PurchaseItemAsync("pmg_single_charm", true);
                    if (result)
                    {
                        //Give reward
                        GlobalVariables.intCharms[0]++;
                        GlobalVariables.SaveCharms();
                        CheckCharmCount();
                        await DisplayAlert("Success", "You have 1 Time-Turner Charm ready for use!", "Close");
                    }
                };
            }
            else { await DisplayAlert("Internet Required", "Please check your connection settings and try again.", "Close"); }
        }
        else
        {
            // The charm works only after round 1, after a miss, and with no split waiting.
            // Otherwise the tap does nothing and no charm is spent.
            if (intRounds > 1 && !boolLastRoundWasHit && !bool5050)
            {
                PlaySound(GlobalVariables.FXPowerup, 1);
                ImageFadeIn(imgCharm1Glow);
                btnCharmTimeTurner.IsEnabled = false;
                // This takes back the missed round; when ShuffleDeck next adds one, the same round
                // number appears again.
                intRounds--;
                tboxRound.Text = "Round " + intRounds.ToString() + " of 12";

                // If the missed round was a split, the split is set up again with a newly drawn
                // pair, not the old one.
                if (boolLastRoundWasSplit)
                {
                    bool5050 = true;
                    ImageFadeIn(imgCharm2Glow);
                    var rand = new Random();
                    intSplitCard1 = rand.Next(1, 5);//Picks one card
                    intSplitCard2 = rand.Next(1, 5);//Picks a second card
                    // The redraw loop makes sure the two cards differ, so exactly two orbs stay
                    // lit.
                    while (intSplitCard2 == intSplitCard1)//Picks again until the second card differs from the first
                    {
                        intSplitCard2 = rand.Next(1, 5);
                    }

                    //Disables the orbs that were not picked; the answer is later drawn from the two picked cards.
                    if (intSplitCard1 != 1 && intSplitCard2 != 1) { imgTop.IsEnabled = false; imgTop.Opacity = 0.2; }
                    // With cards 2 and 4, top and right are disabled and dimmed to 0.2, leaving
                    // left and bottom to choose from.
                    if (intSplitCard1 != 2 && intSplitCard2 != 2) { imgLeft.IsEnabled = false; imgLeft.Opacity = 0.2; }
                    if (intSplitCard1 != 3 && intSplitCard2 != 3) { imgRight.IsEnabled = false; imgRight.Opacity = 0.2; }
                    if (intSplitCard1 != 4 && intSplitCard2 != 4) { imgBottom.IsEnabled = false; imgBottom.Opacity = 0.2; }
                }               
                // The charm is taken off and saved only after its effect has been applied.
                GlobalVariables.intCharms[0]--;
                GlobalVariables.SaveCharms();
                SetCharmNumbers();
            }
        }
    }

    /// <summary>
    /// Guidance charm: leaves two orbs lit and makes CheckAnswer draw the answer from them.
    /// </summary>
    async Task FiftyFiftyAsync()
    {
        // The purchase path works as in TimeTurnerAsync but adds to index 1.
        if (GlobalVariables.intCharms[1] == 0)
        {
            if (GlobalVariables.boolOnline)
            {
                var bill = new Billing();
                string price = await bill.PurchaseGetPrice("pmg_single_charm");
                string popupTitle = "Acquire Charm";
                string popupBody = "You are out of Guidance charms. Would you like to purchase one for " + price + "?";
                CustomPopup popup = new CustomPopup(this, popupTitle, popupBody, "Confirm", "Cancel");
                popup.ButtonPositiveClicked += async (sender, e) =>
                {
                    var result = await bill.PurchaseItemAsync("pmg_single_charm", true);
                    if (result)
                    {
                        //Give reward
                        GlobalVariables.intCharms[1]++;
                        GlobalVariables.SaveCharms();
                        CheckCharmCount();
                        await DisplayAlert("Success", "You have 1 Guidance Charm ready for use!", "Close");
                    }
                };
            }
            else { await DisplayAlert("Internet Required", "Please check your connection settings and try again.", "Close"); }
        }
        else
        {
            // Disabling the button stops a second split in the same round. While bool5050 is set,
            // TimeTurnerAsync also refuses, and the Time-Turner button is shown at half opacity.
            btnCharmSplit.IsEnabled = false;
            PlaySound(GlobalVariables.FXPowerup, 1);
            btnCharmTimeTurner.Opacity = 0.5;
            bool5050 = true;
            ImageFadeIn(imgCharm2Glow);
            var rand = new Random();
            // Two distinct cards from 1 to 4 are drawn; the inner loop redraws the second until it
            // differs.
            intSplitCard1 = rand.Next(1, 5);//Picks one card
            intSplitCard2 = rand.Next(1, 5);//Picks a second card
            while (intSplitCard2 == intSplitCard1)//Picks again until the second card differs from the first
            {
                intSplitCard2 = rand.Next(1, 5);
            }

            //Disables the orbs that were not picked; the answer is later drawn from the two picked cards.
            if (intSplitCard1 != 1 && intSplitCard2 != 1) { imgTop.IsEnabled = false; imgTop.Opacity = 0.2; }
            // Every orb whose number is neither card is disabled and dimmed, so only the two
            // picked orbs can be tapped.
            if (intSplitCard1 != 2 && intSplitCard2 != 2) { imgLeft.IsEnabled = false; imgLeft.Opacity = 0.2; }
            if (intSplitCard1 != 3 && intSplitCard2 != 3) { imgRight.IsEnabled = false; imgRight.Opacity = 0.2; }
            if (intSplitCard1 != 4 && intSplitCard2 != 4) { imgBottom.IsEnabled = false; imgBottom.Opacity = 0.2; }
            // The Guidance count drops by one and is saved, and the labels are refreshed at once.
            GlobalVariables.intCharms[1]--;
            GlobalVariables.SaveCharms();
            SetCharmNumbers();
        }
    }
}
