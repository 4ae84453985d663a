using mauiNET8PsychicMiniGames.Models;
using Microsoft.Maui.Animations;
using CommunityToolkit.Maui.Core.Extensions;
using System.Security.Cryptography;
using System.Text.Json;

namespace mauiNET8PsychicMiniGames;

public partial class ActivityRemote : ContentPage
{
	#region Properties
	private int tally = 0;

	private int nonPoints = 0;   //  This will be anything NOT related to a correct answer.  Ie. Better than odds points, multipliers, etc...
								 //  This is applied on the Round Over screen, so does not affect the round or the game.  It's purely cosmetic until it's added to the game total.
								 //  Multipliers are added the end (to the base score and for later time turner multiplying), so a 1.5 would be base * 1.5 and then applied as per usual.


	int gameScore = 0;

	bool autoAnimate = true;

	int menuStyle = 2;  //  0 = original menu, 1 = scrollView with hamburger menu, 2 = menu panel

	//  Have time assist charms been exhausted?  Used to track double points charm only.
	bool timeAssistExhausted = false;

	//  Audio and optional areas?
	public static bool flagFirst = true;

	string userIdUD = Preferences.Get("UserId", string.Empty);

	//  Track the exit state to determine if the user wants to exit the game or simply go back to the menu from the popup
	bool isExiting = false;


	// Used to store the current test number and name that were passed into the constructor
	int localTestNumber { get; set; }
	string localTestName { get; set; }

	bool isCloseEnough = false;
	#endregion
	public ActivityRemote()
	{
        // billingServiceLocal always ends up non-null. The shared billingService is reused when
        // present; otherwise a fresh InAppBillingService is created.
        if (AppSingleton.GetInstance().billingService == null)
        {
            AppSingleton.GetInstance().billingServiceLocal = new InAppBillingService();
        }
        else
        {
            AppSingleton.GetInstance().billingServiceLocal = AppSingleton.GetInstance().billingService;
        }

		InitializeComponent();

		NavigationPage.SetHasNavigationBar(this, false);

		// This sets the page's own isExiting field. The navigation checks further down read
		// AppSingleton's isExiting, which this line leaves unchanged.
		isExiting = true;

        // Stage 1 marks the start of a round. The continue and start handlers move it to 2 before
        // they navigate on.
        AppSingleton.GetInstance().gameRoundStage = 1;

        //  Button background image - set here because the actual number of pictures changes over time, so it's less administration for me.
        int num = mauiNET8PsychicMiniGames.AppSingleton.GetInstance().DeckSet.iRemoteButtons;
		var rnd = new Random();
		// Random.Next's upper bound is exclusive, so each index falls in 0..num-2 and the
		// highest-numbered remotebut image is never picked. num must be at least 2, or Next(0, num
		// - 1) throws because the maximum is below the minimum.
		int num1 = rnd.Next(0, num - 1);
		int num2 = rnd.Next(0, num - 1);
		int num3 = rnd.Next(0, num - 1);
		// The three picks are independent, so two or all three buttons can get the same background
		// image.
		btnLocation1.Source = "remotebut" + num1.ToString() + ".png";
		btnLocation2.Source = "remotebut" + num2.ToString() + ".png";
		btnLocation3.Source = "remotebut" + num3.ToString() + ".png";
	}
	#region Hints
	private void HintOpacityAdjust()
	{
		if (AppSingleton.GetInstance().charmNumberHint > 0)
			btnCharmHint.Opacity = 1;
		else
			btnCharmHint.Opacity = 0.3;
	}
	#endregion

	#region TimeAssist Charm methods

	//  Time Assist Charm Timers
	IDispatcherTimer timer01;

	private void TimeAssistOpacityAdjust()
	{
		if (AppSingleton.GetInstance().charmNumber01 > 0)
			btnCharmTimeTurner.Opacity = 1;
		else
			btnCharmTimeTurner.Opacity = 0.3;
	}

	public void startTimerCharmTimeTurner()
	{
		timer01 = Application.Current.Dispatcher.CreateTimer();
		timer01.Interval = TimeSpan.FromSeconds(8);
		timer01.IsRepeating = false;
		timer01.Tick += (s, e) => EndTimerCharmTimeTurner();
		timer01.Start();
	}

	//  Time End Timer for the LocationData Sprite Background Image
	private void EndTimerCharmTimeTurner()
	{
		timer01.Stop();
		AppSingleton.GetInstance().charmRunning01 = false;
	}

	#endregion

