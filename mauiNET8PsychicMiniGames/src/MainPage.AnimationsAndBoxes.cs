/*
 * Runs the main page's screen transitions and pop-up boxes. Layouts slide and fade in or out, and
 * the back button walks from each submenu to its parent screen. The challenge, name and offer
 * boxes clear boolButtonsEnabled while shown and set it again on close. Most animation helpers are
 * async void and are not waited on, so a layout being faded out still reports IsVisible true for
 * its 500 ms. The bonus countdown is worked out from GlobalVariables.timeBonusExpiry, and the
 * game-count and redemption checks grant each challenge reward once and save it through
 * GlobalVariables.SaveChallenges.
 */
using System.Timers;
using CommunityToolkit.Maui.Views;

namespace mauiNET8PsychicMiniGames;

public partial class MainPage : ContentPage
{
	// global on back pressed
    protected override bool OnBackButtonPressed()
    {
        // On the central screen the press goes to the base handler for the platform's default
        // behaviour; on any other screen it is consumed (true is returned) and the visible submenu
        // is animated back to its parent.
        if (layoutCentralLayout.IsVisible)
        {
            return base.OnBackButtonPressed();
        }
		// The checks run in order, and fading in sets IsVisible at once. That is why the
		// intuition-points check must come before the store, challenges and bonus checks: if it
		// came after them, the layout just faded in by those checks would be seen as visible and
		// faded straight out again.
		if (layoutIntuitionPoints.IsVisible){LayoutFadeOutRight(layoutIntuitionPoints);CentralLayoutInAnim();}
        if (layoutOptions.IsVisible){LayoutFadeOutRight(layoutOptions);CentralLayoutInAnim();}
        if (layoutLeaderboards.IsVisible){LayoutFadeOutRight(layoutLeaderboards);CentralLayoutInAnim();}
        // Store, challenges and bonus are submenus of the intuition-points screen, so they return
        // there rather than to the central layout.
        if (layoutStore.IsVisible){LayoutFadeOutRight(layoutStore);LayoutFadeInRight(layoutIntuitionPoints);}
        if (layoutChallenges.IsVisible){LayoutFadeOutRight(layoutChallenges);LayoutFadeInRight(layoutIntuitionPoints);}
        if (layoutBonus.IsVisible){LayoutFadeOutRight(layoutBonus);LayoutFadeInRight(layoutIntuitionPoints);}
        if (layoutGameSelection.IsVisible){LayoutFadeOutRight(layoutGameSelection);CentralLayoutInAnim();}
        // CentralLayoutInAnim already sets IsVisible on the central layout before its fade
        // finishes, so this check sees the new state in the same call.
        if (layoutCentralLayout.IsVisible){btnBack.IsVisible = false;}
        return true;
    }
    private void BtnBack_Clicked(object sender, EventArgs e)
    {
        // The on-screen back button reuses the hardware back logic so both follow the same screen
        // rules; the return value is ignored here.
        OnBackButtonPressed(); ;
        PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
        PlaySound(GlobalVariables.mediaBackSound, 1);
    }
    private void VisitDonatePage()
    {
        // The task from OpenAsync is not awaited, so the catch only covers exceptions thrown
        // before the call returns.
        try { Launcher.OpenAsync(new Uri(@"https://examplestudio.example/product-category/donations/")); } catch { }
    }
    private void AdminSetBonusPopup()
    {
    }
    private void AdminDepositOfferPopup()
    {
    }
    /// <summary>
    /// Loops for the page's lifetime: a one-second grow to 1.5x, a one-second shrink back, then a
    /// two-second pause, so one pulse every four seconds.
    /// </summary>
    private async void SmokeAnimation()
    {
        while (true)
        {
            // The flag makes a second running copy of this loop skip its pulse while another copy
            // is mid-pulse, instead of fighting over the same scale.
            if (!boolSmokeAnimRunning)
            {
                boolSmokeAnimRunning = true;
                await imgSmoke.ScaleTo(1.5, 1000, Easing.SinInOut);
                await imgSmoke.ScaleTo(1, 1000, Easing.SinInOut);
                boolSmokeAnimRunning = false;
            }
            else
            {
                Console.WriteLine("Smoke already running, skipped");
            }
            await Task.Delay(2000);
        }
    }
    /// <summary>
    /// Same four-second pulse as the smoke loop, applied to the vortex image with its own running
    /// flag.
    /// </summary>
    private async void StarAnimation()
    {
        while (true)
        {
            if (!boolStarAnimRunning)
            {
                boolStarAnimRunning = true;
                await imgSmokeVortex.ScaleTo(1.5, 1000, Easing.SinInOut);
                await imgSmokeVortex.ScaleTo(1, 1000, Easing.SinInOut);
                boolStarAnimRunning = false;
            }
            else
            {
                Console.WriteLine("Star already running, skipped");
            }
            await Task.Delay(2000);
        }
    }
    /// <summary>
    /// Hides the central screen by sliding it out to the left and shows the back button, since
    /// every other screen has a parent to return to.
    /// </summary>
    private void CentralLayoutOutAnim()
    {
        LayoutFadeOutLeft(layoutCentralLayout);
        btnBack.IsVisible = true;
        // The ad view appears only off the central screen, and only when ads have not been
        // removed.
        if (!GlobalVariables.boolRemoveAds)
        {
            adView.IsVisible = true;
        }
    }
    private void CentralLayoutInAnim()
    {
        // The title font is refitted each time the central screen comes back.
        ResizeLabelFontToFitBounds(tboxTitle);
        LayoutFadeInRight(layoutCentralLayout);
        btnBack.IsVisible = false;
        adView.IsVisible = false;
    }
    /// <summary>
    /// The layout starts 50 units to the left and slides right to its place, with the move and the
    /// fade running together over 500 ms. Opacity is not reset first, so it fades from whatever a
    /// previous fade-out left, usually 0.
    /// </summary>
    private async void LayoutFadeInRight(Microsoft.Maui.Controls.Layout layout)
    {
        layout.IsVisible = true;
        layout.TranslationX = -50;
        layout.TranslateTo(0, 0, 500, Easing.SinOut);
        await layout.FadeTo(1, 500, Easing.SinOut);
    }
    /// <summary>
    /// Mirror of LayoutFadeInRight: starts 50 units to the right and slides left into place.
    /// </summary>
    private async void LayoutFadeInLeft(Microsoft.Maui.Controls.Layout layout)
    {
        layout.IsVisible = true;
        layout.TranslationX = 50;
        layout.TranslateTo(0, 0, 500, Easing.SinOut);
        await layout.FadeTo(1, 500, Easing.SinOut);
    }
    /// <summary>
    /// Slides 50 units left while fading to 0. IsVisible is cleared only after the fade ends, so
    /// for those 500 ms visibility checks such as OnBackButtonPressed still see the layout as
    /// shown.
    /// </summary>
    private async void LayoutFadeOutLeft(Microsoft.Maui.Controls.Layout layout)
    {
        layout.TranslationX = 0;
        layout.TranslateTo(-50, 0, 500, Easing.SinOut);
        await layout.FadeTo(0, 500, Easing.SinIn);
        layout.IsVisible = false;
    }
    /// <summary>
    /// Mirror of LayoutFadeOutLeft, sliding right while fading out.
    /// </summary>
    private async void LayoutFadeOutRight(Microsoft.Maui.Controls.Layout layout)
    {
        layout.TranslationX = 0;
        layout.TranslateTo(50, 0, 500, Easing.SinOut);
        await layout.FadeTo(0, 500, Easing.SinIn);
        layout.IsVisible = false;
    }
    /// <summary>
    /// Shows the next game's image sliding in from the side given by left. For example, left true
    /// starts it at -50 so it moves right to 0, while the stats and text fade in with it over the
    /// same 500 ms.
    /// </summary>
    private async void GameChangeAnimation(bool left)
    {
        if (!left)
        {
            imgGame.TranslationX = 50;
        }
        else
        {
            imgGame.TranslationX = -50;
        }
        // All four views are set to 0 first so each change fades from blank, even if the previous
        // fade had not finished.
        layoutQuickStats.Opacity = tboxGameInfo.Opacity = tboxGameSelection.Opacity = imgGame.Opacity = 0;
        imgGame.TranslateTo(0, 0, 500, Easing.SinOut);
        layoutQuickStats.FadeTo(1, 500, Easing.SinOut);
        tboxGameInfo.FadeTo(1, 500, Easing.SinOut);
        tboxGameSelection.FadeTo(1, 500, Easing.SinOut);
        await imgGame.FadeTo(1, 500, Easing.SinOut);
    }
    private void FadeInChallengeBox(string title, string challenge, string points)
    {
        // Fills and shows the challenge overlay with the reward sound. The buttons stay disabled
        // until its close button is clicked.
        GlobalVariables.Log("Fading in Challenge Box: "+challenge);
        boolButtonsEnabled = false; // disable buttons 
        tboxChallengeName.Text = challenge;
        tboxChallengeFinalPoints.Text = points;
        layoutChallengeUnlocked.IsVisible = true; // Container View
        layoutChallengeUnlocked.Opacity = 1; // a box closed before faded the container out
        imgGlassChallengeBox.FadeTo(1, 1000); // glass effect
        layoutChallengeSub.FadeTo(1, 500); // Subparent (text etc) fade
        PlaySound(GlobalVariables.FXReward, 1);
        // A new handler is attached on every call and removes itself on the close click, so one
        // click runs it once.
        EventHandler close = null;
        close = async delegate (object b, EventArgs c)
        {
            btnChallengeUnlockedClose.Clicked -= close;
            boolButtonsEnabled = true; // enable buttons again
            // Both branches fade out and hide the box the same way; sound only adds the click and
            // back effects.
            if (GlobalVariables.boolSoundOn)
            {
                PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
                PlaySound(GlobalVariables.mediaBackSound);
                await layoutChallengeUnlocked.FadeTo(0, 500);
                layoutChallengeUnlocked.IsVisible = false;
            }
            else
            {
                await layoutChallengeUnlocked.FadeTo(0, 500);
                layoutChallengeUnlocked.IsVisible = false;
            }
            boolButtonsEnabled = true; // enable buttons again
        };
        btnChallengeUnlockedClose.Clicked += close;
    }
    private void FadeInNameBox()
    {
        // Shows the name entry overlay, fills in any saved name, and records that the name was
        // asked for.
        GlobalVariables.Log("Fading in NameBox");
        boolButtonsEnabled = false; // disable buttons again
        layoutGetName.IsVisible = true;// Container View
        imgGlassGetName.FadeTo(1, 1000); // glass effect
        layoutGetNameSub.FadeTo(1, 500); // Subparent (text etc) fade
        EditTextEnterName.ReturnType = ReturnType.Done;
        // Tapping anywhere on the box focuses the entry.
        var tapGesture = new TapGestureRecognizer();
        tapGesture.Tapped += (s, e) => { EditTextEnterName.Focus(); };
        layoutGetName.GestureRecognizers.Add(tapGesture);
        try
        {
            // A saved name is shown only when it has at least two characters. A null strName
            // throws here and is logged by the catch below, skipping the Completed wiring.
            if (GlobalVariables.strName.Length > 1)
            {
                EditTextEnterName.Text = GlobalVariables.strName;
            }
            // Pressing Done submits the same way as the confirm button; the handler is removed first
            // so that it is attached once however often the box is shown.
            EditTextEnterName.Completed -= BtnConfirmName_Clicked;
            EditTextEnterName.Completed += BtnConfirmName_Clicked;
        }
        catch (Exception ex)
        {
            GlobalVariables.Log("Error showing name box: " + ex);
        }
        // Saved even when showing the box failed, so the initial name prompt is marked as done.
        sharedDataService.SaveBool("Options", "AskedNameInitial", true);
    }
    /// <summary>
    /// Serves both the confirm button and the entry's Done key. It saves the name, hides the box
    /// and turns the page buttons back on.
    /// </summary>
    private void BtnConfirmName_Clicked(object sender, EventArgs e)
    {
        try
        {
            Console.WriteLine("btnconfirmname clicked");
            if (EditTextEnterName != null)
            {
                // SaveName validates the name (blank becomes "Anonymous") and keeps it in strName;
                // a null Text, from an entry never typed in, counts as blank.
                GlobalVariables.SaveName(EditTextEnterName.Text ?? "");
                boolButtonsEnabled = true; // enable buttons again
                EditTextEnterName.Unfocus();
            }
            // The box is hidden in both branches; sound on only adds the click and back effects.
            if (GlobalVariables.boolSoundOn)
            {
                PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
                PlaySound(GlobalVariables.mediaBackSound);
                layoutGetName.IsVisible = false;
                boolButtonsEnabled = true; // enable buttons again
            }
            else
            {
                layoutGetName.IsVisible = false;
                boolButtonsEnabled = true; // enable buttons again
            }
        }
        catch (Exception ex)
        {
            GlobalVariables.Log("Error on ConfirmName_Clicked: " + ex);
        }
    }
    private void FadeInOfferBox()
    {
        // Marks the offer as seen and shows the bonus details. The text depends on whether the day
        // is a discount day or a double-multiplier day.
        boolOfferMessageViewed = true;
        boolButtonsEnabled = false; // disable buttons again
        string msg = "For 24-hours your base Multiplier is doubled (up to 4x.) \n\nYou can stack this with Abundance charms and Rewarded Videos for a massive 16x multiplier bonus!";
        if (GlobalVariables.boolDiscountDay)
        {
            msg = "For 24-hours all Booster Packs are discounted 25%";
        }
        tboxOfferName.Text = msg;
        layoutOfferUnlocked.IsVisible = true; // Container View
        string s;
        TimeSpan t = TimeSpan.FromHours(24);  // 24 Hour countdown 
        // timeBonusExpiry is treated as the start of a 24-hour window. For example, if it was 30
        // minutes ago, 24:00:00 minus 00:30:00 leaves 23:30:00.
        t = t.Subtract(DateTime.UtcNow.Subtract(GlobalVariables.timeBonusExpiry)); // * countdown from bonus date offset by current time
        s = t.ToString();  // convert to string
        // TimeSpan text for a span under a day has the form hh:mm:ss.fffffff, so cutting at the
        // first dot drops the fractional seconds; 23:29:59.4512345 becomes 23:29:59.
        if (s.Contains("."))
        {   // remove decimals
            s = s.Substring(0, s.IndexOf("."));
        }
        tboxOfferTimeRemaining.Text = "Time Remaining: " + s;
        imgGlassOffer.FadeTo(1, 1000); // glass effect
        layoutOfferUnlockedSub.FadeTo(1, 500); // Subparent (text etc) fade 
        PlaySound(GlobalVariables.FXReward, 1); // play sound at full volume
        // Closing enables the buttons again and fades the box out over 500 ms before hiding it.
        btnOfferClose.Clicked += async delegate (object b, EventArgs c) // Close Button Clicked 
        {
            boolButtonsEnabled = true; // enable buttons again
            if (GlobalVariables.boolSoundOn)
            {
                PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
                PlaySound(GlobalVariables.mediaBackSound);
                await layoutOfferUnlocked.FadeTo(0, 500);
                layoutOfferUnlocked.IsVisible = false;
            }
            else
            {
                await layoutOfferUnlocked.FadeTo(0, 500);
                layoutOfferUnlocked.IsVisible = false;
            }
        };
    }
    private void FadeInWhatsNewBox()
    {
        // Builds the release notes around the current version string and shows them in the glass
        // overlay.
        Console.WriteLine("Fading in whatsnew box");
        string WhatsNewMsg = 
            "New in " + GlobalVariables.strCurrentVersion + "\n\n" +
            "  - Major Rebuild: complete revamp behind the scenes for better performance\n\n" +
            "  - New Bonuses: check the Bonus menu for new ways to earn bonus IP!\n\n" +
            "  - Monthly Leaderboard: top 20 IP scores in the last 30 days\n\n" +
            "  - Bonus Days: earn up to 16x points, double your redemption value and more!\n\n" +
            "  - Device Support: app now runs on tablets in all orientations" + "\n\n"
            ;
        tboxWhatsNewContent.Text = WhatsNewMsg;
        layoutWhatsNew.IsVisible = true; // Container View
        imgGlassWhatsNew.FadeTo(1, 1000); // glass effect
        layoutWhatsNewSub.FadeTo(1, 500); // Subparent (text etc) fade
        // The close handler enables the page buttons, plays the close sounds when sound is on,
        // then fades and hides the box.
        btnWhatsNewClose.Clicked += async delegate (object b, EventArgs c) // Close Button Clicked
        {
            boolButtonsEnabled = true; // enable buttons again
            if (GlobalVariables.boolSoundOn)
            {
                PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
                PlaySound(GlobalVariables.mediaBackSound);
                await layoutWhatsNew.FadeTo(0, 500);
                layoutWhatsNew.IsVisible = false;
            }
            else
            {
                await layoutWhatsNew.FadeTo(0, 500);
                layoutWhatsNew.IsVisible = false;
            }
        };
    }
    /// <summary>
    /// Runs on the UI thread, handed there from the System.Timers thread each second.
    /// </summary>
    private void CountdownTimerTick(object sender, ElapsedEventArgs e)
    {
        try
        {
            TimeSpan t;
            // Same window as the offer box: 24 hours minus the time since timeBonusExpiry, so a
            // bonus set 3 hours ago shows 21:00:00.
            t = TimeSpan.FromHours(24).Subtract(DateTime.UtcNow.Subtract(GlobalVariables.timeBonusExpiry));
            // While time remains, the label shows the bonus name and the countdown trimmed to
            // whole seconds.
            if (t.TotalSeconds > 0) // still time remaining
            {
                string s = t.ToString();
                if (s.Contains("."))
                {
                    s = s.Substring(0, s.IndexOf("."));
                }
                string name = "Double-Points Bonus: ";
                // The label names the discount bonus on discount days and the double-points bonus
                // otherwise.
                if (GlobalVariables.boolDiscountDay) name = "Discount Bonus: ";
                tboxBonusTimer2.Text = name + s;
                tboxBonusTimer2.IsVisible = true;
            }
            else
            {
                tboxBonusTimer2.Text = " ";
                tboxBonusTimer2.IsVisible = false;
                // Once the window has passed, both bonus-day flags are cleared, so expiry also
                // ends the bonus itself, not just the label.
                GlobalVariables.boolDoublePointsDay = GlobalVariables.boolDiscountDay = false;
            }
        }
        catch
        {
            // Any failure while building the text hides the label rather than leaving a stale
            // countdown.
            tboxBonusTimer2.Text = " ";
            tboxBonusTimer2.IsVisible = false;
        }
    }
    /// <summary>
    /// Recounts games from the stored points history and grants the 50- and 100-game challenge
    /// rewards.
    /// </summary>
    private async void CheckGameCount()
    {
        // check local games
        string s = sharedDataService.GetString("Scores", "PointsHistory", null);
        try
        {
            if (s != null)
            {
                int i = 0;
                // Each '~' in the history counts as one game. For example, "a~b~c~" gives 3.
                foreach (char c in s)
                {
                    if (c == '~')
                    {
                        i += 1;
                    }
                }
                // The stored total is only ever raised here, never lowered, so a shorter local
                // history cannot reduce it.
                if (i > GlobalVariables.intTotalGames)
                {
                    GlobalVariables.intTotalGames = i;
                }
            }
        }
        catch (Exception ex)
        {
            // Errors are reported and the challenge checks below still run on the existing total.
            await sharedFirebaseService.ReportError("CheckGameCount()", ex.ToString());
        }
        // Reaching 50 games unlocks the reward once, even when the total jumps past 50.
        if (!GlobalVariables.boolCH_50G && GlobalVariables.intTotalGames >= 50)
        {
            GlobalVariables.boolCH_50G = true;
            GlobalVariables.SaveChallenges();
            UpdatePoints(5000);
        }
        // Same rule at 100 games.
        if (!GlobalVariables.boolCH_100G && GlobalVariables.intTotalGames >= 100)
        {
            GlobalVariables.boolCH_100G = true;
            GlobalVariables.SaveChallenges();
            // Both checks run in one call, so a total that jumps to 100 or more grants 5000 and
            // then 10000.
            UpdatePoints(10000);
        }
    }
    /// <summary>
    /// Records a redemption. The first one ever grants 1000 points; a charitable one also unlocks
    /// the charity challenge, which grants no points here.
    /// </summary>
    public void CheckRedemption(bool isCharitable)
    {
        // A donation to charity also unlocks the charity challenge.
        if (isCharitable && !GlobalVariables.boolCH_RedeemCharity)
        {
            GlobalVariables.boolCH_RedeemCharity = true;
            GlobalVariables.SaveChallenges();
        }
        if (!GlobalVariables.boolCH_RedeemFirst)
        {
            GlobalVariables.boolCH_RedeemFirst = true;
            GlobalVariables.SaveChallenges();
            UpdatePoints(1000); // add 1000
        }
    }
    private async void BonusPopupResult(string strMessage, bool success)
    {
        // The one-second pause lets the popup that triggered this close before the alert appears.
        await Task.Delay(1000);
        string strTitle = "Congratulations!";
        // The success flag only picks the title; the message is shown as given.
        if (!success)
        { strTitle = "Whoops!"; }
        ShowAlert(strTitle, strMessage);
    }
    /// <summary>
    /// Explains the social-media bonus steps. The positive button opens the profile page, and a
    /// failure to open it shows an error alert.
    /// </summary>
    private void BonusSocial()
    {
        string strMessage = @"1. Follow Example Studio on Instagram" + Environment.NewLine +
            @"2. PM us on Instagram to receive a code for your points! We usually reply within 24 hours.";
        CustomPopup customPopup = new CustomPopup(this, "Social Media Bonus", strMessage, "View Insta", "Cancel");
        customPopup.ButtonPositiveClicked += async (s, e) =>
        {
            try
            {
                await Launcher.OpenAsync(new Uri(@"https://www.instagram.com/examplestudio/"));
            }
            catch { BonusPopupResult("A problem occured. Please try again later! If this keeps happening contact us at support@examplestudio.example", false); }
        };
    }
    private void BonusYouTube()
    {
        // Lists the video-channel bonus steps. Its three buttons open the channel, cancel, or
        // start a contact message tagged with the bonus name.
        string strMessage = @"1.Subscribe to the new Example Studio Meditation and Wellness YouTube channel" + Environment.NewLine +
                    @"2.Like or comment on one of our videos(if you enjoy them!)" + Environment.NewLine +
                                @"3: Contact us for a code for points!" + Environment.NewLine;
        CustomPopup customPopup = new CustomPopup(this, "YouTube Bonus", strMessage, "View Example Studio YouTube", "Cancel", "Contact Us");
        customPopup.ButtonPositiveClicked += async (s, e) =>
        {
            try
            {
                await Launcher.OpenAsync(new Uri(@"https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID"));
            }
            catch { BonusPopupResult("A problem occured. Please try again later! If this keeps happening contact us at support@examplestudio.example", false); }
        };
        // The neutral button sends feedback with the bonus name so the request can be matched to
        // this bonus.
        customPopup.ButtonNeutralClicked += (s, e) =>
        {
            try
            {
                SendFeedback(false, true, strBonusText: "'YouTube Subscription'");
            }
            catch { BonusPopupResult("A problem occured. Please try again later! If this keeps happening contact us at support@examplestudio.example", false); }
        };
    }
    private void BonusRR()
    {
        // Lists the steps for the app-download bonus. The positive button reuses the page's
        // get-app handler, and the neutral button sends a tagged contact message.
        string strMessage = @"1. Download the 'Are You Psychic' app" + Environment.NewLine +
                                    @"2. Take your first Official Test" + Environment.NewLine +
                                    @"3. Email or PM us with a screenshot of your scores page to receive a code for your points!";
        CustomPopup customPopup = new CustomPopup(this, "AYP App Bonus", strMessage, "Get App", "Cancel", "Contact Us");
        customPopup.ButtonPositiveClicked += (s, e) =>
        {
            try { BtnGetAYP_Clicked(s, e); }
            catch { BonusPopupResult("A problem occured. Please try again later! If this keeps happening contact us at support@examplestudio.example", false); }
        };
        customPopup.ButtonNeutralClicked += (s, e) =>
        {
            try { SendFeedback(false, true, strBonusText: "'AYP App Download'"); }
            catch { BonusPopupResult("A problem occured. Please try again later! If this keeps happening contact us at support@examplestudio.example", false); }
        };
    }
    /// <summary>
    /// Opens a code-entry popup that first shows a loading message and only offers the entry and
    /// submit button once the code list has loaded.
    /// </summary>
    private async Task BonusRedeemCodeAsync()
    {
        try
        {
            CustomPopup customPopup = new(this, "Redeem Bonus Code", "Enter code to redeem:" + Environment.NewLine,
            "Submit Code", "Close");
            // MaxLength 7 matches the length of the placeholder code shown.
            Entry et = new()
            {
                Placeholder = "abcdef1",
                FontSize = 18,
                TextColor = Color.FromArgb("ffffffff"),
                PlaceholderColor = Color.FromArgb("99ffffff"),
                FontAttributes = FontAttributes.Bold,
                Text = "",
                MaxLength = 7,
                Margin = 5,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Label loadingmessage = new()
            {
                TextColor = Color.FromArgb("#ffffff"),
                Padding = 20,
                Text = "Connecting...",
                HorizontalOptions = LayoutOptions.Center
            };
            // The button row is removed and added back so the loading message sits above the
            // buttons.
            customPopup.parent.Remove(customPopup.subParent);
            customPopup.parent.Add(loadingmessage);
            customPopup.parent.Add(customPopup.subParent);
            // Submit stays hidden until the list has loaded, so no code can be checked against an
            // empty list.
            customPopup.btnPositive.IsVisible = false;
            bool success = await sharedFirebaseService.PopulateCodeList(0);
            // If loading fails without throwing, the loading message stays and submit stays
            // hidden; only Close is left.
            if (success)
            {
                GlobalVariables.Log("Bonus code list populated (MAUI confirmation)");
                customPopup.parent.Remove(loadingmessage);
                customPopup.parent.Remove(customPopup.subParent);
                customPopup.parent.Children.Add(et);
                customPopup.parent.Children.Add(customPopup.subParent);
                customPopup.btnPositive.IsVisible = true;
                // The submit step checks the entered code against the loaded list.
                customPopup.ButtonPositiveClicked += new BonusCodeContext { page = this, alert = customPopup, et = et }.PositiveClicked;
            }
        }
        catch (Exception ex)
        {
            // A thrown exception, for example from a network failure while loading the list, shows
            // this alert.
            ShowAlert("Hmm", "Sorry, a problem occurred. Please check your connection.");
            Console.WriteLine("Redeem Bonus Points Error: " + ex);
        }
    }
    public async Task<PermissionStatus> CheckAndRequestNotificationPermission()
    {
        Console.WriteLine("Request permission started...");
        // Asks for the permission to post notifications and logs the result.
        PermissionStatus status = await Microsoft.Maui.ApplicationModel.Permissions.RequestAsync<Microsoft.Maui.ApplicationModel.Permissions.PostNotifications>();
        Console.WriteLine("Request permission complete - Status: " + status.ToString());
        // When the request is not granted, Android is asked once more only if it says a rationale
        // should be shown; otherwise the denial is only logged.
        if (status != PermissionStatus.Granted)
        {
            // Notification permission denied or revoked, ask the user to enable it manually
            if (Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.Android && Permissions.ShouldShowRationale<Microsoft.Maui.ApplicationModel.Permissions.PostNotifications>())
            {
                status = await Permissions.RequestAsync<Microsoft.Maui.ApplicationModel.Permissions.PostNotifications>();
            }
            else
            {
                Console.WriteLine("Notification permission denied or revoked. Ask user to enable in settings.");
            }
        }
        // The status of the last request made is returned.
        return status;
    }
    private void RequestNotificationPermission()
    {
        try
        {
            // The explanation popup is shown only until the user has pressed its button once,
            // since the flag is saved then.
            if (!GlobalVariables.boolAskedNotificationPermission)
            {
                CommunityToolkit.Maui.Views.Popup PopupException = new();
                Label lblMsg = new()
                {
                    Padding = 20,
                    FontSize = 16,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = "Get Notified",
                    TextColor = Color.FromArgb("#ffe5a312")
                };
                Label lblBonus = new()
                {
                    TextColor = Color.FromArgb("#ffffff"),
                    Padding = 20,
                    Text = "Allow notifications to hear about double-points days and other special occasions. You can change this at any time. " + Environment.NewLine
                };
                Button btnClose = new()
                {
                    Text = "Got it",
                    BackgroundColor = Color.FromArgb("#00ffffff"),
                    TextColor = Color.FromArgb("#ffe5a312"),
                    Padding = 5,
                    HorizontalOptions = LayoutOptions.Center,
                    BorderColor = Color.FromArgb("00ffffff")
                };
                // The button sends a message to any subscriber for the actual platform permission
                // request, closes the popup, and stores the asked flag in settings and in memory.
                btnClose.Clicked += delegate (object sender, EventArgs args)
                {
                    GlobalVariables.Log("Requesting permissions - maui side");
                    MessagingCenter.Send<MainPage>(this, "RequestPermissions");
                    PopupException.Close();
                    sharedDataService.SaveBool("Options", "AskNotifications", true);
                    GlobalVariables.boolAskedNotificationPermission = true;
                };
                // Width is 80% of the screen in device-independent units. For example, 1080 pixels
                // at density 2.75 gives about 392.7 units, so about 314.2.
                double width = DeviceDisplay.MainDisplayInfo.Width /
                    DeviceDisplay.MainDisplayInfo.Density * 0.8;
                StackLayout stkPopup = new()
                {
                    Children = { lblMsg, lblBonus, btnClose },
                    BackgroundColor = Color.FromArgb("#ff272f44"),
                    WidthRequest = width
                };
                // Outside taps are ignored, so the button is the only way to close the popup and
                // record that the user was asked.
                PopupException.CanBeDismissedByTappingOutsideOfPopup = false;
                PopupException.Content = stkPopup;
                this.ShowPopup(PopupException);
            }
            else
            {
                Console.WriteLine("Notification permission asked");
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Builds a one-button alert by removing the positive button from the popup's button row,
    /// leaving Close alone.
    /// </summary>
    private void ShowAlert(string title, string message)
    {
        CustomPopup alert = new(this, title, message, "", "Close");
        alert.subParent.Remove(alert.btnPositive);
    }
    /// <summary>
    /// Shows a plain platform alert with the given text, for debugging output.
    /// </summary>
    private async void DebugPopup(string s)
    {
        await DisplayAlert("Debug result:", s, "Close");
    }
}
