/*
 * Runs a 20-round guessing game in which the player taps one of six numbered buttons and the page
 * draws a random number from 1 to 6, scoring a hit on a match. Each button leads to CheckAnswer,
 * which shows the drawn number, updates the score and effects, and then calls ResetRounds to
 * advance the round or, after round 20, call ShowInterstitial(false). Charms spent from the global
 * GlobalVariables.intCharms counts change a round: Guidance (intCharms[1]) narrows the choice to
 * two buttons with a coin-flip result, and Time-Turner (intCharms[0]) replays a missed round. When
 * a count is zero and the device is online, a purchase prompt is offered instead. The flags
 * bool5050, boolLastRoundWasHit and boolLastRoundWasSplit carry state from one round's answer to
 * the next charm check.
 */
using static mauiNET8PsychicMiniGames.Dependencies;

namespace mauiNET8PsychicMiniGames;

public partial class ActivityInfluence : ContentPage
{
	Random r = new Random();
	/// <summary>
	/// Current round number. ResetRounds shows values 1 to 20 and ends the game once it reaches 21.
	/// </summary>
	int intRounds = 1;
	int intScore;
	int intAnswer;
	int intSplitCard1;
	int intSplitCard2;
	bool boolButtonsEnabled;
	/// <summary>
	/// Set by a hit in CheckAnswer. While true, the Time-Turner refuses to rewind, so only missed
	/// rounds can be replayed.
	/// </summary>
	bool boolLastRoundWasHit = false;
	/// <summary>
	/// True while a Guidance split is active for the current round. CheckAnswer clears it on the
	/// next tap, and the Time-Turner is blocked while it is set.
	/// </summary>
	bool bool5050 = false;
	bool boolDoubleUp = false;
	/// <summary>
	/// Marks a miss that happened under a split, so a Time-Turner rewind re-creates a split for the
	/// replayed round.
	/// </summary>
	bool boolLastRoundWasSplit = false;
	bool boolIsInitialised = false;
	bool boolLeaving = false;
	int intFinalPoints = 0;
	bool boolRewardGiven = false;

	/// <summary>
	/// Service references are read from GlobalVariables once, when the page is constructed.
	/// </summary>
	private readonly ISharedDataService sharedDataService = GlobalVariables.sharedDataService;
	private readonly ISharedAdService sharedAdService = GlobalVariables.sharedAdService;
	// Views created by InitializeComponent
	private AbsoluteLayout LayoutBaseManifestation;
	private Image imgStars;
	private Image imgSmoke;
	private Grid layoutBase;
	private Label tboxRound;
	private Label tboxInstructions;
	private Image imgRearGlow;
	private Image imgResult;
	private Image imgCentre;
	private Image imgSparks;
	private Grid layoutButtons;
	private Image img1;
	private Image img2;
	private Image img3;
	private Image img4;
	private Image img5;
	private Image img6;
	private ImageButton btn1;
	private ImageButton btn2;
	private ImageButton btn3;
	private ImageButton btn4;
	private ImageButton btn5;
	private ImageButton btn6;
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