	#region Popup Responses
	private async void ButtonStart_Command_Tapped(System.Object sender, System.EventArgs e)
	{
		//  Multiway condition check now running in NotifyDialogStart
		bool start = Preferences.Get("start", true);

		// Animation for button
		await layoutChoices.FadeTo(60.0f, (uint)(0.02f * 100));
		// FadeTo takes opacity in the range 0..1, so 60 and 100 both act as fully opaque. The
		// durations work out to 2 ms and 20 ms, which leaves only a brief pause before navigating.
		await layoutChoices.FadeTo(100.0f, (uint)(0.2f * 100));
		await Task.Delay(100);

        
		// The exit check comes first, so an exiting session goes to the menu even when
		// isCloseEnough is set.
		if (AppSingleton.GetInstance().isExiting)
		{

			await Shell.Current.GoToAsync(nameof(MainPage));
		}
		else if (isCloseEnough)
		{
			// isCloseEnough is cleared before navigating, so the next tap takes the normal round
			// path.
			isCloseEnough = false;
			await Shell.Current.GoToAsync(nameof(MainPage));
		}
		else
		{
			// Test type 1 reloads this same page for another remote round. Every other type goes
			// on to the results page with the tutorial flag cleared.
			if (AppSingleton.GetInstance().currentTestType == 1)
			{
				AppSingleton.GetInstance().gameRoundStage = 2;
                await Shell.Current.GoToAsync(nameof(ActivityRemote));
			}
			else
			{
				AppSingleton.GetInstance().gameRoundStage = 2;
				AppSingleton.GetInstance().showingTutorial = false;
				await Shell.Current.GoToAsync(nameof(ActivityResults));
            }

			// Check for User prompt on which way they want to go at Time Travel
			if (AppSingleton.GetInstance().currentTestType == 2 && AppSingleton.GetInstance().isResumingPreviousSessionQuiz == true)
			{
				AppSingleton.GetInstance().currentTestType = 1;
			}
		}

		//  Script to load ads when the user has played once.
		if (flagFirst == false)
		{
			// Ads are only initialised after the first play and only on the ad-supported version.
			// adFlag is then cleared unconditionally, so initialisation happens at most once per
			// set flag.
			if (!AppSingleton.GetInstance().isAdFreeVersion && AppSingleton.GetInstance().adFlag == true)
			{
				string geoTopic = AppSingleton.GetInstance().remoteTopicToSearch;

                // Initialize Ads but do not preload them at this stage...
                MainPage.InstAds?.InitializeAds();
			}
		}

		AppSingleton.GetInstance().adFlag = false;
	}


	private async void ButtonRetest_Tapped(System.Object sender, System.EventArgs e)
	{
		//  This is a pretty lengthy method, so writing it here...

		//  I moved the tutorial check condition to NotifyDialogRetest


		//  Save charm values
		Preferences.Set("numberofhints", AppSingleton.GetInstance().charmNumberHint);
		// Charm counts are saved before the round resets, so the stored counts match what has been
		// spent so far.
		Preferences.Set("numberOfCharms01", AppSingleton.GetInstance().charmNumber01);
		Preferences.Set("numberOfCharms02", AppSingleton.GetInstance().charmNumber02);

		// Both scores go back to zero for the new round. nonPoints never reaches the game total
		// unless it is added later.
		nonPoints = 0;
		gameScore = 0;



		//  Remove any previous results data
		AppSingleton.GetInstance().scratchResultNumber = AppSingleton.GetInstance().locationArray[AppSingleton.GetInstance().APlace];

		isExiting = false;

		AppSingleton.GetInstance().gameRoundStage = 1;

		// The round counter moves forward before the page reloads, so the reloaded page shows the
		// new round number.
		incrementGameRound();

		//  Call the next screen
		await Shell.Current.GoToAsync(nameof(ActivityRemote), true);

	}

	#endregion

	#region Popup Buttons and Graphics

	private void MultiwayButtonBubbleVisibility(bool state)
	{
	}

	#endregion

	#region Locations1-3 Methods

	async private void BtnBack_Clicked(object sender, EventArgs e)
	{
		// Transition back to main menu
		await Shell.Current.GoToAsync(nameof(MainPage), true);
	}


	private void SetPanelState(int panelSelected)
	{
		//  Check the condition of human vs. computer chosen
		//  Call this once the coordinates are determined

		//  Otherwise reset to original panel positions
		imgGlow1.IsVisible = false;
		imgGlow2.IsVisible = false;
		imgGlow3.IsVisible = false;

		// Every button first goes back to the same default image, so only the chosen panel shows
		// the action image afterwards.
		btnLocation1.Source = "remotebut1.png";
		btnLocation2.Source = "remotebut1.png";
		btnLocation3.Source = "remotebut1.png";

		// Show the glow for the chosen location alone - in the end only the glow and the location selection matter...
		switch (panelSelected)
		{
			case 1:
				btnLocation1.Source = "remotebutaction.png";
				// Glows are shown only in viewing mode 1. In any other mode only the button image
				// marks the choice.
				if (AppSingleton.GetInstance().remoteViewingMode == 1)
				{
					imgGlow1.IsVisible = true;
					imgGlow2.IsVisible = false;
					imgGlow3.IsVisible = false;
				}

				break;
			case 2:
				btnLocation2.Source = "remotebutaction.png";
				if (AppSingleton.GetInstance().remoteViewingMode == 1)
				{
					imgGlow1.IsVisible = false;
					imgGlow2.IsVisible = true;
					imgGlow3.IsVisible = false;
				}

				break;
			case 3:
				btnLocation3.Source = "remotebutaction.png";
				if (AppSingleton.GetInstance().remoteViewingMode == 1)
				{
					imgGlow1.IsVisible = false;
					imgGlow2.IsVisible = false;
					imgGlow3.IsVisible = true;
				}

				break;
			default:
				break;
		}

		//  Human vs. computer selection button name value check
		if (remotePickManual)
		{
			imgGlow1.IsVisible = false;
			imgGlow2.IsVisible = false;
			imgGlow3.IsVisible = false;
		}


	}

