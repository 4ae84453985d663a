/*
 * Handles taps on the main page's buttons. Most handlers play click sounds through PlaySound, then
 * swap the visible screen: the central layout animates out, a target layout fades in from the
 * left, and the back button is shown. The handlers share page state: boolButtonsEnabled gates
 * several of them, and intGameSelection, intLeaderboardPage and intBonusAdminCounter track
 * position and tap counts. They also read and change settings and balances held in
 * GlobalVariables. Store and bonus prices come from a new Billing instance, and some lookups fall
 * back to fixed text when they throw. SendFeedback builds a contact popup in code whose buttons
 * open external messaging links or a prefilled email.
 */
using System;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Plugin.InAppBilling;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;

namespace mauiNET8PsychicMiniGames
{
    public partial class MainPage : ContentPage
    {
        //Feedback
        private async void SendFeedback(bool boolBugReport, bool boolBonus, string strBonusText)
        {
            // The whole popup is built in code. boolBugReport switches the title, the message and
            // the email template. boolBonus picks the bonus-claim email only when boolBugReport is
            // false, and strBonusText is inserted into that email's body. Any exception while the
            // popup is being built or shown ends in a generic error alert.
            try
            {
                //Feedback popup
                Popup popupFeedback = new Popup { };

                // The title starts with the general contact wording and is overwritten just below
                // when boolBugReport is set.
                Label lblTitle = new Label()
                {
                    Text = "Contact Us",
                    TextColor = Microsoft.Maui.Graphics.Color.FromArgb("#ffe5a312"),//Gold,
                    Padding = 20,
                    FontSize = 16,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center
                };

                if (boolBugReport) { lblTitle.Text = "Report a Bug";}

                Label lblMessage = new Label()
                {
                    Text = "Please get in touch using one of the methods below. We respond to most messages within 24 hours - when using email please check your spam/junk folder.",
                    TextColor = Microsoft.Maui.Graphics.Color.FromArgb("#ffffff"),
                    Padding = 20,
                };

                if (boolBugReport) { lblMessage.Text = "Please report your bug using one of the methods below. We respond to most messages within 24 hours - when using email please check your spam/junk folder."; }

                //Cancel Button
                Button btnCancel = new Button();
                // All four popup buttons share one style: a fully transparent background (alpha
                // 00), gold text, padding 5 and centered placement.
                btnCancel.Text = "CANCEL";
                btnCancel.BackgroundColor = Microsoft.Maui.Graphics.Color.FromArgb("#00ffffff");
                btnCancel.TextColor = Microsoft.Maui.Graphics.Color.FromArgb("#ffe5a312");//Gold;
                btnCancel.Padding = 5;
                btnCancel.HorizontalOptions = LayoutOptions.Center;
                btnCancel.BorderColor = Microsoft.Maui.Graphics.Color.FromArgb("00ffffff");
                btnCancel.Clicked += (sender, e) =>
                {
                    // Tapping outside the popup is turned off further down, so this button and the
                    // three contact buttons are the only ways to close it.
                    popupFeedback.Close();
                };

                Button btnFeedbackFB = new Button();
                btnFeedbackFB.Text = "MESSAGE US VIA FACEBOOK";
                btnFeedbackFB.BackgroundColor = Microsoft.Maui.Graphics.Color.FromArgb("#00e5a312");
                btnFeedbackFB.TextColor = Microsoft.Maui.Graphics.Color.FromArgb("#ffe5a312");//Gold;
                btnFeedbackFB.Padding = 5;
                btnFeedbackFB.HorizontalOptions = LayoutOptions.Center;
                btnFeedbackFB.BorderColor = Microsoft.Maui.Graphics.Color.FromArgb("00ffffff");
                btnFeedbackFB.Clicked += async (sender, e) =>
                {
                    // The popup closes only after OpenAsync has completed, so it stays on screen
                    // while the external link is launched.
                    await Launcher.OpenAsync("https://m.me/SolneDexSoftware");
                    popupFeedback.Close();
                };

                Button btnFeedbackInsta = new Button();
                btnFeedbackInsta.Text = "MESSAGE US VIA INSTAGRAM";
                btnFeedbackInsta.BackgroundColor = Microsoft.Maui.Graphics.Color.FromArgb("#00ffffff");
                btnFeedbackInsta.TextColor = Microsoft.Maui.Graphics.Color.FromArgb("#ffe5a312");//Gold;
                btnFeedbackInsta.Padding = 5;
                btnFeedbackInsta.HorizontalOptions = LayoutOptions.Center;
                btnFeedbackInsta.BorderColor = Microsoft.Maui.Graphics.Color.FromArgb("00ffffff");
                btnFeedbackInsta.Clicked += async (sender, e) =>
                {
                    // This works the same way as the previous button, with a different messaging
                    // link.
                    await Launcher.OpenAsync("https://ig.me/m/solnedex_software");
                    popupFeedback.Close();
                };

                Button btnFeedbackEmail = new Button();
                btnFeedbackEmail.Text = "CONTACT US VIA EMAIL";
                btnFeedbackEmail.BackgroundColor = Microsoft.Maui.Graphics.Color.FromArgb("#00ffffff");
                btnFeedbackEmail.TextColor = Microsoft.Maui.Graphics.Color.FromArgb("#ffe5a312");//Gold;
                btnFeedbackEmail.Padding = 5;
                btnFeedbackEmail.HorizontalOptions = LayoutOptions.Center;
                btnFeedbackEmail.BorderColor = Microsoft.Maui.Graphics.Color.FromArgb("00ffffff");
                btnFeedbackEmail.Clicked += async (sender, e) =>
                {
                    // The email template is picked by priority: a bug report wins over a bonus
                    // claim, and plain feedback is the fallback. For example, SendFeedback(false,
                    // true, x) gives the bonus subject with x in the body, while
                    // SendFeedback(true, true, x) still gives the bug template and ignores x.
                    string recipient = "support@solnedex.com.au";
                    if (!boolBugReport)
                    {
                        if (boolBonus)
                        {
                            string subject = "PMG Bonus Points";
                            // strCurrentVersion is appended so the recipient can see which app
                            // version the message came from.
                            string body = " Bonus Points Claim for " + strBonusText + " in 'Psychic Mini Games' on Android " + GlobalVariables.strCurrentVersion + ": ";
                            await Launcher.OpenAsync($"mailto:{recipient}?subject={subject}&body={body}");
                        }
                        else
                        {
                            string subject = "PMG Feedback";
                            string body = "Feedback for 'Psychic Mini Games' on Android " + GlobalVariables.strCurrentVersion + ": ";
                            await Launcher.OpenAsync($"mailto:{recipient}?subject={subject}&body={body}");
                        }
                    }
                    else
                    {
                        string subject = "PMG Bug Feedback";
                        // The bug body holds empty prompts for the description, the steps and the
                        // device type, set apart from the header line by two line breaks.
                        string body = "Bug Report for 'Psychic Mini Games' on Android " + GlobalVariables.strCurrentVersion + ": \n\nDescription of bug: Steps to reproduce: My device type (e.g. Samsung Galaxy s10):";

                        await Launcher.OpenAsync($"mailto:{recipient}?subject={subject}&body={body}");
                    }

                    // The popup closes whichever email template was used, once the mail launch has
                    // been awaited.
                    popupFeedback.Close();
                };

                // Children stack in this order: title, message, the three contact buttons, then
                // Cancel last. WidthRequest divides the display's pixel width by Density to get
                // device-independent units, then takes 80%. For example, 1080 px at density 2.625
                // gives about 411 units, so the popup asks for about 329.
                StackLayout stackFeedback = new StackLayout
                {
                    Children = { lblTitle, lblMessage, btnFeedbackFB, btnFeedbackInsta, btnFeedbackEmail, btnCancel }
                    , BackgroundColor = Microsoft.Maui.Graphics.Color.FromArgb("#ff272f44")
                    , WidthRequest = ((DeviceDisplay.MainDisplayInfo.Width  / DeviceDisplay.MainDisplayInfo.Density)*0.8)
                };

                // With outside taps disabled, only one of the popup's own buttons can close it.
                popupFeedback.CanBeDismissedByTappingOutsideOfPopup = false;

                popupFeedback.Content = stackFeedback;

                // Awaiting ShowPopupAsync keeps this method suspended until the popup is closed.
                await this.ShowPopupAsync(popupFeedback);
            }
            catch (Exception e)
            {
                //Show error
                ShowAlert("Error", "Please check your internet conenction and try again later.");
            }
        } 
        