	public ActivityInfluence()
	{
		InitializeComponent();

		// This is an instance field that starts false, so the block runs for every new page
		// instance.
		if (!boolIsInitialised)
		{
			try
			{
				Console.WriteLine("Initialising manifestation");
				// Unless the game is being restarted, any running background music is stopped,
				// with failures ignored, and is then re-initialised and started.
				if (!GlobalVariables.boolRestarted)
				{
					try { sharedDataService.StopBGMusic(); } catch { }
					sharedDataService.InitBGMusic(true);
					sharedDataService.PlayBGMusic();
				}

				if (GlobalVariables.boolMusicOn && !GlobalVariables.boolRestarted)
				{
					sharedDataService.PlayBGMusic();
				}

				SetCharmNumbers();

				AnimationFirstEntry();
				CallInterstitial();
				PlaySound(GlobalVariables.FXReward, 1, 0);
				CallRewarded();
			}
			catch (Exception ex)
			{
				// Failures in the music, ad and charm setup are passed to ExceptionCatcher rather
				// than thrown, so the hiding of effects below still runs.
				ExceptionCatcher("OnCreate()", ex, 2);
			}

			imgSparks.IsVisible = false;
			imgRearGlow.IsVisible = false;
			imgResult.IsVisible = false;
			imgCharm1Glow.IsVisible = imgCharm2Glow.IsVisible = imgCharm3Glow.IsVisible = false;

			// Number images and buttons start fully transparent.
			img1.Opacity = img2.Opacity = img3.Opacity = img4.Opacity = img5.Opacity = img6.Opacity = 0;
			btn1.Opacity = btn2.Opacity = btn3.Opacity = btn4.Opacity = btn5.Opacity = btn6.Opacity = 0;

			SetAdActions();
			StarAnimation();
			SmokeAnimation();
		}

		boolIsInitialised = true;
	}

	private void ResetGame()
	{
		// The counters and flags return to the same starting state as a fresh page. intRounds is 0
		// rather than 1 because ResetRounds increments it.
		intRounds = 0;
		intScore = 0;
		intAnswer = 0;
		intSplitCard1 = 0;
		intSplitCard2 = 0;
		boolRewardGiven = false;

		boolButtonsEnabled = false;
		boolLastRoundWasHit = false;
		bool5050 = false;
		boolDoubleUp = false;
		boolLastRoundWasSplit = false;

		intFinalPoints = 0;
		boolRewardGiven = false;
		layoutPopup.FadeTo(0, 250);

		// ResetRounds increments the round before showing it, so the counter, set to 0 above,
		// displays as Round 1 after this call.
		ResetRounds();
		tboxScore.Text = "Score: 0";

		AnimationFirstEntry();
		CallInterstitial();
		PlaySound(GlobalVariables.FXReward, 1, 0);
		CallRewarded();

		imgSparks.IsVisible = false;
		imgRearGlow.IsVisible = false;
		imgResult.IsVisible = false;
		layoutPopup.IsVisible = false;
		imgCharm1Glow.IsVisible = imgCharm2Glow.IsVisible = imgCharm3Glow.IsVisible = false;

		img1.Opacity = img2.Opacity = img3.Opacity = img4.Opacity = img5.Opacity = img6.Opacity = 0;
		btn1.Opacity = btn2.Opacity = btn3.Opacity = btn4.Opacity = btn5.Opacity = btn6.Opacity = 0;
	}

	#region Button Navigation

	/// <summary>
	/// The on-screen back button shares the hardware back handling, so both follow the same rule
	/// about when the exit prompt appears.
	/// </summary>
	private void BtnBack_Clicked(object sender, EventArgs e)
	{
		OnBackButtonPressed();
	}

	private void Btn1_Clicked(object sender, EventArgs e)
	{
		CheckAnswer(1);
	}

	private void Btn2_Clicked(object sender, EventArgs e)
	{
		CheckAnswer(2);
	}

	private void Btn3_Clicked(object sender, EventArgs e)
	{
		CheckAnswer(3);
	}

	private void Btn4_Clicked(object sender, EventArgs e)
	{
		CheckAnswer(4);
	}

	private void Btn5_Clicked(object sender, EventArgs e)
	{
		CheckAnswer(5);
	}

	private void Btn6_Clicked(object sender, EventArgs e)
	{
		CheckAnswer(6);
	}

	private void BtnContinue_Clicked(object sender, EventArgs e)
	{
		ExitToMainMenu();
	}

	private async void BtnRetryGame_Clicked(object sender, EventArgs e)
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

	#endregion

	#region Charms

	private void PlaySound(int soundId, float volume, int loop)
	{
		try
		{
			// Only the sound id and volume reach the service, and any exception is swallowed so a
			// sound failure cannot interrupt play.
			sharedDataService.PlaySound(soundId, volume);
		}
		catch { }
	}