	private void SetGlowState(int panelSelected)
	{
		switch (panelSelected)
		{
			case 1:
				imgGlow1.IsVisible = true;
				break;
			case 2:
				imgGlow2.IsVisible = true;
				break;
			case 3:
				imgGlow3.IsVisible = true;
				break;
			default:
				break;
		}

		// As in SetPanelState, a manual pick overrides the glow chosen above.
		if (remotePickManual)
		{

			imgGlow1.IsVisible = false;
			imgGlow2.IsVisible = false;
			imgGlow3.IsVisible = false;
		}
	}

	private void SetSparks(int panelSelected)
	{
		switch (panelSelected)
		{
			case 1:
				imgSparks1.IsVisible = true;
				break;
			case 2:
				imgSparks2.IsVisible = true;
				break;
			case 3:
				imgSparks3.IsVisible = true;
				break;
			default:
				break;
		}
	}
	#endregion

	public async void BtnContinueGame_Clicked(System.Object sender, System.EventArgs e)
	{

		//  If the user doesn't make a choice animate the glow, record in an Analytics Event, and return
		if (!imgGlow1.IsVisible && !imgGlow2.IsVisible && !imgGlow3.IsVisible)
		{
			animatePopupGlow();
			Analytics.TrackEvent("PopupPlayAgain");
			return;
		}

		// Animation for button
		await btnArrowR.FadeTo(60.0f, (uint)(0.02f * 100));
		await btnArrowR.FadeTo(100.0f, (uint)(0.2f * 100));
		await Task.Delay(20);

		// Start the next game - segues depend upon selection and the game rounds.
		if (AppSingleton.GetInstance().currentTestType == 1)
		{
			AppSingleton.GetInstance().gameRoundStage = 2;

			await Shell.Current.GoToAsync(nameof(ActivityRemote), true);
			return;
		}

		AppSingleton.GetInstance().gameRoundStage = 2;
		AppSingleton.GetInstance().showingTutorial = false;
		await Shell.Current.GoToAsync(nameof(ActivityResults), true);

		//  Script to load ads when the user has played once.
		if (!AppSingleton.GetInstance().isAdFreeVersion && AppSingleton.GetInstance().adFlag == true)
		{
			string geoTopic = AppSingleton.GetInstance().remoteTopicToSearch;
            // Initialize Ads but do not preload them at this stage...
			MainPage.InstAds?.InitializeAds();
		}

	}

	private void btnCharmSplit_Clicked(object sender, EventArgs e)
	{
		int numSplits = 2;
		int finalScore;

		// A charm is spent only when one is available. With none left, the handler returns and
		// nothing changes.
		if (AppSingleton.GetInstance().charmNumber02 > 0)
		{
			incrementSplitCounter();
			AppSingleton.GetInstance().charmNumber02 -= 1;
		}
		else
		{
			return;
		}

		Preferences.Set("numberOfCharms02", AppSingleton.GetInstance().charmNumber02);

		// splitCount is expected to be above zero after incrementSplitCounter.
		if (AppSingleton.GetInstance().splitCount > 0)
		{
			//  Lock out future use
			AppSingleton.GetInstance().splitExhausted = true;

			// Integer division truncates, so an odd score rounds down: 7 / 2 = 3. The halved value
			// only goes to the bonus field and the overlay; gameScore itself stays unchanged and
			// is what gets sent.
			finalScore = gameScore / numSplits;

			AppSingleton.GetInstance().charmSplitBonus = gameScore / numSplits;


			//  Activate the Charm Button Bubble
			SplitButtonBubbleVisibility(true);

			//  Add the score thru the canvas text method - scroll up and then local variable, new void string,  dropping score by half, scrolling down.
			scoreBubbleHandler(finalScore.ToString(), 1);

			//  Update the student's score...
			ActivitySubmit.sendScore(gameScore.ToString());
		}
	}