        // ---------- |Event Handlers| ----------


        //Options
        private async void BtnOptions_Clicked(object sender, EventArgs e)
        {
            // The tracking permission request runs on every tap, before the boolButtonsEnabled
            // check, so it happens even while the other options work is being skipped.
            sharedAdService.RequestTrackingPermission();
            //================================================================
            if (boolButtonsEnabled)
            {
                //Update button activity
                btnOptionRestore.IsVisible = false;
                // The restore button, its text and its image are hidden every time Options opens.
                tboxRestorePurchases.IsVisible = false;
                imgRestorePurchases.IsVisible = false;

                //Animate in
                CentralLayoutOutAnim();

                // The central layout animates out first, then the options layout fades in from the
                // left. The leaderboard, intuition points and game selection screens use the same
                // pair of calls.
                LayoutFadeInLeft(layoutOptions);

                //Update back button
                btnBack.IsVisible = true;


                // Both sounds play only when sound is on.
                if (GlobalVariables.boolSoundOn)
                {
                    PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
                    PlaySound(GlobalVariables.mediaBackSound, 1.0f);
                }

                //Update upgrade button
                if (GlobalVariables.boolRemoveAds == false)
                {
                    // While ads are active, the upgrade button shows the store price of the
                    // remove-ads product. If the price lookup throws, the text falls back to the
                    // fixed label.
                    try
                    {
                        Billing objBilling = new Billing();
                        btnOptionRemoveAds.Text = await objBilling.PurchaseGetPrice("pmg_remove_ads");
                    }
                    catch
                    {
                        btnOptionRemoveAds.Text = "Upgrade"; //Default
                    }
                }
                else
                {
                    //Update button text
                    btnOptionRemoveAds.Text = "Donate";
                    // After the upgrade, the same button is relabelled for donations, matching
                    // BtnUpgrade_Clicked, which sends ad-free users to the donation page.
                    tboxRemoveAds.Text = "Donate via our website to support our apps!";
                }


                //Update toggle display
                //Sound
                if (GlobalVariables.boolSoundOn) { toggleSound.Text = "On"; } else { toggleSound.Text = "Off"; }

                //Vibration
                if (GlobalVariables.boolVibrationOn) { toggleVibration.Text = "On"; } else { toggleVibration.Text = "Off"; }

                //Music
                string strMusicOption = "Epic";
                // The music label follows a precedence. boolMusicOn false shows Off even when
                // boolSoundtrackCalm is true. Otherwise the label is Calm, or the default Epic.
                if (GlobalVariables.boolSoundtrackCalm) { strMusicOption = "Calm"; }
                if (GlobalVariables.boolMusicOn == false) { strMusicOption = "Off"; }

                toggleMusic.Text = strMusicOption;
            }
        }