	private void PlayHit()
	{
		try
		{
			if (GlobalVariables.boolSoundOn)
			{
				int i = 0;
				// Next(1, 4) yields 1 to 3, and each value picks one of three hit sounds at
				// random.
				int myChoice = new Random().Next(1, 4);
				if (myChoice == 1)
					i = GlobalVariables.FXHitLow;
				if (myChoice == 2)
					i = GlobalVariables.FXHitMid;
				if (myChoice == 3)
					i = GlobalVariables.FXHitHigh;
				sharedDataService.PlaySound(i, 1);
			}
		}
		catch { }
	}

	/// <summary>
	/// Resolves one tap. The boolButtonsEnabled guard is cleared straight away, so repeated taps
	/// during the reveal animation do nothing. ResetRounds is async void and is not awaited, so the
	/// score label below updates while the next round is still fading in.
	/// </summary>
	private async void CheckAnswer(int choice)
	{
		if (boolButtonsEnabled)
		{
			boolButtonsEnabled = false;
			FadeButtonsOut();

			if (bool5050)
			{
				bool5050 = false;
				// Under a split the result is a 50% coin flip rather than a draw from 1 to 6. On a
				// hit, the chosen number becomes the answer.
				if (new Random().Next(0, 2) == 0)
				{
					intAnswer = choice;
					SetImage();
					ImageFadeIn(imgResult, 0, 1.0f);
					intScore++;
					SparkleAnimation(false);
					PlayHit();
					RearGlowAnimation();
					Vibrate(500);
					boolLastRoundWasHit = true;
					boolLastRoundWasSplit = false;



					ImageFadeOut(imgCharm2Glow, 0);
					await Task.Delay(1500);
					ResetRounds();
				}
				else
				{
					// On a miss, the other split card is revealed. For example, with split cards 2
					// and 5, choosing 2 shows 5, and choosing 5 shows 2.
					intAnswer = intSplitCard1;
					if (choice == intSplitCard1)
						intAnswer = intSplitCard2;
					SetImage();
					ImageFadeIn(imgResult, 0, 1.0f);
					ImageFadeOut(imgCharm2Glow, 0);
					await Task.Delay(500);
					boolLastRoundWasHit = false;
					boolLastRoundWasSplit = true;

					ResetRounds();
				}
			}
			else
			{
				// Next(1, 7) yields 1 to 6, so an unaided guess hits one time in six.
				intAnswer = r.Next(1, 7);
				SetImage();
				ImageFadeIn(imgResult, 0, 1.0f);
				if (choice == intAnswer)
				{
					intScore++;
					SparkleAnimation(false);
					PlayHit();
					RearGlowAnimation();
					Vibrate(500);
					boolLastRoundWasHit = true;
					boolLastRoundWasSplit = false;

					// Hits wait 1500 ms so the sparkle and glow can play. Misses wait only 500 ms.
					await Task.Delay(1500);
					ResetRounds();
				}
				else
				{
					await Task.Delay(500);
					boolLastRoundWasHit = false;
					boolLastRoundWasSplit = false;

					ResetRounds();
				}
			}
			tboxScore.Text = "Score: " + intScore;
		}
	}

	/// <summary>
	/// Fades the revealed number out over 500 ms before advancing. The Time-Turner glow is cleared
	/// here once the replayed round is over.
	/// </summary>
	private async void ResetRounds()
	{
		ImageFadeOut(imgResult, 500);
		await Task.Delay(500);
		if (imgCharm1Glow.IsVisible)
			ImageFadeOut(imgCharm1Glow, 500);

		intRounds++;

		// For example, finishing round 20 raises the counter to 21, which fails this test and ends
		// the game through ShowInterstitial(false).
		if (intRounds < 21)
		{
			tboxRound.Text = "Round " + intRounds + " of 20";
			FadeButtonsIn();
		}
		else
		{
			ShowInterstitial(false);
		}
	}