	private void btnCharmDoublePoints_Clicked(object sender, EventArgs e)
	{

		// The double-points charm draws from the same charmNumber02 pool as the split charm, so
		// using either one reduces the other's supply.
		if (AppSingleton.GetInstance().charmNumber02 > 0)
		{
			incrementDoublePointsCounter();
			AppSingleton.GetInstance().charmNumber02 -= 1;
		}
		else
		{
			return;
		}

		Preferences.Set("numberOfCharms02", AppSingleton.GetInstance().charmNumber02);

		if (AppSingleton.GetInstance().dpCount > 0)
		{
			// The doubling only runs while timeAssistExhausted is false. If that flag is set, the
			// charm has already been spent and saved, yet the score stays the same.
			if (timeAssistExhausted == false)
			{
				//  Lock out future use
				AppSingleton.GetInstance().doublePointsExhausted = true;

				// Double Score
				int finalScore = gameScore * 2;

				// Each use adds another "X2" to the front, so two uses give "X2X2" followed by the
				// previous text.
				AppSingleton.GetInstance().charMultiplier = "X2" + AppSingleton.GetInstance().charMultiplier;
				gameScore = finalScore;

				AppSingleton.GetInstance().charmBonusRound = gameScore;


				//  Activate the Charm Button Bubble
				DoublePointsButtonBubbleVisibility(true);

				//  Add the score thru the canvas text method - scroll up and then local variable, new void string,  dropping score by half, scrolling down.
				scoreBubbleHandler(finalScore.ToString(), 2);

				//  Update the student's score...
				ActivitySubmit.sendScore(gameScore.ToString());
			}

		}
	}

	//  Button Bubble Methods

	//  Button Bubble #1: Split Bet - divide the score in half
	//  Button Bubble #2: Double Points - multiply the score by 2

	private void SplitButtonBubbleVisibility(bool state)
	{
	}


	private void DoublePointsButtonBubbleVisibility(bool state)
	{
	}

	public async void scoreBubbleHandler(string finalScore, int charmType)
	{
		string backgroundImg = "";
		// The custom background is used only when its file actually exists. Otherwise the bundled
		// remoteback.jpg is used.
		if (!string.IsNullOrEmpty(AppSingleton.GetInstance().charmBackgroundImageFile) && (File.Exists(AppSingleton.GetInstance().charmBackgroundImageFile)))
			backgroundImg = AppSingleton.GetInstance().charmBackgroundImageFile;
		else
			backgroundImg = "remoteback.jpg";

		// charmType 1 is the split, 2 is double points and 3 is the time charm. Any other value
		// does nothing.
		if (charmType == 1)
		{
			startChallenge1Timer();
			animationVoyanceSplit(scrollInTime, scrollOutTime, backgroundImg);
		}
		else if (charmType == 2)
		{
			startChallenge2Timer();
			animationVoyanceDouble(scrollInTime, scrollOutTime, backgroundImg);
		}
		else if (charmType == 3)
		{
			startChallenge3Timer();
			animationVoyanceTime(scrollInTime, scrollOutTime, backgroundImg);
		}

	}



	private System.Timers.Timer _timerChallenge1;
	private System.Timers.Timer _timerChallenge2;
	private System.Timers.Timer _timerChallenge3;

	public void startChallenge1Timer()
	{
		// Create the Challenge 1 timer
		_timerChallenge1 = new System.Timers.Timer(scrollOutTime);

		// Hook up the Elapsed event for the timer
		_timerChallenge1.Elapsed += OnTimedEvent;

		// Set the Interval to the scroll-in time
		_timerChallenge1.Interval = scrollInTime;

		// Set the timer to fire only once (disable the repeat)
		_timerChallenge1.AutoReset = false;
         
		// Start the Challenge 1 timer
		_timerChallenge1.Enabled = true;
	}

	public void startChallenge2Timer()
	{
		// Create the Challenge 2 timer
		_timerChallenge2 = new System.Timers.Timer(scrollOutTime);

		// Hook up the Elapsed event for the timer
		_timerChallenge2.Elapsed += OnTimedEvent;

		// Set the Interval to the scroll-in time
		_timerChallenge2.Interval = scrollInTime;

		// Set the timer to fire only once (disable the repeat)
		_timerChallenge2.AutoReset = false;

		// Start the Challenge 2 timer
		_timerChallenge2.Enabled = true;
	}

	public void startChallenge3Timer()
	{
		// Create the Challenge 3 timer
		_timerChallenge3 = new System.Timers.Timer(scrollOutTime);

		// Hook up the Elapsed event for the timer
		_timerChallenge3.Elapsed += OnTimedEvent;

		// Set the Interval to the scroll-in time
		_timerChallenge3.Interval = scrollInTime;

		// Set the timer to fire only once (disable the repeat)
		_timerChallenge3.AutoReset = false;

		// Start the Challenge 3 timer
		_timerChallenge3.Enabled = true;
	}

	private void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
	{

		// System.Timers fires on a thread-pool thread, so the label update has to be marshalled
		// back to the UI thread.
		MainThread.InvokeOnMainThreadAsync(() =>
		{

			UpdateScore();

		});
	}