        /// <summary>
        /// Opens the leaderboard on page 0, the monthly list. The previous and next handlers switch
        /// between this page and page 1. Unlike Options, this handler is not gated by
        /// boolButtonsEnabled.
        /// </summary>
        private void BtnLeaderboard_Clicked(object sender, EventArgs e)
        {
            //Animate in
            CentralLayoutOutAnim();

            LayoutFadeInLeft(layoutLeaderboards);

            //Update back button
            btnBack.IsVisible = true;
            //================================================================
            intLeaderboardPage = 0;

            // intLeaderboardPage is reset before the fetch, so paging always starts from the
            // monthly page.
            FetchLeaderboard();

            if (GlobalVariables.boolSoundOn)
            {
                PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
                PlaySound(GlobalVariables.mediaBackSound, 1.0f);
            }
        }

        /// <summary>
        /// Opens the intuition points screen and asks for notification permission. It then logs and
        /// calls CallRewarded in that order.
        /// </summary>
        private void BtnIntuitionPoints_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            PlaySound(GlobalVariables.mediaBackSound, 1.0f);
            //Animate in
            CentralLayoutOutAnim();

            LayoutFadeInLeft(layoutIntuitionPoints);

            //Update back button
            btnBack.IsVisible = true;

            RequestNotificationPermission();
            GlobalVariables.Log("BtnIntuitionPoints clicked. Calling rewarded...");
            CallRewarded();
        }