	/// <summary>
	/// Maps answers 1 to 6 to their number images. Any other value, such as 0, keeps the
	/// number1.png default.
	/// </summary>
	private void SetImage()
	{
		ImageSource source = "number1.png";
		if (intAnswer == 1)
			source = "number1.png";
		if (intAnswer == 2)
			source = "number2.png";
		if (intAnswer == 3)
			source = "number3.png";
		if (intAnswer == 4)
			source = "number4.png";
		if (intAnswer == 5)
			source = "number5.png";
		if (intAnswer == 6)
			source = "number6.png";

		imgResult.Source = source; ;
	}

	#endregion

	#region App Controls

	/// <summary>
	/// Returning true consumes the back press in every case. The forfeit prompt appears only while
	/// answer buttons are accepting taps, not during a reveal or after the game ends.
	/// </summary>
	protected override bool OnBackButtonPressed()
	{
		if (boolButtonsEnabled)	
			ExitPrompt();
		return true;
	}

	private void Vibrate(long l)
	{
		if (GlobalVariables.boolVibrationOn)
		{
			try
			{
				Microsoft.Maui.Devices.Vibration.Vibrate(TimeSpan.FromMilliseconds(l));
			}
			catch { }
		}
	}

	private void ExitPrompt()
	{
		var title = "Leave Game";
		var message = "Are you sure you want to forfeit? All points for this game will be lost.";
		CustomPopup confirmPopup = new CustomPopup(this, title, message, "Exit", "Cancel", "");
		// Confirming leaves through ShowInterstitial(true), unlike the end-of-game path, which
		// passes false.
		confirmPopup.ButtonPositiveClicked += async (sender, e) =>
		{
			ShowInterstitial(true);
		};
	}

	/// <summary>
	/// Ad handlers are detached and music is stopped before popping, and then the page is also
	/// removed from the navigation stack.
	/// </summary>
	private void ExitToMainMenu()
	{
		RemoveAdActions();
		if (GlobalVariables.boolMusicOn)
		{
			try { sharedDataService.StopBGMusic(); }
			catch { }
		}
		Navigation.PopAsync();
		base.Navigation.RemovePage(this);
	}

	#endregion	

	#region Charm Controls