	private void UpdateScore()
	{
		// The label shows the stored returnScore, not gameScore. It only changes once resetScore
		// or other code has written returnScore.
		tboxScore.Text = (string)mauiNET8PsychicMiniGames.AppSingleton.GetInstance().returnScore.ToString();
		return;
	}

	public void resetScore()
	{
		mauiNET8PsychicMiniGames.AppSingleton.GetInstance().returnScore = (string)gameScore.ToString();

		tboxScore.Text = (string)mauiNET8PsychicMiniGames.AppSingleton.GetInstance().returnScore.ToString();
		return;
	}

	private void CheckForKeyboard()
	{
		return;
	}


	private void btnPlayRewarded_Clicked(System.Object sender, System.EventArgs e)
	{
	}

	private void BtnRetryGame_Clicked(System.Object sender, EventArgs e)
	{
        // When the retest limit is reached, the popup closes and nothing is reset.
        if (AppSingleton.GetInstance().retestControlLimit == true)
        {
            popupDisplay.IsVisible = false;
            return;
        }


        //  This is a pretty lengthy method, so writing it here...

        //  I moved the tutorial check condition to NotifyDialogRetest

        if ((Preferences.Get("start", true) == false))
        {

            //  The above condition ensures that the tutorial gets skipped if the user has been in the game mode...
            if ((AppSingleton.GetInstance().showingTutorial) && (AppSingleton.GetInstance().isExiting == false))
            {
                NotifyDialogReplayTutorial();
                return;
            }

        }
        //  Save charm values
        Preferences.Set("numberofhints", AppSingleton.GetInstance().charmNumberHint);
		Preferences.Set("numberOfCharms01", AppSingleton.GetInstance().charmNumber01);
		Preferences.Set("numberOfCharms02", AppSingleton.GetInstance().charmNumber02);

		nonPoints = 0;
		gameScore = 0;

		//  Remove any previous results data
		AppSingleton.GetInstance().scratchResultNumber = AppSingleton.GetInstance().locationArray[AppSingleton.GetInstance().APlace];

		AppSingleton.GetInstance().gameRoundStage = 1;

		incrementGameRound();


		// The navigation task is not awaited, so this handler returns before the page change
		// finishes.
		Shell.Current.GoToAsync(nameof(ActivityRemote));
	}

	private void animatePopupGlow()
	{


		if (AppSingleton.GetInstance().flagScrollLock == false)
			startTimerScrollReplayableLimited(10);  //  5 = previous ad lock time

        if (AppSingleton.GetInstance().remoteViewingMode == 1)
        {


            // Default
            if (tboxLocation1.Text != "" || tboxLocation2.Text != "" || tboxLocation3.Text != "")
            {
                imgGlow1.IsVisible = true;
                imgGlow2.IsVisible = true;
                imgGlow3.IsVisible = true;
            }
        }


        layoutChoices.Opacity = 0.6;
	}

	private void popupFlickerLimiter()
	{

		//  Go back to what it was...
		imgGlow1.IsVisible = false;
		imgGlow2.IsVisible = false;
		imgGlow3.IsVisible = false;

		layoutChoices.Opacity = 1;
	}



	private void startTimerScrollReplayableLimited(double time)  //time = seconds
	{
		CancellationTokenSource source = new CancellationTokenSource(TimeSpan.FromSeconds(10));
		CancellationToken cancellationToken = source.Token;

		// The work runs right away on a thread-pool thread with no delay. The token only cancels
		// the task if it has not started within 10 seconds.
		Task.Run(() =>
		{
			//  Turning off ad loading for now...
			AppSingleton.GetInstance().flagScrollLock = false;
			popupFlickerLimiter();

		}, cancellationToken);
	}


	private async void NotifyDialogRetest()
	{
		var page = Shell.Current.CurrentPage;

		if ((!AppSingleton.GetInstance().showingTutorial) && (!AppSingleton.GetInstance().isResumingPreviousSessionQuiz))
		{
			return;
		}

	}


	private async void NotifyDialogReplayTutorial()
	{
		//  Texts
		bool answerGiven;

		var page = Shell.Current.CurrentPage;

		string stopSessionBtnMsg;
		string replayBtnMsg;

		stopSessionBtnMsg = "Lock The Answers";
		replayBtnMsg = "Reconsider My Choices";


		Task<bool> answer = page.DisplayAlert("End Tutorial", "If you wish to do a replay of the tutorial, go back and select Remote Viewing from the menu." + "Complete the tutorial and replay this exercise.", replayBtnMsg, stopSessionBtnMsg);
		answerGiven = await answer;
		//  User chose to Exit
		if (answerGiven)
		{
			//  Exit the game
			AppSingleton.GetInstance().showingTutorial = false;
			Preferences.Set("SkipTutorialUser", AppSingleton.GetInstance().showingTutorial);

			btnRetest_Clicked(null, null);
		}
		else  //  User chose to continue.
		{
			//  Do nothing, they simply clicked Ok to dismiss the alert.
			return;

		}
	}

