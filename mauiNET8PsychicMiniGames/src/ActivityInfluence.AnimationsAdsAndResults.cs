/*
 * Runs the end-of-round side of the Influence game page: charm counts and the Abundance charm
 * purchase, staggered fade animations for the six choice buttons and effect images, the
 * interstitial and rewarded ad flow, and the result screen. ShowInterstitial stores whether the
 * player is leaving, then either shows an ad or goes straight on. When an ad runs,
 * InterstitialAdClosedHandler picks up the same flag and calls ExitToMainMenu or ShowResult.
 * ShowResult computes and saves the points and stores the total in the intFinalPoints field.
 * OnRewarded reads that field to grant a matching bonus, so it depends on ShowResult having run
 * first. ExceptionCatcher and sendErrorMessage offer an emailed error report or an app exit.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Text;

namespace mauiNET8PsychicMiniGames;

public partial class ActivityInfluence : ContentPage
{
	/// <summary>
	/// Index 2 of intCharms is the Abundance charm. With none left it offers a purchase, which adds
	/// one charm and refreshes the counts. With one available it spends it and sets boolDoubleUp,
	/// which ShowResult reads to double the points multiplier.
	/// </summary>
	async Task DoubleUpAsync()
	{
		if(GlobalVariables.intCharms[2] == 0)
		{
			if(GlobalVariables.boolOnline)
			{
				Billing billing = new Billing();
                // The product price is fetched before the prompt is built so that the message can
                // quote it.
                string price = await billing.PurchaseGetPrice("pmg_single_charm");
                
                string title = "Acquire Charm";
            	string message = "You are out of Abundance charms. Would you like to purchase one for " + price + "?";

            	CustomPopup popupLocationSelect = new CustomPopup(this, title, message, "Confirm", "Cancel", "");

            	popupLocationSelect.ButtonPositiveClicked += async (sender, e) =>
            	{ 
            		// The charm is added and saved only when the purchase call returns true. A
            		// failed or cancelled purchase leaves the count unchanged.
            		if(await billing.PurchaseItemAsync("pmg_single_charm", true))
            		{
            			GlobalVariables.intCharms[2]++;
	                	GlobalVariables.SaveCharms();
	                	CheckCharmCount();
	                	await DisplayAlert("Success", "You have 1 Abundance Charm ready for use!", "Close");
	                }
	               	return;
            	};
			}
			else
			{
				await DisplayAlert("Internet Required", "Please check your connection settings and try again.", "Close");
			}
		}
		else
		{
			// Disabling the button stops a second charm from being spent in the same round.
			// CheckCharmCount re-enables it.
			btnCharmDoublePoints.IsEnabled = false;

			boolDoubleUp = true;

			ImageFadeIn(imgCharm3Glow, 0, 1f);

			PlaySound(GlobalVariables.FXPowerup, 1f, 0);

			// The count is decremented and saved immediately, so the charm is spent even if the
			// round is abandoned before a result.
			GlobalVariables.intCharms[2]--;

			GlobalVariables.SaveCharms();

			SetCharmNumbers();
		}
	}

	void CheckCharmCount()
	{
		// Re-enables all three charm buttons regardless of their counts, once a round. A charm's use
		// only calls SetCharmNumbers, so its button stays disabled until the next round.
		btnCharmTimeTurner.IsEnabled = btnCharmSplit.IsEnabled = btnCharmDoublePoints.IsEnabled = true;

		SetCharmNumbers();
	}

	/// <summary>
	/// Copies the three stored charm counts, indices 0 to 2, into their labels. It does not touch
	/// the buttons' enabled state.
	/// </summary>
	void SetCharmNumbers()
	{
		tboxCharmCount1.Text = GlobalVariables.intCharms[0].ToString();
		tboxCharmCount2.Text = GlobalVariables.intCharms[1].ToString();
		tboxCharmCount3.Text = GlobalVariables.intCharms[2].ToString();
	}

	void AnimationFirstEntry()
	{
		ImageFadeIn(imgCentre, 250, 0.5f);

		FadeButtonsIn();
	}

	/// <summary>
	/// Rotation and scale run together over 1500 ms without being awaited. The fade in and fade out
	/// are awaited at 750 ms each, so all three end together. Afterwards imgSparks stays visible at
	/// opacity 0.
	/// </summary>
	async void SmokeAnimation()
	{
		imgSparks.Opacity = 0;
		imgSparks.Rotation = 0;
		imgSparks.Scale = 1;
		imgSparks.IsVisible = true;

		await Task.Delay(500);
		
		imgSparks.RotateTo(20, 1500, Easing.CubicOut);
		imgSparks.ScaleTo(2.5, 1500, Easing.CubicOut);

		await imgSparks.FadeTo(0.4, 750);
		await imgSparks.FadeTo(0, 750);
	}

	/// <summary>
	/// The glow fades in and out over one second, then rotates for another second while fully
	/// transparent, and is only hidden after that.
	/// </summary>
	async void StarAnimation()
	{
		imgRearGlow.Opacity = 0;
		imgRearGlow.IsVisible = true;

		await Task.Delay(500);
		
		await imgRearGlow.FadeTo(0.9, 500);
		await imgRearGlow.FadeTo(0, 500);
		await imgRearGlow.RotateTo(45, 1000);

		imgRearGlow.IsVisible = false;
	}

	/// <summary>
	/// The six images start 50 ms apart, from 0 to 250 ms. The buttons follow, from 200 to 450 ms,
	/// and fade to half opacity, so each image leads its button by 200 ms.
	/// </summary>
	void FadeButtonsIn()
	{
		btn1.IsEnabled = btn2.IsEnabled = btn3.IsEnabled = btn4.IsEnabled = btn5.IsEnabled = btn6.IsEnabled = true;

		ImageFadeIn(img1, 0, 1f);
		ImageFadeIn(img2, 50, 1f);
		ImageFadeIn(img3, 100, 1f);
		ImageFadeIn(img4, 150, 1f);
		ImageFadeIn(img5, 200, 1f);
		ImageFadeIn(img6, 250, 1f);

		ImageButtonFadeIn(btn1, 200, 0.5f);
		ImageButtonFadeIn(btn2, 250, 0.5f);
		ImageButtonFadeIn(btn3, 300, 0.5f);
		ImageButtonFadeIn(btn4, 350, 0.5f);
		ImageButtonFadeIn(btn5, 400, 0.5f);
		ImageButtonFadeIn(btn6, 450, 0.5f);

		// This is set at once, before the fades finish, so taps are accepted during the animation.
		boolButtonsEnabled = true;

		CheckCharmCount();
	}

	/// <summary>
	/// Buttons and images fade to opacity 0 but keep IsVisible true and stay enabled.
	/// </summary>
	void FadeButtonsOut()
	{
		ImageButtonFadeOut(btn1, 0);
		ImageButtonFadeOut(btn2, 50);
		ImageButtonFadeOut(btn3, 100);
		ImageButtonFadeOut(btn4, 150);
		ImageButtonFadeOut(btn5, 200);
		ImageButtonFadeOut(btn6, 250);

		ImageFadeOut(img1, 200);
		ImageFadeOut(img2, 250);
		ImageFadeOut(img3, 300);
		ImageFadeOut(img4, 350);
		ImageFadeOut(img5, 400);
		ImageFadeOut(img6, 450);
	}

	async void SparkleAnimation(bool boolInitial)
	{
		Console.WriteLine("sparkle animation");

		imgSparks.Opacity = 0;
		imgSparks.Rotation = 0;
		imgSparks.Scale = 1;
		imgSparks.IsVisible = true;

		await Task.Delay(500);
		
		imgSparks.RotateTo(20, 1500, Easing.CubicOut);
		imgSparks.ScaleTo(2.5, 1500, Easing.CubicOut);

		await imgSparks.FadeTo(0.4, 750);
		await imgSparks.FadeTo(0, 750);
	}

	async void RearGlowAnimation()
	{
		imgRearGlow.Opacity = 0;
		imgRearGlow.IsVisible = true;

		await Task.Delay(500);
		
		await imgRearGlow.FadeTo(0.9, 500);
		await imgRearGlow.FadeTo(0, 500);
		await imgRearGlow.RotateTo(45, 1000);
		imgRearGlow.IsVisible = false;
	}

	/// <summary>
	/// This is async void, so callers cannot await it. The view is set to opacity 0 and made
	/// visible before the delay, so it stays invisible until its own fade starts. The 250 ms fade
	/// is also not awaited.
	/// </summary>
	async void ImageFadeIn(Microsoft.Maui.Controls.Image view, int offset, float f)
	{
		view.Opacity = 0;
		view.IsVisible = true;
		await Task.Delay(offset);
		view.FadeTo(f, 250);
	}

	async void ImageButtonFadeIn(ImageButton view, int offset, float f)
	{
		view.Opacity = 0;
		view.IsVisible = true;
		await Task.Delay(offset);
		view.FadeTo(f, 250);
	}

	/// <summary>
	/// Fades out after the delay but leaves IsVisible unchanged.
	/// </summary>
	async void ImageFadeOut(Microsoft.Maui.Controls.Image input, int delay)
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
	/// Each layout's opacity is zeroed before it is made visible, so it appears through the fades
	/// rather than jumping in. layoutPopup itself shows at full opacity, while the glass fades over
	/// 1000 ms and the inner panels over 500 ms.
	/// </summary>
	void FadeInResult()
	{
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

	/// <summary>
	/// Each += adds a separate subscription. Calling this twice without RemoveAdActions would run
	/// every handler twice per ad event, so the two methods must be called in pairs.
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
	/// This is the path taken after an interstitial that ShowInterstitial displayed. boolLeaving,
	/// set there, decides between leaving and showing the result.
	/// </summary>
	void InterstitialAdClosedHandler(object sender, bool isClosed)
	{
		if (isClosed)
		{
			sharedDataService.Log("Interstitial closed (MAUI-side Influence)");

			if(boolLeaving)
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
			sharedDataService.Log("Interstitial loaded (MAUI-side Influence)");
		}
	}

	/// <summary>
	/// The bonus button is only shown once a rewarded ad has loaded. CallRewarded hides it while
	/// the load is pending.
	/// </summary>
	void RewardedAdLoadedHandler(object sender, bool isLoaded)
	{
		if (isLoaded)
		{
			GlobalVariables.Log("Rewarded ad Loaded - MAUI Side (Influence)");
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
			OnRewarded();
			sharedDataService.Log("Reward granted (MAUI side Influence)");
		}
	}

	void CallInterstitial()
	{
		try
		{
			sharedAdService.CallInterstitial();
		}
		catch (Exception e)
		{
			GlobalVariables.Log("Error calling Influence interstitial: " + e);
		}
	}

	/// <summary>
	/// Every branch ends in exactly one of ExitToMainMenu or ShowResult: directly when ads are
	/// removed, when the first-game flag is off, when no interstitial is loaded, or when an
	/// exception is thrown. Otherwise it runs later from the ad-closed handler.
	/// </summary>
	public void ShowInterstitial(bool leaving)
	{
		boolLeaving = leaving;

		if (GlobalVariables.boolRemoveAds)
		{
			if(leaving)
			{
				ExitToMainMenu();
			}
			else
			{
				ShowResult();
			}
			
			return;
		}

		try 
		{
			GlobalVariables.Log("SHowing interstitial - Influence");

			if (GlobalVariables.boolCH_FirstGame && sharedAdService.IsInterstitialLoaded())
            {
                sharedAdService.ShowInterstitial();
            }
            else
            {
            	if(leaving)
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
			if(leaving)
			{
				ExitToMainMenu();
			}
			else
			{
				ShowResult();
			}
		}
	}

	/// <summary>
	/// boolRewardGiven, set by OnRewarded, limits each result screen to one rewarded bonus. Any
	/// exception from the load call is swallowed, which leaves the bonus area hidden.
	/// </summary>
	void CallRewarded()
	{
		if(!boolRewardGiven)
		{
			GlobalVariables.Log("Call Rewarded - Influence");
			layoutRewarded.IsVisible = false;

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

	/// <summary>
	/// Background music stops only after ShowRewarded returns without throwing. On failure the
	/// music is resumed instead, and OnRewarded resumes it after a granted reward.
	/// </summary>
	void ShowRewarded()
	{
		try 
		{
			GlobalVariables.Log("Call Rewarded - Influence");

			sharedAdService.ShowRewarded();

			GlobalVariables.StopBGMusic();
		}
		catch 
		{
			Toast.Make("Error playing video, try again later.", ToastDuration.Long, 14).Show();

			GlobalVariables.PlayBGMusic();
		}
}

	/// <summary>
	/// Grants intFinalPoints again, which doubles the round's total, and disables the button at
	/// half opacity.
	/// </summary>
	public void OnRewarded()
	{
		Toast.Make(intFinalPoints + " Bonus Points awarded!", ToastDuration.Long, 14).Show();
		tboxVideoBonus.Text = intFinalPoints + " Bonus Points awarded!";
	    btnPlayRewarded.Opacity = 0.5;
	    btnPlayRewarded.IsEnabled = false;

		GlobalVariables.UpdatePoints(intFinalPoints);

		PlaySound(GlobalVariables.FXReward, 1f, 0);

		GlobalVariables.PlayBGMusic();

		boolRewardGiven = true;
	}

	/// <summary>
	/// Example: score 6 gives 50 + 300 = 350, plus (6 - 4) * 100 = 200 for 550. With a 1.0
	/// multiplier and a charm in use, that is 2 * 550 = 1100. A perfect 20 gives 50 + 1000 + 1600 +
	/// 500 = 3150 before the multiplier.
	/// </summary>
	void ShowResult()
	{
		boolButtonsEnabled = false;

		bool boolBTObonus = false;

		tboxFinalScore.Text = "FINAL SCORE:  " + intScore;

		// This local hides the field of the same name until the assignment further down copies it
		// back.
		int intFinalPoints = (50 + (50 * intScore));

		tboxGameBonus.Text = "+50";
		tboxHits.Text = "+" + (50 * intScore);

		// The per-point bonus applies only above 4. Its flag is also passed to CheckChallenges.
		if(intScore > 4)
		{
		 	boolBTObonus = true;

		 	tboxBTO.Text = "+" + ((intScore - 4) * 100).ToString();
		 	intFinalPoints = intFinalPoints + ((intScore - 4) * 100);
		}
		else { tboxBTO.Text = "-"; }

		if(intScore == 20)
		{
		 	tboxPerfect.Text = "+500";
		 	intFinalPoints = intFinalPoints + 500;
		}
		else { tboxPerfect.Text = "-"; }

		// The day bonus and the charm each double the base multiplier, so both together give four
		// times the base.
		double multiplier = GlobalVariables.dblMultiplier;

		if(GlobalVariables.boolDoublePointsDay)
		{
			multiplier = multiplier * 2;
		}

		if(boolDoubleUp)
		{
			multiplier = multiplier * 2;
		}

		tboxMultiplier.Text = multiplier.ToString() + "x";
		tboxMultiplier.Text = multiplier.ToString(System.Globalization.CultureInfo.InvariantCulture) + "x";
		// Convert.ToInt32 rounds the double product to the nearest integer, with halves going to
		// the even value.
		intFinalPoints = Convert.ToInt32(intFinalPoints * multiplier, System.Globalization.CultureInfo.InvariantCulture);

		Console.WriteLine("Setting final points...");
		tboxFinalPoints.Text = "TOTAL POINTS:   " + intFinalPoints.ToString(System.Globalization.CultureInfo.InvariantCulture);

		FadeInResult();

		PlaySound(GlobalVariables.FXReward, 1f, 0);

		Console.WriteLine("Calling globalvariable.updatepoints...");
		GlobalVariables.UpdatePoints(intFinalPoints);

		Console.WriteLine("Saving score data...");
		SaveScoreData(intScore, intFinalPoints);

		// Stored for OnRewarded, which grants this same total again if a rewarded video completes.
		this.intFinalPoints = intFinalPoints;

		Console.WriteLine("Checking challenges...");
		GlobalVariables.CheckChallenges(boolBTObonus, DateTime.UtcNow);
	}

	/// <summary>
	/// statsManifest index 0 holds the top score, saved only when beaten. Index 1 holds the running
	/// total. The += updates the in-memory total and saves the new sum in one step. Both the total
	/// and the history are written only while online.
	/// </summary>
	public void SaveScoreData(int score, int points)
	{
		if(score > GlobalVariables.statsManifest[0])
		{
			sharedDataService.SaveInt("Scores", "TopScoreManifest", score);
			GlobalVariables.statsManifest[0] = score;
		}

		if(GlobalVariables.boolOnline)
		{
			sharedDataService.SaveInt("Scores", "TotalPointsManifest", GlobalVariables.statsManifest[1] += points);
		
			// Each game appends "~MA" and its points to the stored history string, which starts as
			// "History: " when nothing is saved.
			sharedDataService.SaveString("Scores", "PointsHistory", PointsHistory() + "~MA" + points.ToString());
		}
		
	}

	string PointsHistory()
	{
	 	return sharedDataService.GetString("Scores", "PointsHistory", "History: ");
	}

	/// <summary>
	/// Builds the error popup in code. Tapping outside cannot dismiss it, so the player must pick
	/// REPORT, which opens the email and closes the popup, or CLOSE, which ends the process.
	/// </summary>
	async void ExceptionCatcher(string method, Exception e, int intErrorMethod) 
    {
        Popup PopupException = new Popup();

        Label LabelPopupExceptionTitle = new Label();
        LabelPopupExceptionTitle.Text = "Uh oh...";
        LabelPopupExceptionTitle.TextColor = Color.FromArgb("#ffe5a312");
        LabelPopupExceptionTitle.Padding = 20;
        LabelPopupExceptionTitle.FontSize = 16;
        LabelPopupExceptionTitle.FontAttributes = FontAttributes.Bold;
        LabelPopupExceptionTitle.HorizontalTextAlignment = TextAlignment.Center;

        Label LabelPopupExceptionMessage = new Label();
        LabelPopupExceptionMessage.Text = "Unfortunately a problem occurred and the app needs to close." + Environment.NewLine + Environment.NewLine + 
                                            "Please report this error to us for a reward of up to 1,000 bonus points!";
        LabelPopupExceptionMessage.TextColor = Color.FromArgb("#ffffff");
        LabelPopupExceptionMessage.Padding = 20;

        Button LabelPopupExceptionButtonClose = new Button();
        LabelPopupExceptionButtonClose.Text = "REPORT";
        LabelPopupExceptionButtonClose.BackgroundColor = Color.FromArgb("#00ffffff");
        LabelPopupExceptionButtonClose.TextColor = Color.FromArgb("#ffe5a312");
        LabelPopupExceptionButtonClose.Padding = 5;
        LabelPopupExceptionButtonClose.HorizontalOptions = LayoutOptions.Center;
        LabelPopupExceptionButtonClose.BorderColor = Color.FromArgb("00ffffff");

        LabelPopupExceptionButtonClose.Clicked += (sender, args) =>
        {
            sendErrorMessage(e, intErrorMethod);

            PopupException.CloseAsync();
        };

        Button LabelPopupExceptionButtonExit = new Button();
        LabelPopupExceptionButtonExit.Text = "CLOSE";
        LabelPopupExceptionButtonExit.BackgroundColor = Color.FromArgb("#00ffffff");
        LabelPopupExceptionButtonExit.TextColor = Color.FromArgb("#ffe5a312");
        LabelPopupExceptionButtonExit.Padding = 5;
        LabelPopupExceptionButtonExit.HorizontalOptions = LayoutOptions.Center;
        LabelPopupExceptionButtonExit.BorderColor = Color.FromArgb("00ffffff");

        LabelPopupExceptionButtonExit.Clicked += (sender, args) =>
        {
            Environment.Exit(0); // Close app
        };

        // Width is 80% of the screen in device-independent units. For example, 1080 px at density
        // 2.625 is about 411, giving about 329.
        double dblPopupWidth = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density * 0.8;

        StackLayout popupStack = new StackLayout 
        {
            Children = 
                {
                    LabelPopupExceptionTitle,
                    LabelPopupExceptionMessage,
                    LabelPopupExceptionButtonClose,
                    LabelPopupExceptionButtonExit
                },
            BackgroundColor = Color.FromArgb("#ff272f44"),
            WidthRequest = dblPopupWidth
        };

        PopupException.CanBeDismissedByTappingOutsideOfPopup = false;
        PopupException.Content = popupStack;

        sharedDataService.Log("Exception Catcher: " + e);

        await this.ShowPopupAsync(PopupException);
    }

    /// <summary>
    /// Fills a mailto link with a fixed subject and a body holding the version, a prompt for the
    /// player's description and the exception text, then hands it to the platform launcher.
    /// </summary>
    async void sendErrorMessage(Exception e, int intErrorMethod)
    {
        string recipient = "support@studio.example";
        string subject = "PMG Error Report";

        string strPlatform = "Android";

        string body = "Error report for 'Psychic Mini Games' on " + strPlatform + ". v " + GlobalVariables.strCurrentVersion + Environment.NewLine + Environment.NewLine;
                body = body + "Thank you for helping us improve. Please take a moment to tell us what you were doing in the app when the problem occurred." + Environment.NewLine + Environment.NewLine;
                body = body + "When the problem occurred I was: " + Environment.NewLine + Environment.NewLine;
                // The exception text and version are added to the body. Subject and body are
                // escaped for the mailto URI.
                body = body + "The error generated was: " + e.ToString() + ": (1." + intErrorMethod.ToString() + "in V." + GlobalVariables.strCurrentVersion;
        
         await Launcher.OpenAsync($"mailto:{recipient}?subject={Uri.EscapeDataString(subject)}&body={Uri.EscapeDataString(body)}");
    }
}