        /// <summary>
        /// Entry to game selection depends on connectivity and the ad-free flag. Online, it always
        /// proceeds. Offline with ads active, it only shows the warning. Offline and ad-free, it
        /// shows the warning and then proceeds.
        /// </summary>
        private void BtnStart_Clicked(object sender, EventArgs e)
        {
            if(GlobalVariables.boolOnline)
            {
                PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
                PlaySound(GlobalVariables.mediaBackSound, 1.0f);

                //Reset game choice to first game
                intGameSelection = 0;
                // intGameSelection is reset to 0 before UpdateGameChoice, so the list always opens
                // at the first game, and the previous arrow is dimmed to match.
                UpdateGameChoice(false);

                //Disable previous button
                btnGamePrevious.Opacity = 0.5;

                //Animate in
                CentralLayoutOutAnim();

                // LBInitial is called only on the online path; the offline ad-free branch below
                // does not call it.
                LBInitial(false);

                LayoutFadeInLeft(layoutGameSelection);

                //Update back button
                btnBack.IsVisible = true;

                RequestNotificationPermission();
            }
            else
            {
                if(GlobalVariables.boolRemoveAds == false)
                {
                    //Not allowed to play without internet - ads are active.
                    OfflineWarning();
                }
                else
                {
                    // Here the warning is only a notice, and the same setup as the online branch
                    // follows.
                    OfflineWarning();
                    PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
                    PlaySound(GlobalVariables.mediaBackSound, 1.0f);

                    //Reset game choice to first game
                    intGameSelection = 0;
                    UpdateGameChoice(false);

                    //Disable previous button
                    btnGamePrevious.Opacity = 0.5;

                    //Animate in
                    CentralLayoutOutAnim();

                    LayoutFadeInLeft(layoutGameSelection);

                    //Update back button
                    btnBack.IsVisible = true;

                    RequestNotificationPermission();
                }
            }
        }

        #region "Intuition Points Overview"

        /// <summary>
        /// A hidden balance check triggered by repeated taps. It shares intBonusAdminCounter with
        /// BtnSetBonus, which uses a threshold of 20, and BtnViewBonuses resets the counter.
        /// </summary>
        private void BtnScoreChecker_Clicked(object sender, EventArgs e)
        {
            intBonusAdminCounter = intBonusAdminCounter + 1;

            // When the counter reaches 8, the check runs and the counter resets. Taps counted by
            // BtnSetBonus also add toward this threshold.
            if (intBonusAdminCounter >= 8)
            {
                bool boolAnomalyDetected = false;
                intBonusAdminCounter = 0;
                // Earned points are the sum of element 1 of the six stats arrays, and spent points
                // are subtracted to give the expected balance. For example, earned 12000 and spent
                // 5000 give 7000.
                int intAccruedPoints = GlobalVariables.statsVoyance[1] + GlobalVariables.statsSentience[1] + GlobalVariables.statsScence[1] + GlobalVariables.statsRemote[1] + GlobalVariables.statsCognizance[1] + GlobalVariables.statsManifest[1];
                int intRevisedPoints = intAccruedPoints - GlobalVariables.intSpentPoints;

                string strMessage2 = "Earned points: " + intAccruedPoints + Environment.NewLine;
                strMessage2 = strMessage2 + "Spent points: " + GlobalVariables.intSpentPoints + Environment.NewLine;
                strMessage2 = strMessage2 + Environment.NewLine;

                // Only a displayed balance below the expected one counts as an anomaly. Continuing
                // the example, a displayed 6500 triggers the offer to correct to 7000, while 7000
                // or 8000 gets the matching message.
                if (GlobalVariables.intPoints < intRevisedPoints) { boolAnomalyDetected = true; }

                //Display info
                if (boolAnomalyDetected == false)
                {
                    ShowAlert("Points Balance Check", strMessage2 + "Your displayed IP matches your total point history minus point expenditure. The value displayed is correct.");
                }
                else
                {
                    string strMessage = "Points Balance Check";
                    string strMessage3 = strMessage2 + "Your IP displayed is " + GlobalVariables.intPoints + ". However your total point history minus point expenditure is " + intRevisedPoints + ". Do you want to correct your displayed IP to this value?";
                    // The popup receives this page and the button texts. Only the Yes button gets
                    // a handler here, so Cancel changes nothing.
                    var objOptions = new CustomPopup(this, strMessage, strMessage3, "Yes", "Cancel", "");
                    objOptions.btnPositive.Clicked += (b, n) =>
                    {
                        //Update variables
                        sharedDataService.SaveInt("Scores", "TotalPoints", intRevisedPoints);
                        // The corrected value is saved under Scores/TotalPoints, then the
                        // in-memory total and the on-screen display are updated, so the stored and
                        // shown balances agree.
                        GlobalVariables.intPoints = intRevisedPoints;
                        UpdateIPDisplay();

                        //Show info
                        ShowAlert("Update Successful", "Your IP balance has been corrected.");
                    };
                }
            }
        }

        #endregion

        #region "Options"