	private async void btnRetest_Clicked(System.Object sender, EventArgs e)
	{
		// While the tutorial is showing, the dialog check replaces the rest of the retest: no ad
		// plays and nothing is reset.
		if ((AppSingleton.GetInstance().showingTutorial == true))
		{

			NotifyDialogRetest();
			return;
		}


		//  Replay video if available
		if (AppSingleton.GetInstance().billingService.hasPlayAd == false)
		{
			AppSingleton.GetInstance().adMobRewardedAdHandler.LoadRewardedAdCommand.Execute(true);
			AppSingleton.GetInstance().adMobRewardedAdHandler.ShowRewardedAdCommand.Execute(true);
		}

		// Animation for button
		await layoutPopupSub.FadeTo(60.0f, (uint)(0.02f * 100));
		await layoutPopupSub.FadeTo(100.0f, (uint)(0.2f * 100));
		await Task.Delay(100);

		ButtonRetest_Tapped(null, null);
	}

	#region NewFinalScoreMethods

	public async void FadeInTest()
	{
		// Script to fade in a test canvas
		await testScoreLabelViewSplit.FadeTo(1, 10000, Easing.SinIn);
	}

	public async void FadeInTest2()
	{
		// Script to fade in a test canvas
		testScoreLabelViewSplit.IsVisible = false;
		await testScoreLabelViewSplit.FadeTo(1, 10000, Easing.SinIn);
	}

	public void animationVoyanceTest(int time)
	{
		CancellationTokenSource tokenSource = new CancellationTokenSource();
		CancellationToken cancellationToken = tokenSource.Token;

		//  Open the view
		backdropCharm.IsVisible = true;
		testScoreLabelViewSplit.IsVisible = true;
		spriteTimeTurner.IsVisible = true;

		// The animation runs through the dispatcher so the awaited translations start on the UI
		// thread.
		testScoreLabelViewSplit.Dispatcher.Dispatch(async () =>
		{
			//  Makes the testScoreLabelViewSplit look like it starts off screen -125
			await testScoreLabelViewSplit.TranslateTo(0, 125);

			startTimerSprite();
			await testScoreLabelViewSplit.TranslateTo(0, 0, 1500, Easing.SinOut);

			//  Can't use Task.Delay and await...
			//  Instead we use this
			new Task(async () =>
			{
				await Task.Delay(time, cancellationToken);
				
				testScoreLabelViewSplit.Dispatcher.Dispatch(async () =>
				{
					//  Curtains close, including the text scroll...
					//  Close the view
					await testScoreLabelViewSplit.TranslateTo(0, -400, 500, Easing.SinOut);

					testScoreLabelViewSplit.IsVisible = false;

					backdropCharm.IsVisible = false;
					spriteTimeTurner.IsVisible = false;

					//  Envoke the replay to continue the music.
					mediaFinalScorePlayer.Stop();
					mediaFinalScorePlayer.Seek(TimeSpan.Zero);
				});
			}).Start();


		});
	}


	public void animationVoyanceSplit(int startTime, int endTime, string backgroundImage)
	{
		CancellationTokenSource tokenSource = new CancellationTokenSource();
		CancellationToken cancellationToken = tokenSource.Token;
		// The split overlay takes the background image itself. The double and time overlays set it
		// on spriteTimeTurner instead.
		testScoreLabelViewSplit.backgroundImageFile = backgroundImage;
		//  Open the view
		backdropCharm.IsVisible = true;
		testScoreLabelViewSplit.IsVisible = true;

        testScoreLabelViewSplit.Dispatcher.Dispatch(async () =>
        {
            // A zero-length translate moves the label into place at once, with no scroll-in.
            // startTime is not used here.
            await testScoreLabelViewSplit.TranslateTo(0, 0);

            //  Can't use Task.Delay and await...
            //  Instead we use this
            new Task(async () =>
            {
                // The overlay stays up for endTime milliseconds, then hides and rewinds the score
                // music to the start.
                await Task.Delay(endTime, cancellationToken);

                testScoreLabelViewSplit.Dispatcher.Dispatch(async () =>
                {
					//  Curtains close, including the text scroll...
					//  Close the view
					testScoreLabelViewSplit.IsVisible = false;

                    backdropCharm.IsVisible = false;

					//  Envoke the replay to continue the music.
					mediaFinalScorePlayer.Stop();
                    mediaFinalScorePlayer.Seek(TimeSpan.Zero);
                });
            }).Start();


        });
    }