	private async Task TimeTurnerAsync()
	{
		// An empty count switches the button to a purchase flow. A successful purchase adds one
		// charm, saves it, and refreshes the display through CheckCharmCount.
		if (GlobalVariables.intCharms[0] == 0)
		{
			if (GlobalVariables.boolOnline)
			{
				Billing myBilling = new Billing();

				var price = await myBilling.PurchaseGetPrice("pmg_single_charm");

				var title = "Acquire Charm";
				var message = "You are out of Time-Turner charms. Would you like to purchase one for " + price + "?";
				CustomPopup confirmPopup = new CustomPopup(this, title, message, "Confirm", "Cancel", "");
				confirmPopup.ButtonPositiveClicked += async (sender, e) =>
				{
					if (await myBilling.PurchaseItemAsync("pmg_single_charm", true))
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
		else
		{
			// A rewind needs a finished round to step back to (intRounds above 1), a miss in that
			// round, and no split pending. For example, missing round 4 leaves the counter at 5,
			// and the rewind shows round 4 again.
			if (intRounds > 1 && !boolLastRoundWasHit && !bool5050)
			{
				PlaySound(GlobalVariables.FXPowerup, 1, 0);
				ImageFadeIn(imgCharm1Glow, 0, 1.0f);
				btnCharmTimeTurner.IsEnabled = false;
				intRounds--;
				tboxRound.Text = "Round " + intRounds + " of 20";
				// Replaying a round that was missed under a split restores split mode without
				// spending a Guidance charm. The pair is drawn again, so it may differ from the
				// first pair.
				if (boolLastRoundWasSplit)
				{
					bool5050 = true;
					Random r = new Random();
					// One split card always comes from 1 to 3 and the other from 4 to 6, so the
					// two cards can never be equal.
					intSplitCard1 = r.Next(1, 4);
					intSplitCard2 = r.Next(4, 7);
					ImageFadeIn(imgCharm2Glow, 0, 1.0f);
					if (intSplitCard1 != 1)
					{
						btn1.IsEnabled = false;
						btn1.Opacity = 0.2f;
					}
					if (intSplitCard1 != 2)
					{
						btn2.IsEnabled = false;
						btn2.Opacity = 0.2f;
					}
					if (intSplitCard1 != 3)
					{
						btn3.IsEnabled = false;
						btn3.Opacity = 0.2f;
					}
					if (intSplitCard2 != 4)
					{
						btn4.IsEnabled = false;
						btn4.Opacity = 0.2f;
					}
					if (intSplitCard2 != 5)
					{
						btn5.IsEnabled = false;
						btn5.Opacity = 0.2f;
					}
					if (intSplitCard2 != 6)
					{
						btn6.IsEnabled = false;
						btn6.Opacity = 0.2f;
					}
				}
				// The charm is spent only after all the rewind changes are applied, then saved and
				// redisplayed.
				GlobalVariables.intCharms[0]--;
				GlobalVariables.SaveCharms();
				SetCharmNumbers();
			}
		}
	}

	private async Task FiftyFiftyAsync()
	{
		if (GlobalVariables.intCharms[1] == 0)
		{
			if (GlobalVariables.boolOnline)
			{
				Billing myBilling = new Billing();

				var price = await myBilling.PurchaseGetPrice("pmg_single_charm");

				var title = "Acquire Charm";
				var message = "You are out of Guidance charms. Would you like to purchase one for " + price + "?";
				CustomPopup confirmPopup = new CustomPopup(this, title, message, "Confirm", "Cancel", "");
				confirmPopup.ButtonPositiveClicked += async (sender, e) =>
				{
					if (await myBilling.PurchaseItemAsync("pmg_single_charm", true))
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
			// Using Guidance dims the Time-Turner button, which is not disabled. TimeTurnerAsync
			// itself refuses while bool5050 is set.
			btnCharmSplit.IsEnabled = false;
			PlaySound(GlobalVariables.FXPowerup, 1, 0);
			btnCharmTimeTurner.Opacity = 0.5f;
			bool5050 = true;
			ImageFadeIn(imgCharm2Glow, 0, 1.0f);
			Random r = new Random();
			intSplitCard1 = r.Next(1, 4);
			intSplitCard2 = r.Next(4, 7);
			// Every button except the two split cards is disabled and drawn at 0.2 opacity. For
			// example, with cards 2 and 6, buttons 1, 3, 4 and 5 are disabled.
			if (intSplitCard1 != 1)
			{
				btn1.IsEnabled = false;
				btn1.Opacity = 0.2f;
			}
			if (intSplitCard1 != 2)
			{
				btn2.IsEnabled = false;
				btn2.Opacity = 0.2f;
			}
			if (intSplitCard1 != 3)
			{
				btn3.IsEnabled = false;
				btn3.Opacity = 0.2f;
			}
			if (intSplitCard2 != 4)
			{
				btn4.IsEnabled = false;
				btn4.Opacity = 0.2f;
			}
			if (intSplitCard2 != 5)
			{
				btn5.IsEnabled = false;
				btn5.Opacity = 0.2f;
			}
			if (intSplitCard2 != 6)
			{
				btn6.IsEnabled = false;
				btn6.Opacity = 0.2f;
			}
			// The global Guidance count is decremented and saved, so the spent charm persists
			// beyond this page.
			GlobalVariables.intCharms[1]--;
			GlobalVariables.SaveCharms();
			SetCharmNumbers();
		}
	}

	#endregion
}