        //On Clicks
        private void BtnToggleMusic_Clicked(object sender, EventArgs e)
        {
            // Cycles the music setting Off, then Calm, then Epic, then back to Off. From Epic, the
            // music stops and boolMusicOn turns false. From Calm, the track is stopped and
            // restarted with boolSoundtrackCalm false. From Off, both flags are set true before
            // the music starts.
            if(boolButtonsEnabled)
            {
                PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
                PlaySound(GlobalVariables.mediaBackSound, 1.0f);

                if (GlobalVariables.boolMusicOn)
                {
                    if (GlobalVariables.boolSoundtrackCalm == false)
                    {
                        GlobalVariables.boolMusicOn = false;

                        //Stop the music entirely
                        sharedDataService.StopBGMusic();

                        toggleMusic.Text = "OFF";
                    }
                    else
                    {
                        // StopBGMusic runs before InitBGMusic, so the calm track is halted before
                        // the music is started again with the new flag.
                        GlobalVariables.boolSoundtrackCalm = false;

                        //Stop the music entirely
                        sharedDataService.StopBGMusic();

                        sharedDataService.InitBGMusic(false); //Not lobby music

                        toggleMusic.Text = "EPIC";
                    }
                }
                else
                {
                    GlobalVariables.boolMusicOn = true;
                    GlobalVariables.boolSoundtrackCalm = true;

                    sharedDataService.InitBGMusic(false); //Not lobby music

                    toggleMusic.Text = "CALM";
                }

                // The options are saved after every change that passes the boolButtonsEnabled
                // check.
                SaveOptions();
            }
        }

        private void BtnToggleSound_Clicked(object sender, EventArgs e)
        {
            //Change option if buttons are enabled
            if(boolButtonsEnabled)
            {
                // The flag flips and is saved only when buttons are enabled, but the click sounds
                // below play on every tap. This handler changes no label text.
                GlobalVariables.boolSoundOn = !GlobalVariables.boolSoundOn;

                SaveOptions();
            }

            //Play audio
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            PlaySound(GlobalVariables.mediaBackSound, 1.0f);
        }

        private void BtnToggleVib_Clicked(object sender, EventArgs e)
        {
            //Change option if buttons are enabled
            if (boolButtonsEnabled)
            {
                // This follows the sound toggle: it flips and saves only when enabled, and plays
                // sounds on every tap.
                GlobalVariables.boolVibrationOn = !GlobalVariables.boolVibrationOn;

                SaveOptions();
            }

            //Play audio
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            PlaySound(GlobalVariables.mediaBackSound, 1.0f);
        }

        private void BtnChangeName_Clicked(object sender, EventArgs e)
        {
            if(boolButtonsEnabled)
            {
                // The note is set before AskName, telling the player that a new name reaches the
                // leaderboard only after the next game.
                tboxNameSubMessage.Text = "Name changes will be applied to the leaderboard after your next game.";
                AskName();

                if(GlobalVariables.boolSoundOn)
                {
                    PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
                }
            }
        }

        private void BtnFeedback_Clicked(object sender, EventArgs e)
        {
            // These flags select the general contact version: not a bug report, no bonus claim,
            // empty bonus text. SendFeedback is async void, so the click sound plays without
            // waiting for the popup to close.
            SendFeedback(false, false, "");

            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
        }

        private void BtnReportBug_Clicked(object sender, EventArgs e)
        {
            // Passing true selects the bug report title, message and email template.
            SendFeedback(true, false, "");

            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
        }

        private void BtnResetScores_Clicked(object sender, EventArgs e)
        {
            // ResetScores is called before the click sound plays.
            ResetScores();

            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
        }