    public void animationVoyanceDouble(int startTime, int endTime, string backgroundImage)
	{
		CancellationTokenSource tokenSource = new CancellationTokenSource();
		CancellationToken cancellationToken = tokenSource.Token;
        spriteTimeTurner.backgroundImageFile = backgroundImage;

        //  Open the view
        backdropCharm.IsVisible = true;
        testScoreLabelViewDouble.IsVisible = true;
        spriteTimeTurner.IsVisible = true;

        testScoreLabelViewDouble.Dispatcher.Dispatch(async () =>
		{
			//  Makes the testScoreLabelViewDouble look like it starts off screen -125
			await testScoreLabelViewDouble.TranslateTo(0, 125);

			startTimerSprite();
			await testScoreLabelViewDouble.TranslateTo(0, 0, startTime, Easing.SinOut);

			//  Can't use Task.Delay and await...
			//  Instead we use this
			new Task(async () =>
			{
				await Task.Delay(endTime, cancellationToken);

				testScoreLabelViewDouble.Dispatcher.Dispatch(async () =>
				{
					//  Curtains close, including the text scroll...
					//  Close the view
					await testScoreLabelViewSplit.TranslateTo(0, -400, 500, Easing.SinOut);

					testScoreLabelViewDouble.IsVisible = false;

					backdropCharm.IsVisible = false;
					spriteTimeTurner.IsVisible = false;

					//  Envoke the replay to continue the music.
					mediaFinalScorePlayer.Stop();
					mediaFinalScorePlayer.Seek(TimeSpan.Zero);
				});
			}).Start();


		});
	}

	public void animationVoyanceTime(int startTime, int endTime, string backgroundImage)
	{
		CancellationTokenSource tokenSource = new CancellationTokenSource();
		CancellationToken cancellationToken = tokenSource.Token;
        spriteTimeTurner.backgroundImageFile = backgroundImage;

        //  Open the view
        backdropCharm.IsVisible = true;
        testScoreLabelViewTime.IsVisible = true;
        spriteTimeTurner.IsVisible = true;

        testScoreLabelViewTime.Dispatcher.Dispatch(async () =>
		{
			//  Makes the testScoreLabelViewTime look like it starts off screen -125
			await testScoreLabelViewTime.TranslateTo(0, 125);

			startTimerSprite();
			await testScoreLabelViewTime.TranslateTo(0, 0, startTime, Easing.SinOut);

			//  Can't use Task.Delay and await...
			//  Instead we use this
			new Task(async () =>
			{
				await Task.Delay(endTime, cancellationToken);

				testScoreLabelViewTime.Dispatcher.Dispatch(async () =>
				{
					//  Curtains close, including the text scroll...
					//  Close the view
					await testScoreLabelViewSplit.TranslateTo(0, -400, 500, Easing.SinOut);

					testScoreLabelViewTime.IsVisible = false;

					backdropCharm.IsVisible = false;
					spriteTimeTurner.IsVisible = false;

					//  Envoke the replay to continue the music.
					mediaFinalScorePlayer.Stop();
					mediaFinalScorePlayer.Seek(TimeSpan.Zero);
				});
			}).Start();


		});
	}

	//  NEW, but playing the same parts as above and below...
    public void animationVoyanceNew(int scrollInTime, int scrollOutTime, string backgroundImg, string text, int position, string bodyColor, string animationOption, string animationMusic)
    {
		CancellationTokenSource tokenSource = new CancellationTokenSource();
		CancellationToken cancellationToken = tokenSource.Token;

		sealView.IsVisible = true;
		sealViewSpriteImage.IsVisible = true;

		sealView.Dispatcher.Dispatch(async () =>
		{
            string horizontalOffset = "OffHide";

			//  Makes the sealView look like it starts off screen
            if (horizontalOffset == "OffHide")
            {
                await sealView.TranslateTo(0, 800);
            }

            //  Can't use Task.Delay and await...
            //  Instead we use this
            new Task(async () =>
			{
				await Task.Delay(scrollOutTime, cancellationToken);
				// ScrollDown is called from the delayed task's own thread pool thread, not via the
				// dispatcher.
				testView.ScrollDown();

				testScoreLabelViewSplit.Dispatcher.Dispatch(async () =>
				{
					//  Curtains close, including the text scroll...
					//  Close the view
					await testScoreLabelViewSplit.TranslateTo(0, -400, 500, Easing.SinOut);

					sealView.IsVisible = false;
                    sealViewSpriteImage.IsVisible = false;

                    //  Envoke the replay to continue the music.
                    mediaFinalScorePlayer.Stop();
                    mediaFinalScorePlayer.Seek(TimeSpan.Zero);
                });
			}).Start();


		});
    }

    #endregion

