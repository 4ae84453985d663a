/*
 * Runs the game hub page: it shows one of six games chosen by intGameSelection with its stored
 * stats, and handles the rating prompt, score reset, points, leaderboard, offers, challenges and
 * ads. The constructor reads the online state, loads data, subscribes to ad events, checks offers
 * and starts the drift animations. Leaving for a game goes through PageExit. PageExit stops the
 * offer countdown, unsubscribes the ad handlers, sets GlobalVariables.boolReloadPage and pushes
 * the game page. When the player comes back, OnAppearing sees that flag and restores the page, ad
 * handlers and countdown. Most shared state (points, stats, flags, services) lives in
 * GlobalVariables.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Views;
using Firebase.Auth;


namespace mauiNET8PsychicMiniGames;

public partial class MainPage : ContentPage
{
	/// <summary>
	/// Set to true in the constructor and again on each return from a game.
	/// </summary>
	bool boolButtonsEnabled;
	bool boolRatedProduct;
	/// <summary>
	/// Each is set once the player chooses "Not now" after reaching that game count, so each
	/// threshold prompts at most once.
	/// </summary>
	bool boolAsked11;
	bool boolAsked20;
	bool boolAsked30;
	bool boolOfferMessageViewed;
	bool boolSmokeAnimRunning;
	bool boolStarAnimRunning;
	/// <summary>
	/// Index of the selected game, 0 to 5, in this order: Voyance, Sentience, Scence, Cognizance,
	/// Remote, Influence. UpdateGameChoice uses it for the display and PageExit uses it to pick the
	/// game page.
	/// </summary>
	int intGameSelection = 0;
	int intLeaderboardPage = 0;
	int intBonusAdminCounter = 0;
	/// <summary>
	/// Created by StartCountdownTimer. PageExit stops it and sets it to null.
	/// </summary>
	System.Timers.Timer timerCountdownTimer;

	//CROSS-PLATFORM SERVICES IMPLEMENTATION------------------
	readonly Dependencies.ISharedDataService sharedDataService = GlobalVariables.sharedDataService;
	readonly Dependencies.ISharedAdService sharedAdService = GlobalVariables.sharedAdService;
	readonly Dependencies.ISharedFirebaseService sharedFirebaseService = GlobalVariables.sharedFirebaseService;

	public MainPage()
	{
		InitializeComponent();

		// Read before CheckOffers, which skips the login and offer lookup when this flag is false.
		GlobalVariables.boolOnline = GlobalVariables.isInternetOn();
		sharedDataService.LoadSounds();
		sharedDataService.InitBGMusic(false);

		// Enabled before LoadData, so a first-start name box can disable them again.
		boolButtonsEnabled = true;
		LoadData();
		// Subscribes the ad handlers for this page. PageExit removes them and OnAppearing adds
		// them back.
		SetAdActions();
		// Async void, so the constructor goes on to start the animations without waiting for the
		// login or offer check.
		CheckOffers();

		StarsDriftAnimation();
		SmokeDriftAnimation();
	}

	/// <summary>
	/// Back from a game: PageExit hid the back button and left the loading spinner showing.
	/// </summary>
	protected override void OnAppearing()
	{
		base.OnAppearing();
		// PageExit sets this flag just before pushing a game page, so this block runs only on a
		// return from a game.
		if (GlobalVariables.boolReloadPage)
		{
			GlobalVariables.boolReloadPage = false;
			progressLoading.IsVisible = false;
			UpdateIPDisplay();
			CentralLayoutInAnim();
			boolButtonsEnabled = true;
			SetAdActions();
			requestRating();
			// Starts a new timer, because PageExit stopped and cleared the previous one.
			if (GlobalVariables.boolDoublePointsDay || GlobalVariables.boolDiscountDay) StartCountdownTimer();
		}
	}

	/// <summary>
	/// A double-points or discount day in the database shows the offer box and its countdown.
	/// </summary>
	private async void CheckOffers()
	{
		// The && chain short-circuits: nothing goes to Firebase when offline, and offers are
		// checked only after a login succeeds. The current time is passed in UTC.
		if (GlobalVariables.boolOnline && await sharedFirebaseService.LoginUser() && await sharedFirebaseService.CheckOffers(DateTime.UtcNow))
		{
			FadeInOfferBox();
			StartCountdownTimer();
		}
	}

	/// <summary>
	/// Counts the offer down each second; PageExit stops it, and the return from a game starts it
	/// again while the offer day is on.
	/// </summary>
	private void StartCountdownTimer()
	{
		// Fires every 1000 ms. Each call puts a new timer in the field.
		timerCountdownTimer = new System.Timers.Timer(1000);
		// The tick changes labels, so it is handed to the UI thread.
		timerCountdownTimer.Elapsed += (sender, e) => Dispatcher.Dispatch(() => CountdownTimerTick(sender, e));
		timerCountdownTimer.Start();
	}

	private void PlaySound(int soundId, float volume = 1)
	{
		// Any failure from the sound service is swallowed, so a missing sound never interrupts the
		// caller.
		try
		{
			sharedDataService.PlaySound(soundId, volume);
		}
		catch { }
	}

	/// <summary>
	/// Reads the leaderboard, which also deposits the player's score where it ranks.
	/// </summary>
	private async void LBInitial(bool boolFromLBPage)
	{
		// The bool result of the retrieval is not used here.
		await sharedFirebaseService.RetrieveLeaderboardAsync(boolFromLBPage);
	}

	/// <summary>
	/// Shrinks the font until the text fits the label's width, taking a character as about 0.6 of
	/// the font size; before the label is laid out it is left as it is.
	/// </summary>
	private void ResizeLabelFontToFitBounds(Label label)
	{
		if (label.Width <= 0 || label.Height <= 0 || string.IsNullOrEmpty(label.Text)) return;
		// Example: a label 300 wide and 40 high showing 10 characters gets min(28, 300/6 = 50) =
		// 28. With 20 characters it gets min(28, 300/12 = 25) = 25.
		label.FontSize = Math.Min(label.Height * 0.7, label.Width / (label.Text.Length * 0.6));
	}


	/// <summary>
	/// Each index is tested by a separate if. With an index outside 0 to 5, the name stays
	/// "Clairvoyance", the description stays empty, the stats show "-" and the image is not
	/// changed. The yellow dot in the indicators sits at the position of the index. In each stats
	/// array, [0] is the top score and [1] is the total points.
	/// </summary>
	private void UpdateGameChoice(bool left)
	{
		GlobalVariables.Log("UpdateGameChoice called");

		string gameName = "Clairvoyance";
		string gameDescription = "";
		string topScore = "-";
		string totalPoints = "-";

        if (intGameSelection == 0){

			gameName = "Clairvoyance";
			imgGame.Source = "card5.png";
			gameDescription = "Use your inner eye to see the symbols in this classic clairvoyance test.";

			topScore = ZeroCheck(GlobalVariables.statsVoyance[0]);
			totalPoints = ZeroCheck(GlobalVariables.statsVoyance[1]);

			System.Console.WriteLine("Top Score " + topScore);
			System.Console.WriteLine("Total Points " + totalPoints);

            tboxIndicators.Text = "🟡 ⚪ ⚪ ⚪ ⚪ ⚪";

        }
        if (intGameSelection == 3){

            gameName = "Claircognizance";
			imgGame.Source = "countryobstacle2.png";
			gameDescription = "Intuitively avoid traffic obstacles in this test of inner-knowing with real-world applications!";

			topScore = ZeroCheck(GlobalVariables.statsCognizance[0]);
			totalPoints = ZeroCheck(GlobalVariables.statsCognizance[1]);

			System.Console.WriteLine("Top Score " + topScore);
			System.Console.WriteLine("Total Points " + totalPoints);

			tboxIndicators.Text = "⚪ ⚪ ⚪ 🟡 ⚪ ⚪";

            }

        if (intGameSelection == 2)
        {
            gameName = "Clairscence";
			imgGame.Source = "sour1.png";
			gameDescription = "Can your extra-sensory awareness of taste or smell identify the mystery food items?";

			topScore = ZeroCheck(GlobalVariables.statsScence[0]);
			totalPoints = ZeroCheck(GlobalVariables.statsScence[1]);

			tboxIndicators.Text = "⚪ ⚪ 🟡 ⚪ ⚪ ⚪";
            
        }
        if (intGameSelection == 1){

            gameName = "Clairsentience";
			imgGame.Source = "chakrabase.png";
			gameDescription = "Locate and clear the blocked chakras through an awareness of your own body.";

			topScore = ZeroCheck(GlobalVariables.statsSentience[0]);
			totalPoints = ZeroCheck(GlobalVariables.statsSentience[1]);

			tboxIndicators.Text = "⚪ 🟡 ⚪ ⚪ ⚪ ⚪";
            
        }

        if (intGameSelection == 4)
        {

            gameName = "Remote Viewing";
			imgGame.Source = "location9.png";
			gameDescription = "Identify the mystery locations by recording your remote viewing impressions.";

			topScore = ZeroCheck(GlobalVariables.statsRemote[0]);
			totalPoints = ZeroCheck(GlobalVariables.statsRemote[1]);

			tboxIndicators.Text = "⚪ ⚪ ⚪ ⚪ 🟡 ⚪";

        }

        if (intGameSelection == 5)
        {

            gameName = "Manifestation";
			imgGame.Source = "dice.png";
			gameDescription = "Influence the outcome of the random number generator.";

			topScore = ZeroCheck(GlobalVariables.statsManifest[0]);
			totalPoints = ZeroCheck(GlobalVariables.statsManifest[1]);

			tboxIndicators.Text = "⚪ ⚪ ⚪ ⚪ ⚪ 🟡";

        }


		tboxGameSelection.Text = gameName;
		tboxGameInfo.Text = gameDescription;
		tboxQuickHighScore.Text = topScore;
		tboxQuickXP.Text = totalPoints;

		// left tells the animation which direction the change was swiped or stepped.
		GameChangeAnimation(left);

    }

	/// <summary>
	/// A zero stat is shown as "-" rather than "0".
	/// </summary>
	private string ZeroCheck(int i){
		
		if (i == 0) return "-";
		else return i.ToString();
	
	}

	private async void requestRating(){
		sharedDataService.Log("requestRating: Beginning request...");
		try {
			if (!boolRatedProduct) {
                System.Console.WriteLine("Product not rated");
				// The prompt shows when the game count has reached a threshold not yet marked as
				// asked. Example: at 25 games with only Asked11 set, the 20 test passes. If the
				// player then picks "Not now", SaveRatingAsked marks 11 and 20, and the next
				// prompt waits for 30 games.
				if (GlobalVariables.intTotalGames >= 11 && !boolAsked11
					|| GlobalVariables.intTotalGames >= 20 && !boolAsked20
					|| GlobalVariables.intTotalGames >= 30 && !boolAsked30
				    ) {
                    System.Console.WriteLine("Asking to rate. gamecount|boolasked11|20|30: "
					+ GlobalVariables.intTotalGames.ToString() + "|" + boolAsked11.ToString() + "|" + boolAsked20.ToString() + "|" + boolAsked30.ToString());
					
					var PopupException = new CommunityToolkit.Maui.Views.Popup();

					Label l4 = new Label {
						Text = "❤️ Share the Love ❤️",
						TextColor = Color.FromArgb("#ffe5a312"),
						HorizontalTextAlignment = TextAlignment.Center,
						Padding = 20,
						FontSize = 16,
						FontAttributes = FontAttributes.Bold
					};

					Label l1 = new Label {
						Text = "Our apps support some great causes and are always 100% free." + Environment.NewLine
							 + Environment.NewLine 
							 + "All we ask is that you take 5 seconds to leave 5 stars. Do you mind?",
						TextColor = Color.FromArgb("#ffffff"),
						Padding = 20
					};

					Button btnGotIt = new Button {
						Text = "Sure!",
						BackgroundColor = Color.FromArgb("#00ffffff"),
						TextColor = Color.FromArgb("#ffe5a312"),
						Padding = 5,
						HorizontalOptions = LayoutOptions.Center,
						BorderColor = Color.FromArgb("00ffffff")
					};

					// "Sure!" starts the platform rating request, closes this popup and opens the
					// thank-you popup.
					btnGotIt.Clicked += async (sender, args) => {
						
						sharedDataService.RequestRating();

						var PopupThanks = new CommunityToolkit.Maui.Views.Popup();

						Label l3 = new Label {
							Text = "THANK YOU",
							HorizontalTextAlignment = TextAlignment.Center,
							Padding = 20,
							FontSize = 16,
							FontAttributes = FontAttributes.Bold
						};

						Label l2 = new Label {
							Text = "Your support means everything! ❤️",
							TextColor = Color.FromArgb("#ffffff"),
							Padding = 20
						};

						l3.Text = "THANK YOU";
						l2.Text = "Your support means everything! ❤️";

						Button btnThanksGotIt = new Button {
							Text = "Close",
							BackgroundColor = Color.FromArgb("#00ffffff"),
							TextColor = Color.FromArgb("#ffe5a312"),
							Padding = 5,
							HorizontalOptions = LayoutOptions.Center,
							BorderColor = Color.FromArgb("00ffffff")
						};

						btnThanksGotIt.Clicked += (b, l) => {
							PopupThanks.Close();
						};

						// Pixel width divided by density gives device-independent units. Example:
						// 1080 px at density 2.625 gives about 411, so the popup requests about
						// 329.
						double screenWidth = Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Width / Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Density;
						double popupWidth = screenWidth * 0.8;

						StackLayout stackPopup = new StackLayout
						{
							Children = { l3,l2,btnThanksGotIt},
							BackgroundColor = Color.FromArgb("#ff272f44"),
							WidthRequest = popupWidth
						};


						// Tapping outside cannot dismiss it, so only the Close button ends the
						// popup.
						PopupThanks.CanBeDismissedByTappingOutsideOfPopup = false;
						PopupThanks.Content = stackPopup;

						PopupException.Close();

						// ShowPopupAsync completes only when the popup closes, so the rating is
						// saved after the player taps Close.
						await this.ShowPopupAsync(PopupThanks);

						SaveRatedProduct();

                    };

					Button btnNotNow = new Button {
						Text = "Not now",
						BackgroundColor = Color.FromArgb("#00ffffff"),
						TextColor = Color.FromArgb("#ffe5a312"),
						Padding = 5,
						HorizontalOptions = LayoutOptions.Center,
						BorderColor = Color.FromArgb("00ffffff")
					};

					btnNotNow.Clicked += (sender, args) => {
						// Marks every threshold reached so far as asked, not just the one that
						// triggered this prompt.
						SaveRatingAsked(GlobalVariables.intTotalGames);
						PopupException.Close();
                    };

					double screenWidth = Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Width / Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Density;
					double popupWidth = screenWidth * 0.8;

					StackLayout stackPopup = new StackLayout
					{
						Children = { l4,l1,btnGotIt,btnNotNow},
						BackgroundColor = Color.FromArgb("#ff272f44"),
						WidthRequest = popupWidth
					};


					// Only the two buttons can close the prompt. A tap outside does not count as
					// "Not now".
					PopupException.CanBeDismissedByTappingOutsideOfPopup = false;
					PopupException.Content = stackPopup;
					await this.ShowPopupAsync(PopupException);
				}
            }
            else {System.Console.WriteLine("Product already rated");}
		}
		catch (Exception question)
		{
			ExceptionCatcher("requestRating()", question, 2);
		}
    }

	/// <summary>
	/// Persists the rated state under the "RatingStatus" group, and the check at the top of
	/// requestRating then stops every later prompt.
	/// </summary>
	public void SaveRatedProduct()
	{
        boolRatedProduct = true;
        sharedDataService.SaveBool("RatingStatus", "ProductRated", true);
	}

    /// <summary>
    /// The thresholds are tested separately against the current game count. At 32 games, all three
    /// flags are saved at once.
    /// </summary>
    public void SaveRatingAsked(int i)
    {

		string g = "RatingStatus";

		if (GlobalVariables.intTotalGames >= 11)
		{
			sharedDataService.SaveBool(g, "Asked11", true);
			boolAsked11 = true;
		}
		if (GlobalVariables.intTotalGames >= 20)
		{
			sharedDataService.SaveBool(g, "Asked20", true);
			boolAsked20 = true;
		}
		if (GlobalVariables.intTotalGames >= 30)
		{
            sharedDataService.SaveBool(g, "Asked30", true);
            boolAsked30 = true;
		} 

    }

	/// <summary>
	/// Asks for confirmation before deleting anything. Both buttons close the popup, and only
	/// "Reset" changes stored data.
	/// </summary>
	private async void ResetScores()
	{

		try {

			var PopupException = new CommunityToolkit.Maui.Views.Popup();

			Label l4 = new Label {
				Text = "Reset Scores",
				TextColor = Color.FromArgb("#ffe5a312"),
				HorizontalTextAlignment = TextAlignment.Center,
				Padding = 20,
				FontSize = 16,
				FontAttributes = FontAttributes.Bold
			};

			Label l1 = new Label {
				Text = "Are you sure you want to reset your game scores?",
				TextColor = Color.FromArgb("#ffffff"),
				Padding = 20
			};

			Button btnGotIt = new Button {
				Text = "Reset",
				BackgroundColor = Color.FromArgb("#00ffffff"),
				TextColor = Color.FromArgb("#ffe5a312"),
				Padding = 5,
				HorizontalOptions = LayoutOptions.Center,
				BorderColor = Color.FromArgb("00ffffff")
			};

			// Only top-score entries are deleted, one for each game. Total points and spent points
			// stay as they are. LoadData runs next so the stats shown match what is stored.
			btnGotIt.Clicked += (sender, args) => {
						
				sharedDataService.DeleteEntry("Scores", "TopScoreCognizance");
				sharedDataService.DeleteEntry("Scores", "TopScoreSentience");
				sharedDataService.DeleteEntry("Scores", "TopScoreScence");
				sharedDataService.DeleteEntry("Scores", "TopScoreRemote");
				sharedDataService.DeleteEntry("Scores", "TopScoreVoyance");
				sharedDataService.DeleteEntry("Scores", "TopScoreManifest");
				LoadData();

				PopupException.CloseAsync();

				// The short toast confirms the reset once the entries are deleted and the data is
				// reloaded.
				var toast = Toast.Make("Scores Reset", CommunityToolkit.Maui.Core.ToastDuration.Short, 14);

                toast.Show();

            };

			Button btnNotNow = new Button {
				Text = "Cancel",
				BackgroundColor = Color.FromArgb("#00ffffff"),
				TextColor = Color.FromArgb("#ffe5a312"),
				Padding = 5,
				HorizontalOptions = LayoutOptions.Center,
				BorderColor = Color.FromArgb("00ffffff")
			};

			btnNotNow.Clicked += (sender, args) => {
				PopupException.CloseAsync();
            };

			double screenWidth = Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Width / Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Density;
			double popupWidth = screenWidth * 0.8;

			StackLayout stackPopup = new StackLayout
			{
				Children = { l4,l1,btnGotIt,btnNotNow},
				BackgroundColor = Color.FromArgb("#ff272f44"),
				WidthRequest = popupWidth
			};


			PopupException.CanBeDismissedByTappingOutsideOfPopup = false;
			PopupException.Content = stackPopup;
			await this.ShowPopupAsync(PopupException);
		}
		
		catch (Exception e)
		{
			// Any failure while building or showing the confirmation ends in this generic alert.
			// No scores are touched.
			ShowAlert("Whoops","Something went wrong. Try that again!");
		}


    }

	public void UpdatePoints(int newScore)
	{

		// Points are added only while online. Offline, nothing is added, saved or shown, which
		// matches the text in OfflineWarning.
		if (GlobalVariables.boolOnline){
		
			GlobalVariables.intPoints += newScore;

			sharedDataService.SaveInt("Scores","TotalPoints", GlobalVariables.intPoints);
			UpdateIPDisplay();
			// The stored total and the display are updated before the day's tally is recorded.
			GlobalVariables.SaveTodaysPoints(newScore);

		}

	}

	/// <summary>
	/// Example: with 1200 points, spending 500 leaves intPoints at 700 and raises intSpentPoints by
	/// 500. Both values are saved under "Scores".
	/// </summary>
	public void SpendPoints(int points)
	{
	
		GlobalVariables.intSpentPoints += points;
		GlobalVariables.intPoints -= points;

		sharedDataService.SaveInt("Scores","SpentPoints", GlobalVariables.intSpentPoints);
		sharedDataService.SaveInt("Scores","TotalPoints", GlobalVariables.intPoints);

		UpdateIPDisplay();

	}

    private void OfflineWarning()
	{
		// Without the Gold upgrade the text says offline play needs it; with boolRemoveAds it only
		// warns that no IP is earned.
		if (!GlobalVariables.boolRemoveAds){
			ShowAlert("Device Offline","You don't seem to be connected to the internet. Offline play is a Gold feature. Connect to the internet and restart the app or support our team by upgrading from the Options menu!");
		}
		else {
			ShowAlert("Device Offline","You don't seem to be connected to the internet. You can still play but will not earn IP.");	
		}
    }

	/// <summary>
	/// Clears the two leaderboard labels, resets the subtitle and paging opacities, and shows the
	/// loading indicators before any network call.
	/// </summary>
	private async void FetchLeaderboard()
    {


		// Reset display

		try {
            
			tboxLB1.Text = "";
			tboxLB2.Text = "";
			tboxLeaderboardSubtitle.Text = "Monthly Top Scores";
			btnLBPrevious.Opacity = 0.5;
			btnLBNext.Opacity = 0.8f;

			tboxLBLoadingScores.IsVisible = true;
			progressBarLB.IsVisible = true;

			if (GlobalVariables.boolOnline) {

				progressBarLB.IsVisible = true;

				// true is passed as the boolFromLBPage argument, the same one LBInitial forwards.
				bool success = await sharedFirebaseService.RetrieveLeaderboardAsync(true);
				 

				if (success){

					// Hidden first so the new text appears through the fade-in instead of popping
					// in.
					layoutLeaderboardStack.Opacity = 0;
					
					tboxLB1.Text = GlobalVariables.strLBMonthly1;
					tboxLB2.Text = GlobalVariables.strLBMonthly2;
					
					progressBarLB.IsVisible = false;
					tboxLBLoadingScores.IsVisible = false;

					LayoutFadeInLeft(layoutLeaderboardStack);

				}
				else {

					// Reached when the retrieval returns false while the device is online.
					tboxLB1.Text = "Leaderboard offline";
					tboxLB2.Text = "";

				}
			} 
			else {
			
				tboxLB1.Text = "Internet offline";
				tboxLB2.Text = "";

			}
			

		}
		catch (Exception e) {
		
			tboxLB1.Text = "Internet offline";
			tboxLB2.Text = "";

			ShowAlert("Whoops!","The leaderboard appears to be unavailable. Please check your connection and try again.");
		}
		// These last two lines run on success, failure and after an exception, so the loading
		// indicators never stay up.
		progressBarLB.IsVisible = false;
		tboxLBLoadingScores.IsVisible = false;

	}



	/// <summary>
	/// Preloads an interstitial unless ads are removed. A load failure is only logged.
	/// </summary>
	private void CallInterstitial()
	{
		if (!GlobalVariables.boolRemoveAds){
			
			try {

				sharedAdService.CallInterstitial();

			}
			catch {
				GlobalVariables.Log("MainPage.CallInterstitial: Could not load interstitial");
			}

		}
	}

    /// <summary>
    /// Every path ends in PageExit. With ads removed, when no ad is loaded, or on an exception, the
    /// page is left at once. When an ad is shown, InterstitialAdClosedHandler calls PageExit after
    /// the ad closes.
    /// </summary>
    private void ShowInterstitial()
    {
		if (GlobalVariables.boolRemoveAds)
		{
			PageExit();
			return;
		}
		
		try
		{
			if (sharedAdService.IsInterstitialLoaded())
			{
				// Music stops while the ad plays and is resumed in the close handler if music is
				// on.
				sharedDataService.StopBGMusic();
				sharedAdService.ShowInterstitial();
			}
			else
			{
				GlobalVariables.Log("Interstitial not loaded. Skipping...");
				PageExit();
			}
		}
		catch
		{
			PageExit();
		}
    }

	private void CallBanner()
	{
	} 

	//subscribe to all ad events
	private void SetAdActions()
	{
		GlobalVariables.Log("Setting Ad Actions");

		// Each call adds the handlers again. The constructor and OnAppearing subscribe them, and
		// PageExit removes them before a game page is pushed.
		sharedAdService.InterstitialAdClosed += new EventHandler<bool>(InterstitialAdClosedHandler);
		sharedAdService.InterstitialAdLoaded += new EventHandler<bool>(InterstitialAdLoadedHandler);

		sharedAdService.RewardedAdClosed += new EventHandler<bool>(RewardedAdClosedHandler);
		sharedAdService.RewardedAdLoaded += new EventHandler<bool>(RewardedAdLoadedHandler);
		sharedAdService.RewardedAdRewardGranted += new EventHandler<bool>(RewardedAdRewardGrantedHandler);

		sharedAdService.AdInitComplete += OnAdInitComplete;

		GlobalVariables.Log("Setting Ad Actions COMPLETE");
	}

	//unsubscribe to all ad events
	private void RemoveAdActions()
	{

		// A new delegate for the same method on the same instance compares equal, so -= removes
		// the one added earlier.
		sharedAdService.InterstitialAdClosed -= new EventHandler<bool>(InterstitialAdClosedHandler);
		sharedAdService.InterstitialAdLoaded -= new EventHandler<bool>(InterstitialAdLoadedHandler);

		sharedAdService.RewardedAdClosed -= new EventHandler<bool>(RewardedAdClosedHandler);
		sharedAdService.RewardedAdLoaded -= new EventHandler<bool>(RewardedAdLoadedHandler);
		sharedAdService.RewardedAdRewardGranted -= new EventHandler<bool>(RewardedAdRewardGrantedHandler);

		sharedAdService.AdInitComplete -= OnAdInitComplete;

		Console.WriteLine("MainPage Ad actions removed");

	}

    private void InterstitialAdClosedHandler(object sender, bool isClosed)
    {
		if (isClosed)
		{
			sharedDataService.Log("Interstitial closed (MAUI-side confirmation)");
			// Restarts the music stopped in ShowInterstitial, then continues to the selected game.
			if (GlobalVariables.boolMusicOn ) sharedDataService.PlayBGMusic();
			PageExit();
		}
		
    }

	private void InterstitialAdLoadedHandler(object sender, bool isLoaded)
	{
		if (isLoaded){
			sharedDataService.Log("Interstitial loaded (MAUI-side confirmation)");
		}	
		
	}

	private void RewardedAdClosedHandler(object sender, bool isClosed)
	{
	}

	private void RewardedAdLoadedHandler(object sender, bool isLoaded)
	{
		if (isLoaded)
		{
			// Replaces the "Loading" text set by CallRewarded once an ad is ready.
			btnRewarded.Text = "+200 Points";
		}
		
	}

	private void RewardedAdRewardGrantedHandler(object sender, bool isGranted)
	{

		if (isGranted){
			// Only a granted reward pays out. A rewarded ad that is closed without one does
			// nothing.
			OnRewarded();
			sharedDataService.Log("Reward granted (MAUI side)");	
		}


	}

	private async void PageExit()
	{

		GlobalVariables.Log("PageExit called");

		// The timer is null when no offer countdown was started, and the resulting exception is
		// ignored.
		try {
			timerCountdownTimer.Stop();
			timerCountdownTimer = null;
		} catch {}

        btnBack.IsVisible = false;

        try
        {

            // Stays a blank Page if intGameSelection is outside 0 to 5.
            Page pageToShow = new Page();

            if (intGameSelection == 0){
                pageToShow = new ActivityVoyance();
            }
            if (intGameSelection == 1){
                pageToShow = new ActivitySentience();
            }
            if (intGameSelection == 2){
                pageToShow = new ActivityScence();
            }
            if (intGameSelection == 3){
                pageToShow = new ActivityCognizance();
            }
            if (intGameSelection == 4){
                pageToShow = new ActivityRemote();
            }
			if (intGameSelection == 5){
                pageToShow = new ActivityInfluence();
            }

            GlobalVariables.Log("Navigating to Page" + intGameSelection.ToString());

            // Tells OnAppearing to restore this page when the game page is popped.
            GlobalVariables.boolReloadPage = true;
            GlobalVariables.boolRestarted = false;

			// While the game page is on top, ad events no longer reach this page's handlers.
			RemoveAdActions();

			btnBack.IsVisible = false;

			await Navigation.PushAsync(pageToShow, true);

        }
        catch (Exception e) {
            ExceptionCatcher("PageExit()", e, 4);
        }


    }

	/// <summary>
	/// Shows "Loading" until RewardedAdLoadedHandler reports a loaded ad.
	/// </summary>
	private void CallRewarded()
	{
		btnRewarded.Text = "Loading";
		sharedAdService.CallRewarded();
	}

	private void ShowRewarded()
	{
		try
		{
			sharedAdService.ShowRewarded();

		}
		catch
		{
			sharedDataService.Log("Rewarded Ad: Could not show");
		}
  	}

	private void OnRewarded()
	{
		GlobalVariables.Log("Rewarded video - reward granted (Maui-side)");
		// The reward goes through UpdatePoints, which adds the 200 only while online. A new
		// rewarded ad is then requested for the next use.
		var toast = Toast.Make("+200 IP rewarded!", CommunityToolkit.Maui.Core.ToastDuration.Long, 14);
		toast.Show();
		UpdatePoints(200);
		CallRewarded();

	}

	private void OnAdInitComplete(object sender, bool isComplete)
	{
		GlobalVariables.Log("OnAdInitComplete called");
		// Interstitial and banner are requested only once the ad SDK reports it is ready, and
		// never when ads are removed.
		if (!GlobalVariables.boolRemoveAds){
			CallInterstitial();
			CallBanner();
		}
		
	}

	/// <summary>
	/// Saves all five option flags, then refreshes the toggle labels. The music label shows "Off"
	/// whenever music is off, whichever soundtrack is chosen.
	/// </summary>
	private void SaveOptions()
	{
		sharedDataService.SaveBool("Options", "MusicOn", GlobalVariables.boolMusicOn);
		sharedDataService.SaveBool("Options", "SoundOn", GlobalVariables.boolSoundOn);
		sharedDataService.SaveBool("Options", "VibrateOn", GlobalVariables.boolVibrationOn);
		sharedDataService.SaveBool("Options", "RemoveAds",GlobalVariables.boolRemoveAds);
		sharedDataService.SaveBool("Options", "MusicCalm", GlobalVariables.boolSoundtrackCalm);

		toggleSound.Text = GlobalVariables.boolSoundOn ? "On" : "Off";
		toggleVibration.Text = GlobalVariables.boolVibrationOn ? "On" : "Off";

		string musicType = GlobalVariables.boolSoundtrackCalm ? "Calm" : "Epic";
        if (!GlobalVariables.boolMusicOn) musicType = "Off";

        toggleMusic.Text = musicType;

	}

	private void AskName()
	{
		FadeInNameBox();
	}
	private void LoadChallenges()
    {
		GlobalVariables.Log("Loading Challenges");
        // Seven challenge flags are read, each defaulting to false when not stored.
        GlobalVariables.boolCH_FirstGame = sharedDataService.GetBoolean("Challenges", "FirstGame", false);
        GlobalVariables.boolCH_BTO = sharedDataService.GetBoolean("Challenges", "BTO", false);
        GlobalVariables.boolCH_7Days = sharedDataService.GetBoolean("Challenges", "7Days", false);
        GlobalVariables.boolCH_50G = sharedDataService.GetBoolean("Challenges", "50G", false);
        GlobalVariables.boolCH_100G = sharedDataService.GetBoolean("Challenges", "100G", false);
        GlobalVariables.boolCH_RedeemFirst = sharedDataService.GetBoolean("Challenges", "RedeemFirst", false);
        GlobalVariables.boolCH_RedeemCharity = sharedDataService.GetBoolean("Challenges", "RedeemCharity", false);

		// Only five of the flags have checkboxes here. 100G and RedeemCharity are loaded but not
		// shown.
		UpdateCBox(checkBoxFirstGame,GlobalVariables.boolCH_FirstGame);
		UpdateCBox(checkBoxPlay50,GlobalVariables.boolCH_50G);
		UpdateCBox(checkBoxBetterThanOdds,GlobalVariables.boolCH_BTO);
		UpdateCBox(checkBoxRedeemFirst,GlobalVariables.boolCH_RedeemFirst);
		UpdateCBox(checkBox7Days,GlobalVariables.boolCH_7Days);

		string title = "Challenge Unlocked";
		string desc = "";
		string reward = "";
		bool unlockedNewChallenge = false;

		// Each challenge that is unlocked but not yet announced is marked as shown, but a single
		// box is shown at the end with the last match's text. Example: if FirstGame and BTO are
		// both new, the box reads 'Score better than odds' +500 and both are marked shown.
		// RedeemCharity is never announced here.
		if (GlobalVariables.boolCH_FirstGame && !GlobalVariables.LoadChallengeBoxShown("boolCH_FirstGame"))
		{
			unlockedNewChallenge = true;
			desc = "'Play your first game'";
			reward = "+500";
			GlobalVariables.SaveChallengeBoxShown("boolCH_FirstGame");
		}
		if (GlobalVariables.boolCH_BTO && !GlobalVariables.LoadChallengeBoxShown("boolCH_BTO"))
		{
			unlockedNewChallenge = true;
			desc = "'Score better than odds'";
			reward = "+500";
			GlobalVariables.SaveChallengeBoxShown("boolCH_BTO");
		}
		if (GlobalVariables.boolCH_7Days && !GlobalVariables.LoadChallengeBoxShown("boolCH_7Days"))
		{
			unlockedNewChallenge = true;
			desc = "'Play 7 days in a row'";
			reward = "+2,500";
			GlobalVariables.SaveChallengeBoxShown("boolCH_7Days");
		}
		if (GlobalVariables.boolCH_50G && !GlobalVariables.LoadChallengeBoxShown("boolCH_50G"))
		{
			unlockedNewChallenge = true;
			desc = "'Play 50 games'";
			reward = "+5,000";
			GlobalVariables.SaveChallengeBoxShown("boolCH_50G");
		}
		if (GlobalVariables.boolCH_100G && !GlobalVariables.LoadChallengeBoxShown("boolCH_100G"))
		{
			unlockedNewChallenge = true;
			desc = "'Play 100 games'";
			reward = "+10,000";
			GlobalVariables.SaveChallengeBoxShown("boolCH_100G");
		}
		if (GlobalVariables.boolCH_RedeemFirst && !GlobalVariables.LoadChallengeBoxShown("boolCH_RedeemFirst"))
		{
			unlockedNewChallenge = true;
			desc = "'Redeem points'";
			reward = "+1,000";
			GlobalVariables.SaveChallengeBoxShown("boolCH_RedeemFirst");
		}


		if (unlockedNewChallenge) FadeInChallengeBox(title,desc,reward);

    }

}