        private async void BtnGetAYP_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            // Opens another app's store listing through the market URI scheme. The click sound
            // plays before the launch.
            var uri = new Uri("market://details?id=com.solnedex.areyoupsychic");
            await Launcher.OpenAsync(uri);
        }

        private async void BtnGetRR_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            var uri = new Uri("market://details?id=com.solnedex.ricerace");
            await Launcher.OpenAsync(uri);
        }

        private async void Btn5Stars_Clicked(object sender, EventArgs e)
        {
            //Takes user directly to android app's Play Store page
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            var uri = new Uri("market://details?id=com.solnedex.psychicminigames");
            await Launcher.OpenAsync(uri);
        }

        private void BtnUpgrade_Clicked(object sender, EventArgs e)
        {
            // One button serves two purposes: while ads are active it starts the ad-free upgrade,
            // and after the upgrade it opens the donation page.
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);

            if(GlobalVariables.boolRemoveAds == false)
            {
                UpgradeAdFree();
            }
            else
            {
                //Donation page
                VisitDonatePage();
            }
        }

        private async void BtnRestore_Clicked(object sender, EventArgs e)
        {
            //Purchase restoration
            Billing objBilling = new Billing();
            // The ad-free flag is replaced by the result of the purchase check, so a false result
            // also sets it to false before the message is chosen.
            GlobalVariables.boolRemoveAds = await objBilling.PurchaseCheckAdFreePurchased(); //Asynchronous

            if (GlobalVariables.boolRemoveAds == true)
            {
                //remove ads and save state
                RemoveAds();

                //log success
                sharedDataService.Log("Ad free - IAP");
            }

            //Display results
            string strMessage = "No previous restorable purchases found.";

            // The message reflects the flag after the check, not whether anything changed. An
            // already upgraded user whose check succeeds sees the restored text again.
            if (GlobalVariables.boolRemoveAds) { strMessage = "Gold Status upgrade restored"; }

            ShowAlert("Restore Result:", strMessage);
        }

        #endregion

        #region "Leaderboard"

        //Leaderboard
        private async void BtnLBPrevious_Clicked(object sender, EventArgs e)
        {
            // Acts only on page 1, the all-time list. On page 0 the tap does nothing, and the 0.5
            // opacity marks that direction as unavailable.
            if (intLeaderboardPage == 1)
            {
                //Sound and update counter
                PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
                PlaySound(GlobalVariables.mediaBackSound, 1.0f);
                intLeaderboardPage = 0;

                //Disable / enable buttons
                btnLBPrevious.Opacity = 0.5;
                btnLBNext.Opacity = 1;

                //Fade out existing list then update list after delay
                layoutLeaderboardStack.TranslationX = 0;
                // TranslateTo is not awaited, so the 50-unit slide and the fade run together over
                // the same 500 ms. Awaiting FadeTo holds the text swap until the list is
                // invisible.
                layoutLeaderboardStack.TranslateTo(50, 0, 500, Easing.SinOut);
                await layoutLeaderboardStack.FadeTo(0, 500, Easing.SinIn);

                // The text is swapped while the list is hidden, then it fades in from the right,
                // the side opposite to the next handler.
                layoutLeaderboardStack.IsVisible = false;
                tboxLeaderboardSubtitle.Text = "Monthly Top Scores";
                tboxLB1.Text = GlobalVariables.strLBMonthly1;
                tboxLB2.Text = GlobalVariables.strLBMonthly2;

                LayoutFadeInRight(layoutLeaderboardStack);
            }
        }

        private async void BtnLBNext_Clicked(object sender, EventArgs e)
        {
            // Mirrors the previous handler: it moves from page 0 to page 1, slides the list left
            // by 50 units and shows the all-time lines.
            if (intLeaderboardPage == 0)
            {
                //Sound and update counter
                PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
                PlaySound(GlobalVariables.mediaBackSound, 1.0f);
                intLeaderboardPage = 1;

                //Disable / enable buttons
                btnLBPrevious.Opacity = 1;
                btnLBNext.Opacity = 0.5;

                //Fade out existing list then update list after delay
                layoutLeaderboardStack.TranslationX = 0;
                layoutLeaderboardStack.TranslateTo(-50, 0, 500, Easing.SinOut);
                await layoutLeaderboardStack.FadeTo(0, 500, Easing.SinIn);

                layoutLeaderboardStack.IsVisible = false;
                tboxLeaderboardSubtitle.Text = "All-Time Top Scores";
                tboxLB1.Text = GlobalVariables.strLBAllTime1;
                tboxLB2.Text = GlobalVariables.strLBAllTime2;

                LayoutFadeInLeft(layoutLeaderboardStack);
            }
        }

        #endregion
        
        #region "Get Intuition Points"

        //Rewarded video
        private void BtnRewarded_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            // ShowRewarded is called without the online check that the bonus handlers below use.
            ShowRewarded();
        }

        //Participate in social media
        private void BtnBonusSocial_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            // Every bonus and purchase handler in this region follows one pattern: a click sound,
            // then the action only when GlobalVariables.boolOnline is true, otherwise a failure
            // popup with the same message.
            if(GlobalVariables.boolOnline)
            {
                BonusSocial();
            }
            else
            {
                BonusPopupResult("Internet connection is required!", false);
            }
        }

        //Rate and review
        private void BtnBonusRR_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            if (GlobalVariables.boolOnline)
            {
                BonusRR();
            }
            else
            {
                BonusPopupResult("Internet connection is required!", false);
            }
        }

        //YouTube submission
        private void BtnBonusYouTube_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            if (GlobalVariables.boolOnline)
            {
                BonusYouTube();
            }
            else
            {
                BonusPopupResult("Internet connection is required!", false);
            }
        }

        //Upgrade reminder
        private void BtnBonusGetUpgrade_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            if (GlobalVariables.boolOnline)
            {
                // This is the same upgrade call as the Options upgrade button, but behind the
                // online check.
                UpgradeAdFree();
            }
            else
            {
                BonusPopupResult("Internet connection is required!", false);
            }
        }

        //Redeem Code
        private async void BtnRedeemCode_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            if (GlobalVariables.boolOnline)
            {
                // This is the only handler in the region that awaits its action before returning.
                await BonusRedeemCodeAsync();
            }
            else
            {
                BonusPopupResult("Internet connection is required!", false);
            }
        }

        //Check out
        private void BtnPurchase10K_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            if (GlobalVariables.boolOnline)
            {
                PurchaseBonusPoints10k();
            }
            else
            {
                BonusPopupResult("Internet connection is required!", false);
            }
        }

        private void BtnPurchase50K_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            if (GlobalVariables.boolOnline)
            {
                PurchaseBonusPoints50k();
            }
            else
            {
                BonusPopupResult("Internet connection is required!", false);
            }
        }

        private void BtnPurchase100K_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            if (GlobalVariables.boolOnline)
            {
                PurchaseBonusPoints100k();
            }
            else
            {
                BonusPopupResult("Internet connection is required!", false);
            }
        }

        //Admin
        private void BtnSetBonus_Clicked(object sender, EventArgs e)
        {
            // Taps counted here add to the same counter as the balance check. At 20, the admin
            // popup opens and the counter goes back to 0, so another twenty taps are needed.
            intBonusAdminCounter = intBonusAdminCounter + 1;

            if (intBonusAdminCounter >= 20)
            {
                intBonusAdminCounter = 0;

                //Show admin popup
                AdminSetBonusPopup();
            }
        }

        #endregion

        #region "Store"

        //================================================================================
        // BUTTON CLICKS
        //================================================================================

        private void BtnBuyTimeTurnerPoints_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            // Each charm bought with points passes the same 5000 to RedeemCharm, with a distinct
            // index (0, 1 or 2) and its display name.
            RedeemCharm(5000, 0, "Time-Turner");
        }

        private void BtnBuyTimeTurnerCash_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            // The cash purchase methods in this region are called without await, so each handler
            // returns at once.
            PurchaseTimeTurnersAsync();
        }

        private void BtnBuy5050Points_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            RedeemCharm(5000, 1, "Guidance");
        }

        private void BtnBuy5050Cash_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            Purchase5050Async();
        }

        private void BtnBuyDoublePoints_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            RedeemCharm(5000, 2, "Abundance");
        }

        private void BtnBuyDoubleCash_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            PurchaseDoublePointsAsync();
        }

        private void BtnBuyAllCharmsCash_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            PurchaseTopUpAllCharms();
        }

        private void BtnBuyAllCharmsPoints_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            RedeemTopUpAllCharms();
        }

        //Bonuses
        private void BtnBuyFoodbank_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            // Each charity redemption passes its amount, an index from 0 to 3, and its display
            // text. The amounts are 200000, 150000, 150000 and 50000.
            RedeemCharity(200000, 0, "Foodbank"); 
        }

        private void BtnBuyTree_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            RedeemCharity(150000, 1, "plant a tree");
        }

        private void BtnBuyOffset_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            RedeemCharity(150000, 2, "offset 100kg/220lbs of carbon");
        }

        private void BtnBuyVaccine_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            RedeemCharity(50000, 3, "vaccinate a child");
        }

        #endregion

        #region "Star Screens"

        //View Challenges
        private void BtnViewChallenges_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            PlaySound(GlobalVariables.mediaBackSound, 1.0f);
            // Loading runs before the layout swap, so the challenges layout is filled when it
            // fades in.
            LoadChallenges();

            LayoutFadeOutLeft(layoutIntuitionPoints);
            LayoutFadeInLeft(layoutChallenges);
        }

        //View Bonuses
        private async void BtnViewBonuses_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            PlaySound(GlobalVariables.mediaBackSound, 1.0f);
            LoadBonuses();

            LayoutFadeOutLeft(layoutIntuitionPoints);
            LayoutFadeInLeft(layoutBonus);

            Console.WriteLine("BtnViewBonuses - connect billing");

            //Pricing items update
            Billing objBilling = new Billing();
            Console.WriteLine("Get bonus prices");

            // Each price is fetched in its own try, so one failed lookup does not stop the others.
            // A failure leaves that button with fixed USD text. The admin tap counter is reset
            // only after all three lookups.
            try
            {
                btnPurchase10k.Text = await objBilling.PurchaseGetPrice("pmg_bonus_10k");
            }
            catch
            {
                //Set default value
                btnPurchase10k.Text = "USD$2.99";
            }

            try
            {
                btnPurchase50k.Text = await objBilling.PurchaseGetPrice("pmg_bonus_50k");
            }
            catch
            {
                //Set default value
                btnPurchase50k.Text = "USD$5.99";
            }
            try
            {
                btnPurchase100k.Text = await objBilling.PurchaseGetPrice("pmg_bonus_100k");
            }
            catch
            {
                //Set default value
                btnPurchase100k.Text = "USD$9.99";
            }

            //Actions
            intBonusAdminCounter = 0;
        }

        //View Store
        private async void BtnViewStore_Clicked(object sender, EventArgs e)
        {
            PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
            PlaySound(GlobalVariables.mediaBackSound, 1.0f);
            LoadCharmNumbers();

            LayoutFadeOutLeft(layoutIntuitionPoints);
            LayoutFadeInLeft(layoutStore);

            //Update purchase buttons
            Billing objBilling = new Billing();
            // The single-charm price is fetched once and reused on all three cash buttons with a
            // "5 for" prefix. The all-charms price goes on its own button. These two lookups have
            // no fallback text.
            string strPayment1 = await objBilling.PurchaseGetPrice("pmg_single_charm");
            btnBuyTimeTurnerCash.Text = "5 for " + strPayment1;
            btnBuy5050Cash.Text = "5 for " + strPayment1;
            btnBuyDoubleCash.Text = "5 for " + strPayment1;

            string strPayment2 = await objBilling.PurchaseGetPrice("pmg_all_charms");
            btnBuyAllCharmsCash.Text = strPayment2;
        }

        #endregion

        #region "Game Selection"

        private void BtnChooseGame_Clicked(object sender, EventArgs e)
        {
            if(boolButtonsEnabled)
            {
                // Setting boolButtonsEnabled to false makes every gated handler in this file
                // ignore taps until the flag is set back to true. That includes Options, the
                // music, sound and vibration toggles, the name change and this handler.
                boolButtonsEnabled = false;
                LayoutFadeOutLeft(layoutGameSelection);

                //Turn off back button
                progressLoading.IsVisible = true;
                btnBack.IsVisible = false;
                // The loading indicator is shown and the back button hidden before the
                // interstitial is requested.
                ShowInterstitial();

                if (GlobalVariables.boolSoundOn)
                {
                    PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
                    PlaySound(GlobalVariables.mediaBackSound, 1.0f);
                }
            }
        }

        private void BtnGamePrevious_Clicked(object sender, EventArgs e)
        {
            // Previous passes true as the animation direction, and Next passes false.
            bool boolAnimForward = true;

            //Button click and audio
            if (GlobalVariables.boolSoundOn)
            {
                if (intGameSelection > 0)
                {
                    PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
                    PlaySound(GlobalVariables.mediaBackSound, 1.0f);
                }
            }

            //Button function
            if (intGameSelection > 0) 
            {
                // The selection never goes below 0. At 0 the tap only refreshes the arrow opacity.
                intGameSelection = intGameSelection - 1;
                UpdateGameChoice(boolAnimForward);
            }

            //Button status
            if (intGameSelection == 0)
            {
                // At the first game the previous arrow is dimmed to 0.5. Otherwise both arrows
                // return to 0.9, which also restores the next arrow after leaving index 5.
                btnGamePrevious.Opacity = 0.5;
            }
            else
            {
                btnGamePrevious.Opacity = 0.9f;
                btnGameNext.Opacity = 0.9f;
            }
        }

        private void BtnGameNext_Clicked(object sender, EventArgs e)
        {
            bool boolAnimForward = false;

            //Button click and audio
            if (GlobalVariables.boolSoundOn)
            {
                //Disable when max reached
                if (intGameSelection < 5)
                {
                    PlaySound(GlobalVariables.mediaButtonClick, 0.2f);
                    PlaySound(GlobalVariables.mediaBackSound, 1.0f);
                }
            }

            //Button function
            if (intGameSelection < 5)
            {
                // The upper bound of 5 gives six games, indices 0 to 5. For example, from 4 a tap
                // moves to 5 and dims the next arrow, and a further tap at 5 changes nothing.
                intGameSelection = intGameSelection + 1;
                UpdateGameChoice(boolAnimForward);
            }

            //Button status
            if (intGameSelection == 5)
            {
                btnGameNext.Opacity = 0.5;
            }
            else
            {
                btnGameNext.Opacity = 0.9f;
                btnGamePrevious.Opacity = 0.9f;
            }
        }

        #endregion
    }
}