    //  Setting the method as asynchronous will result in it firing before the features are loaded.  This is just the opposite of the intent!
    public void NotifyError(int type)
    {
        if (type == 1)
        {
            layoutBase.IsVisible = false;
            gridRemoteBase.IsVisible = false;

            // Stopping the player is allowed to fail, so the error prompt still appears when the
            // player cannot stop.
            try
            {
                mediaFinalScorePlayer.Stop();
                mediaFinalScorePlayer.Seek(TimeSpan.Zero);
            }
            catch (Exception ex)
            {
            }

            // isExiting is cleared so that the start button does not send the user straight back
            // to the menu.
            AppSingleton.GetInstance().isExiting = false;


            // The call is not awaited; the action sheet answer is handled inside
            // NotifyErrorWithReport.
            this.NotifyErrorWithReport("Better Than Odds Error",

                                        "Partial results:" + "\rImpression 1: " + AppSingleton.GetInstance().impressionsOutcome1 +
                                                            "\rImpression 2: " + AppSingleton.GetInstance().impressionsOutcome2 + "\r" +
                                        "\rPlease select one of the landmarks below to continue.",
                                        "Restart Game",
                                        "Cancel",
                                        "Recover Data");

            return;
        }

        if (type == 2)
        {
            layoutBase.IsVisible = false;
            gridRemoteBase.IsVisible = false;

            try
            {
                mediaFinalScorePlayer.Stop();
                mediaFinalScorePlayer.Seek(TimeSpan.Zero);
            }
            catch (Exception ex)
            {
            }

            AppSingleton.GetInstance().isExiting = false;


            this.NotifyErrorWithReport("Better Than Odds Error",

                                        "Partial results:" + "\rImpression 1: " + AppSingleton.GetInstance().impressionsOutcome1 +
                                                            "\rImpression 2: " + AppSingleton.GetInstance().impressionsOutcome2 + "\r" +
                                        "\rPlease select one of the landmarks below to continue.",
                                        "Restart Game",
                                        "Cancel",
                                        "Recover Data");

            return;
        }
    }

    //  Setting the method as asynchronous will result in it firing before the features are loaded.  This is just the opposite of the intent!
    public void NotifyErrorNoBar(int type)
    {
        if (type == 1)
        {
            layoutBase.IsVisible = false;
            gridRemoteBase.IsVisible = false;

            try
            {
                mediaFinalScorePlayer.Stop();
                mediaFinalScorePlayer.Seek(TimeSpan.Zero);
            }
            catch (Exception ex)
            {
            }

            AppSingleton.GetInstance().isExiting = false;


            this.NotifyErrorWithReport("Better Than Odds Error",

                                        "Partial results:" + "\rImpression 1: " + AppSingleton.GetInstance().impressionsOutcome1 +
                                                            "\rImpression 2: " + AppSingleton.GetInstance().impressionsOutcome2 + "\r" +
                                        "\rPlease select one of the landmarks below to continue.",
                                        "Restart Game",
                                        "Cancel",
                                        "Recover Data");

            return;
        }

        if (type == 2)
        {
            layoutBase.IsVisible = false;
            gridRemoteBase.IsVisible = false;

            try
            {
                mediaFinalScorePlayer.Stop();
                mediaFinalScorePlayer.Seek(TimeSpan.Zero);
            }
            catch (Exception ex)
            {
            }

            AppSingleton.GetInstance().isExiting = false;


            this.NotifyErrorWithReport("Better Than Odds Error",

                                        "Partial results:" + "\rImpression 1: " + AppSingleton.GetInstance().impressionsOutcome1 +
                                                            "\rImpression 2: " + AppSingleton.GetInstance().impressionsOutcome2 + "\r" +
                                        "\rPlease select one of the landmarks below to continue.",
                                        "Restart Game",
                                        "Cancel",
                                        "Recover Data");

            return;
        }

    }

	async void NotifyErrorWithReport(string title, string message, string affirmative, string negative, string recover)
	{
		string answerInput;

		var page = Shell.Current.CurrentPage;

		// The recover label and the message are combined into a single third button. The label
		// returned for that button is the whole combined text, so it never equals recover alone
		// and lands in the final else.
		string answer = await page.DisplayActionSheet(title, affirmative, negative, recover + "\r" + message);

		answerInput = answer;
		// Every answer, including a dismissal that returns null, clears globalImpressionErrorNCAT.
		if (answerInput == affirmative)
		{
			AppSingleton.GetInstance().globalImpressionErrorNCAT = false;

			// The location is captured before InitializeAds and written back afterwards, so
			// globalLocationSale ends up holding the same value after the call.
			int saveLocation = AppSingleton.GetInstance().globalLocationSale;

            // Initialize Ads but do not preload them at this stage...
			MainPage.InstAds?.InitializeAds();

			AppSingleton.GetInstance().globalLocationSale = saveLocation;
		}
		else if (answerInput == negative)
		{
			AppSingleton.GetInstance().globalImpressionErrorNCAT = false;
		}
		else
		{
			AppSingleton.GetInstance().globalImpressionErrorNCAT = false;
            // Initialize Ads but do not preload them at this stage...
            MainPage.InstAds?.InitializeAds();
        }
	}

}
