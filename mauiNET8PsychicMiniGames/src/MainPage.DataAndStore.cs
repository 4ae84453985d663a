/*
 * Loads saved options, scores, charm counts, bonus flags and identity from sharedDataService into
 * the shared GlobalVariables state, and shows them in the page's controls. It also runs the store:
 * paid purchases through Billing, and point redemptions confirmed through CustomPopup dialogs.
 * Charm changes follow one order: change GlobalVariables.intCharms, persist with SaveCharms, then
 * refresh the labels with LoadCharmNumbers. Each paid purchase hides layoutPurchaseLoading whether
 * or not Billing reports success. Charity donations collect an optional handle before recording
 * the donation and spending the points, and ExceptionCatcher shows a blocking error dialog that
 * either opens a mail report or exits the app.
 */
using Microsoft.Maui.Graphics;
using CommunityToolkit.Maui.Views;
using System.Globalization;
using Microsoft.Maui.Devices;
using System;
using System.Threading.Tasks;

namespace mauiNET8PsychicMiniGames;

public partial class MainPage : ContentPage
{
    /// <summary>
    /// Reads the three claimed-bonus flags from the "Challenges" group, shows the current
    /// multiplier, and greys out buttons for bonuses already claimed. The multiplier shown is the
    /// one LoadData computes from the day streak, so this reflects the streak only after LoadData
    /// has set GlobalVariables.dblMultiplier.
    /// </summary>
    private void LoadBonuses()
    {
        Console.WriteLine("Load bonuses start...");
        // A default of false means a fresh install treats every bonus as unclaimed.
        GlobalVariables.boolBO_RR = sharedDataService.GetBoolean("Challenges", "BonusRR1000", false);
        GlobalVariables.boolBO_Social = sharedDataService.GetBoolean("Challenges", "BonusInsta", false);
        GlobalVariables.boolBO_YT = sharedDataService.GetBoolean("Challenges", "BonusYouTube", false);

        Console.WriteLine("Set bonus day UI");
        // On a double points day only the displayed value is doubled, and the stored dblMultiplier
        // is left as it is. For example, a 1.5 multiplier shows as "3x".
        if (GlobalVariables.boolDoublePointsDay)
        {
            // InvariantCulture keeps the decimal point, so 1.3 shows as "1.3x" rather than "1,3x"
            // in comma-decimal locales.
            tboxCurrentMultiplier.Text = (GlobalVariables.dblMultiplier * 2).ToString(CultureInfo.InvariantCulture) + "x";
        }
        else
        {
            tboxCurrentMultiplier.Text = GlobalVariables.dblMultiplier.ToString(CultureInfo.InvariantCulture) + "x";
        }

        Console.WriteLine("Disable buttons");
        // A claimed bonus is disabled and drawn at half opacity so it can't be claimed twice. This
        // method only disables buttons and never re-enables them.
        if (GlobalVariables.boolBO_RR)
        {
            btnBonusRR.Opacity = 0.5;
            btnBonusRR.IsEnabled = false;
        }
        if (GlobalVariables.boolBO_Social)
        {
            btnBonusSocials.Opacity = 0.5;
            btnBonusSocials.IsEnabled = false;
        }
        if (GlobalVariables.boolBO_YT)
        {
            btnBonusYouTube.Opacity = 0.5;
            btnBonusYouTube.IsEnabled = false;
        }
        // Once the ad-free upgrade is owned, its bonus button is disabled the same way.
        if (GlobalVariables.boolRemoveAds == true)
        {
            btnBonusGetUpgrade.IsEnabled = false;
            btnBonusGetUpgrade.Opacity = 0.5;
        }
    }

    /// <summary>
    /// Each label shows the count of one charm against the cap of 5. Index 0 is the Time-Turner,
    /// index 1 is Guidance and index 2 is Abundance, matching the store methods below.
    /// </summary>
    private void LoadCharmNumbers()
    {
        //Time-Turners
        tboxTimeturnerTitle.Text = "TIMETURNER (" + GlobalVariables.intCharms[0].ToString() + "/5)";
        tboxGuidanceTitle.Text = "GUIDANCE (" + GlobalVariables.intCharms[1].ToString() + "/5)";
        tboxAbundanceTitle.Text = "ABUNDANCE (" + GlobalVariables.intCharms[2].ToString() + "/5)";
    }

    /// <summary>
    /// Writes false for all three bonus keys, then reloads so the GlobalVariables flags match
    /// storage again.
    /// </summary>
    private void ResetBonuses()
    {
        //reset bonus values
        //reload bonuses
        sharedDataService.SaveBool("Challenges", "BonusRR1000", false);
        sharedDataService.SaveBool("Challenges", "BonusInsta", false);
        sharedDataService.SaveBool("Challenges", "BonusYouTube", false);
        LoadBonuses();
    }

    private void UpdateCBox(CheckBox c, bool b)
    {
        c.IsChecked = b;
    }

    /// <summary>
    /// "n0" adds group separators and drops decimals, so 1234567 shows as "1,234,567". If
    /// formatting throws, the plain ToString value is shown instead and the error is written to the
    /// console.
    /// </summary>
    private void UpdateIPDisplay()
    {
        try
        {
            tboxIntuitionPoints.Text = " Intuition Points: " + GlobalVariables.intPoints.ToString("n0", CultureInfo.InvariantCulture) + " ";
        }
        catch (Exception e)
        {
            tboxIntuitionPoints.Text = " Intuition Points: " + GlobalVariables.intPoints.ToString() + " ";
            Console.WriteLine("UpdateIPDisplay error: " + e);
        }
    }
    /// <summary>
    /// This is async void, so callers can't await it. Everything after the billing check runs after
    /// LoadData has already returned to its caller, and that includes the scores, identity,
    /// multiplier and charms.
    /// </summary>
    private async void LoadData()
    {
        Console.WriteLine("Loading data begins...");
        Console.WriteLine("getting music/sound options");
        //music/sound options
        GlobalVariables.boolMusicOn = sharedDataService.GetBoolean("Options", "MusicOn", true);
        GlobalVariables.boolSoundtrackCalm = sharedDataService.GetBoolean("Options", "MusicCalm", true);
        GlobalVariables.boolSoundOn = sharedDataService.GetBoolean("Options", "SoundOn", true);
        GlobalVariables.boolVibrationOn = sharedDataService.GetBoolean("Options", "VibrateOn", true);
        GlobalVariables.boolAskedNotificationPermission = sharedDataService.GetBoolean("Options", "AskNotifications", false);

        System.Console.WriteLine("checking ad free state from within loaddata");
        Billing billing = new Billing();
        // The ad-free state comes from the billing query on each load, not from local storage.
        // RemoveAds then hides the ad view and updates the related buttons.
        GlobalVariables.boolRemoveAds = await billing.PurchaseCheckAdFreePurchased();
        if (GlobalVariables.boolRemoveAds == true)
        {
            RemoveAds();
            sharedDataService.Log("Ad free - IAP");
        }

        Console.WriteLine("checking if rated");
        //has rated?
        boolRatedProduct = sharedDataService.GetBoolean("RatingStatus", "ProductRated", false);
        // The three rating-prompt flags are read only while the product is unrated. Otherwise they
        // keep whatever values the fields already hold.
        if (boolRatedProduct == false)
        {
            boolAsked11 = sharedDataService.GetBoolean("RatingStatus", "Asked11", false);
            boolAsked20 = sharedDataService.GetBoolean("RatingStatus", "Asked20", false);
            boolAsked30 = sharedDataService.GetBoolean("RatingStatus", "Asked30", false);
        }

        Console.WriteLine("getting IP and top scores");
        //get scores
        GlobalVariables.intPoints = sharedDataService.GetInt("Scores", "TotalPoints", 0);
        GlobalVariables.intSpentPoints = sharedDataService.GetInt("Scores", "SpentPoints", 0);
        GlobalVariables.intTotalGames = sharedDataService.GetInt("Scores", "TotalGames", 0);
        // Called after intTotalGames is loaded, so it sees the saved game count.
        CheckGameCount();


        // For each game's stats array, index 0 holds the top score and index 1 holds the total
        // points earned in that game. Both default to 0.
        GlobalVariables.statsCognizance[0] = sharedDataService.GetInt("Scores", "TopScoreCognizance", 0);
        GlobalVariables.statsCognizance[1] = sharedDataService.GetInt("Scores", "TotalPointsCognizance", 0);

        GlobalVariables.statsSentience[0] = sharedDataService.GetInt("Scores", "TopScoreSentience", 0);
        GlobalVariables.statsSentience[1] = sharedDataService.GetInt("Scores", "TotalPointsSentience", 0);

        GlobalVariables.statsScence[0] = sharedDataService.GetInt("Scores", "TopScoreScence", 0);
        GlobalVariables.statsScence[1] = sharedDataService.GetInt("Scores", "TotalPointsScence", 0);

        GlobalVariables.statsRemote[0] = sharedDataService.GetInt("Scores", "TopScoreRemote", 0);
        GlobalVariables.statsRemote[1] = sharedDataService.GetInt("Scores", "TotalPointsRemote", 0);

        GlobalVariables.statsVoyance[0] = sharedDataService.GetInt("Scores", "TopScoreVoyance", 0);
        GlobalVariables.statsVoyance[1] = sharedDataService.GetInt("Scores", "TotalPointsVoyance", 0);

        GlobalVariables.statsManifest[0] = sharedDataService.GetInt("Scores", "TopScoreManifest", 0);
        GlobalVariables.statsManifest[1] = sharedDataService.GetInt("Scores", "TotalPointsManifest", 0);

        // Refreshes the points label now that intPoints has been read from storage.
        UpdateIPDisplay();

        Console.WriteLine("Getting name and userID");
        //get saved name and unique ID
        GlobalVariables.strName = sharedDataService.GetString("ID", "name", "");
        GlobalVariables.strUsername = sharedDataService.GetString("ID", "uniqueID", "");
        sharedDataService.Log("Name: " + GlobalVariables.strName);
        sharedDataService.Log("Username: " + GlobalVariables.strUsername);

        Console.WriteLine("getting days in row");
        //set day counter
        int intDaysInRow = sharedDataService.GetInt("DayStats", "DaysInRow", 0);
        GlobalVariables.dblMultiplier = 1;
        if (intDaysInRow > 0)
        {
            GlobalVariables.dblMultiplier = Math.Round(1 + (0.1 * intDaysInRow), 1);
            if (GlobalVariables.dblMultiplier > 2)
            {
                GlobalVariables.dblMultiplier = 2;
            }
        }

        sharedDataService.Log("getting charm stats");
        //load charm buys
        GlobalVariables.intCharms[0] = sharedDataService.GetInt("CharmStats", "TimeTurner", 1);
        GlobalVariables.intCharms[1] = sharedDataService.GetInt("CharmStats", "5050", 1);
        GlobalVariables.intCharms[2] = sharedDataService.GetInt("CharmStats", "Double", 1);

        sharedDataService.Log("checking askedName");
        // On first run only the name box is shown. The anonymous-name fallback, username creation
        // and what's-new check in the other branch are skipped until a later load.
        if (sharedDataService.GetBoolean("Options", "AskedNameInitial", false) == false)
        {
            FadeInNameBox();
        }
        else
        {
            System.Console.WriteLine("name already asked");
            // A blank or whitespace-only saved name is replaced with "Anonymous" and saved, so the
            // username built next has a name prefix.
            if (string.IsNullOrWhiteSpace(GlobalVariables.strName))
            {
                //if blank for some reason, save anonymous
                GlobalVariables.strName = "Anonymous";
                sharedDataService.SaveString("ID", "name", GlobalVariables.strName);
            }

            System.Console.WriteLine("attempting to create a username");
            // A username shorter than 12 characters is rebuilt as the name followed by the
            // 12-digit "yyMMddHHmmss" UTC stamp. For example, the name "Sam" gives a 15-character
            // username. Because the stamp alone is 12 characters, a generated username is never
            // rebuilt on later loads.
            if (GlobalVariables.strUsername.Length < 12)
            {
                try
                {
                    //create a username
                    Console.WriteLine("Generating a username...");
                    GlobalVariables.strUsername = GlobalVariables.strName + DateTime.UtcNow.ToString("yyMMddHHmmss", CultureInfo.InvariantCulture); //UTC time won't double count if they play in different timezones OR change their device time.
                    Console.WriteLine("saving username..");
                    sharedDataService.SaveString("ID", "uniqueID", GlobalVariables.strUsername);
                }
                catch (Exception e)
                {
                    GlobalVariables.Log("Couldn't create a username: " + e);
                }
            }

            sharedDataService.Log("getting what's new viewed status");
            // The what's-new box is keyed by the version string, so it appears once per version.
            // The flag is saved as true after the check whether or not the box was shown.
            if (sharedDataService.GetBoolean("WhatsNewStat", GlobalVariables.strWhatsNewVersion, false) == false)
            {
                FadeInWhatsNewBox();
            }
            sharedDataService.SaveBool("WhatsNewStat", GlobalVariables.strWhatsNewVersion, true);
        }
        sharedDataService.Log("LoadData complete. This is not an issue.");
    }


    /* ------------------------ Store scene methods ------------------------ */
    private async void PurchaseBonusPoints10k()
    {
        // The bonus points are credited only when Billing reports success. The loading overlay is
        // hidden on both outcomes.
        Billing billing = new Billing();
        var b = await billing.PurchaseItemAsync("pmg_bonus_10k", true);
        if (b)
        {
            ShowAlert("Success!", "You received 10,000 bonus points!");
            UpdatePoints(10000);
        }
        layoutPurchaseLoading.IsVisible = false;
    }

    private async void PurchaseBonusPoints50k()
    {
        Billing billing = new Billing();
        var b = await billing.PurchaseItemAsync("pmg_bonus_50k", true);
        if (b)
        {
            ShowAlert("Success!", "You received 50,000 bonus points!");
            UpdatePoints(50000);
        }
        layoutPurchaseLoading.IsVisible = false;
    }

    private async void PurchaseBonusPoints100k()
    {
        Billing billing = new Billing();
        var b = await billing.PurchaseItemAsync("pmg_bonus_100k", true);
        if (b)
        {
            ShowAlert("Success!", "You received 100,000 bonus points!");
            UpdatePoints(100000);
        }
        layoutPurchaseLoading.IsVisible = false;
    }

    private async void UpgradeAdFree()
    {
        Billing billing = new Billing();
        // The ad-free product is requested with false where the point packs pass true. A
        // successful upgrade also grants 10,000 points and switches the remove-ads option to
        // donation text.
        var b = await billing.PurchaseItemAsync("pmg_remove_ads", false);
        if (b)
        {
            ShowAlert("Upgrade Successful", billing.strRemoveAdsMessage);
            RemoveAds();
            GlobalVariables.boolRemoveAds = true;
            btnOptionRemoveAds.Text = "Donate";
            UpdatePoints(10000);
            tboxRemoveAds.Text = "Donate via our wesite to support our apps!";
        }
        layoutPurchaseLoading.IsVisible = false;
    }

    /// <summary>
    /// Shows the success alert and hides the overlay, but leaves charm counts unchanged. The caller
    /// uses the returned result to decide whether to raise a count.
    /// </summary>
    private async Task<bool> PurchaseSingleCharm(string charm, string productID)
    {
        Billing billing = new Billing();
        var b = await billing.PurchaseItemAsync(productID, true);
        if (b)
        {
            ShowAlert("Success!", "You received " + charm + " Charms!");
        }
        layoutPurchaseLoading.IsVisible = false;
        return b;
    }
    /// <summary>
    /// Like PurchaseSingleCharm, this only reports the result. The caller sets the counts on
    /// success.
    /// </summary>
    private async Task<bool> PurchaseAllCharms()
    {
        Billing billing = new Billing();
        var b = await billing.PurchaseItemAsync("pmg_all_charms", true);
        if (b)
        {
            ShowAlert("Success!", "You maxed out your Charms!" );
        }
        layoutPurchaseLoading.IsVisible = false;
        return b;
    }

    /// <summary>
    /// Sets the ad-free flag, hides the ad view, turns the remove-ads option into a donate option,
    /// and disables the upgrade bonus button.
    /// </summary>
    private void RemoveAds()
    {
        GlobalVariables.boolRemoveAds = true;
        adView.IsVisible = false;
        btnOptionRemoveAds.Text = "Donate";
        tboxRemoveAds.Text = "Donate via our wesite to support our apps!";
        btnBonusGetUpgrade.IsEnabled = false;
        btnBonusGetUpgrade.Opacity = 0.5;
    }

    /// <summary>
    /// Exchanges cost points for one more of the charm at index charm (0 to 2). A count of exactly
    /// 5 is refused. Otherwise the points are checked only when Confirm is tapped, so the balance
    /// at that moment decides whether the charm is granted.
    /// </summary>
    private void RedeemCharm(int cost, int charm, string charmName)
    {
        if (GlobalVariables.intCharms[charm] == 5)
        {
            ShowAlert("Maxed Out", "You already have the maximum of 5 of this Charm!");
        }
        else
        {
            CustomPopup popup = new CustomPopup(this, "Acquire Charm", "Exchange " + cost + " points for an extra " + charmName + " charm?", "Confirm", "Cancel");
            popup.ButtonPositiveClicked += (object senderAlert, EventArgs args) =>
            {
                if (GlobalVariables.intPoints >= cost)
                {
                    PlaySound(GlobalVariables.FXReward, 1);
                    // Points are spent before the count rises, and the count is persisted before
                    // the labels refresh.
                    SpendPoints(cost);
                    if (charm == 0)
                    {
                        GlobalVariables.intCharms[0]++;
                    }
                    if (charm == 1)
                    {
                        GlobalVariables.intCharms[1]++;
                    }
                    if (charm == 2)
                    {
                        GlobalVariables.intCharms[2]++;
                    }
                    GlobalVariables.SaveCharms();
                    LoadCharmNumbers();
                    // Any successful redeem marks the first-redeem challenge as done, saves it and
                    // pays its 1,000 once.
                    CheckRedemption(false);
                }
                else
                {
                    InsufficientPoints();
                }
            };
        }
    }

    /// <summary>
    /// Fills every charm to 5 for a flat 50,000 points, however many are missing. The counts in the
    /// message are worked out when the dialog opens. For example, counts 2, 5 and 4 give 3, 0 and
    /// 1.
    /// </summary>
    private void RedeemTopUpAllCharms()
    {
        if (GlobalVariables.intCharms[0] == 5 && GlobalVariables.intCharms[1] == 5 && GlobalVariables.intCharms[2] == 5)
        {
            ShowAlert("Maxed Out", "You already have the maximum of all Charms!");
        }
        else
        {
            var t = 5 - GlobalVariables.intCharms[0];
            var g = 5 - GlobalVariables.intCharms[1];
            var a = 5 - GlobalVariables.intCharms[2];
            var c = t + " Time-Turner Charms, " + g + " Guidance Charms and " + a + " Abundance Charms.";
            var title = "Acquire Charms";
            var message = "Exchange 50,000 points to top up all Charms? You will receive " + c;

            CustomPopup popup = new CustomPopup(this, title, message, "Confirm", "Cancel");
            popup.ButtonPositiveClicked += (object sender, EventArgs e) =>
            {
                // The balance is checked again on Confirm, so points spent in the meantime are
                // taken into account.
                if (GlobalVariables.intPoints >= 50000)
                {
                    PlaySound(GlobalVariables.FXReward, 1);
                    SpendPoints(50000);
                    GlobalVariables.intCharms[0] = 5;
                    GlobalVariables.intCharms[1] = 5;
                    GlobalVariables.intCharms[2] = 5;
                    GlobalVariables.SaveCharms();
                    LoadCharmNumbers();
                    CheckRedemption(false);
                }
                else
                {
                    InsufficientPoints();
                }
            };
        }
    }

    /// <summary>
    /// A paid purchase of Time-Turner charms (index 0), allowed only while
    /// GlobalVariables.boolOnline is true. With some charms already held, a dialog first says how
    /// many will be added. With none held, the purchase starts directly.
    /// </summary>
    private async void PurchaseTimeTurnersAsync()
    {
        GlobalVariables.Log("Purchase TimeTurners called");
        if (GlobalVariables.boolOnline == true)
        {
            if (GlobalVariables.intCharms[0] == 5)
            {
                ShowAlert("Maxed Out", "You already have the maximum of 5 of this Charm!");
            }
            else
            {
                if (GlobalVariables.intCharms[0] > 0)
                {
                    var title = "Acquire Charms";
                    var message = "You already have " + GlobalVariables.intCharms[0] + " out of 5 Time-Turner Charms, so will receive " + (5 - GlobalVariables.intCharms[0]) + " more for this purchase. Would you like to proceed?";
                    CustomPopup popup = new CustomPopup(this, title, message, "Confirm", "Cancel");
                    popup.ButtonPositiveClicked += async (object sender, EventArgs e) =>
                    {
                        var success = false;
                        success = await PurchaseSingleCharm("Time-Turner", "pmg_single_charm");
                        if (success == true)
                        {
                            // Adding 5 and then clamping to the cap fills the charm. For example,
                            // 2 + 5 = 7 is clamped to 5.
                            GlobalVariables.intCharms[0] = GlobalVariables.intCharms[0] + 5;
                            if (GlobalVariables.intCharms[0] > 5)
                            {
                                GlobalVariables.intCharms[0] = 5;
                            }
                            GlobalVariables.SaveCharms();
                            LoadCharmNumbers();
                        }
                    };
                }
                else
                {
                    var success = false;
                    success = await PurchaseSingleCharm("Time-Turner", "pmg_single_charm");
                    if (success == true)
                    {
                        GlobalVariables.intCharms[0] = GlobalVariables.intCharms[0] + 5;
                        if (GlobalVariables.intCharms[0] > 5)
                        {
                            GlobalVariables.intCharms[0] = 5;
                        }
                        GlobalVariables.SaveCharms();
                        LoadCharmNumbers();
                    }
                }
            }
        }
        else
        {
            ShowAlert("Internet Required", "Please check your connection settings and try again.");
        }
    }

    /// <summary>
    /// Follows the Time-Turner flow for Guidance charms (index 1), using the same product ID. Which
    /// count changes is decided only by this method.
    /// </summary>
    private async void Purchase5050Async()
    {
        if (GlobalVariables.boolOnline == true)
        {
            if (GlobalVariables.intCharms[1] == 5)
            {
                ShowAlert("Maxed Out", "You already have the maximum of 5 of this Charm!");
            }
            else
            {
                if (GlobalVariables.intCharms[1] > 0)
                {
                    var title = "Acquire Charms";
                    var message = "You already have " + GlobalVariables.intCharms[1] + " out of 5 Guidance Charms, so will receive " + (5 - GlobalVariables.intCharms[1]) + " more for this purchase. Would you like to proceed?";
                    CustomPopup popup = new CustomPopup(this, title, message, "Confirm", "Cancel");
                    popup.ButtonPositiveClicked += async (object sender, EventArgs e) =>
                    {
                        var success = false;
                        success = await PurchaseSingleCharm("Guidance", "pmg_single_charm");
                        if (success == true)
                        {
                            // For example, 3 + 5 = 8 is clamped to 5.
                            GlobalVariables.intCharms[1] = GlobalVariables.intCharms[1] + 5;
                            if (GlobalVariables.intCharms[1] > 5)
                            {
                                GlobalVariables.intCharms[1] = 5;
                            }
                            GlobalVariables.SaveCharms();
                            LoadCharmNumbers();
                        }
                    };
                }
                else
                {
                    var success = false;
                    success = await PurchaseSingleCharm("Guidance", "pmg_single_charm");
                    if (success == true)
                    {
                        GlobalVariables.intCharms[1] = GlobalVariables.intCharms[1] + 5;
                        if (GlobalVariables.intCharms[1] > 5)
                        {
                            GlobalVariables.intCharms[1] = 5;
                        }
                        GlobalVariables.SaveCharms();
                        LoadCharmNumbers();
                    }
                }
            }
        }
        else
        {
            ShowAlert("Internet Required", "Please check your connection settings and try again.");
        }
    }

    /// <summary>
    /// Follows the same flow for Abundance charms (index 2), again with the shared single-charm
    /// product ID.
    /// </summary>
    private async void PurchaseDoublePointsAsync()
    {
        if (GlobalVariables.boolOnline == true)
        {
            if (GlobalVariables.intCharms[2] == 5)
            {
                ShowAlert("Maxed Out", "You already have the maximum of 5 of this Charm!");
            }
            else
            {
                if (GlobalVariables.intCharms[2] > 0)
                {
                    var title = "Acquire Charms";
                    var message = "You already have " + GlobalVariables.intCharms[2] + " out of 5 Abundance Charms, so will receive " + (5 - GlobalVariables.intCharms[2]) + " more for this purchase. Would you like to proceed?";
                    CustomPopup popup = new CustomPopup(this, title, message, "Confirm", "Cancel");
                    popup.ButtonPositiveClicked += async (object sender, EventArgs e) =>
                    {
                        var success = false;
                        success = await PurchaseSingleCharm("Abundance", "pmg_single_charm");
                        if (success == true)
                        {
                            // For example, 1 + 5 = 6 is clamped to 5.
                            GlobalVariables.intCharms[2] = GlobalVariables.intCharms[2] + 5;
                            if (GlobalVariables.intCharms[2] > 5)
                            {
                                GlobalVariables.intCharms[2] = 5;
                            }
                            GlobalVariables.SaveCharms();
                            LoadCharmNumbers();
                        }
                    };
                }
                else
                {
                    var success = false;
                    success = await PurchaseSingleCharm("Abundance", "pmg_single_charm");
                    if (success == true)
                    {
                        GlobalVariables.intCharms[2] = GlobalVariables.intCharms[2] + 5;
                        if (GlobalVariables.intCharms[2] > 5)
                        {
                            GlobalVariables.intCharms[2] = 5;
                        }
                        GlobalVariables.SaveCharms();
                        LoadCharmNumbers();
                    }
                }
            }
        }
        else
        {
            ShowAlert("Internet Required", "Please check your connection settings and try again.");
        }
    }

    /// <summary>
    /// A paid purchase that sets all three charms to 5 on success. Unlike RedeemTopUpAllCharms, it
    /// has no maxed-out check before the dialog. The counts listed in the message are the shortfall
    /// at the time the dialog opens.
    /// </summary>
    private void PurchaseTopUpAllCharms()
    {
        if (GlobalVariables.boolOnline == true)
        {
            var t = 5 - GlobalVariables.intCharms[0];
            var g = 5 - GlobalVariables.intCharms[1];
            var a = 5 - GlobalVariables.intCharms[2];
            var c = t + " Time-Turner Charms, " + g + " Guidance Charms and " + a + " Abundance Charms.";
            var title = "Acquire Charms";
            var message = "Fill up all Charms to the maximum? You will receive " + c;

            CustomPopup popup = new CustomPopup(this, title, message, "Confirm", "Cancel");
            popup.ButtonPositiveClicked += async (object sender, EventArgs e) =>
            {
                var success = false;
                success = await PurchaseAllCharms();
                if (success == true)
                {
                    GlobalVariables.intCharms[0] = 5;
                    GlobalVariables.intCharms[1] = 5;
                    GlobalVariables.intCharms[2] = 5;
                    GlobalVariables.SaveCharms();
                    LoadCharmNumbers();
                }
            };
        }
        else
        {
            ShowAlert("Internet Required", "Please check your connection settings and try again.");
        }
    }

    //Charity submit

    private void RedeemCharity(int donation, int cause, string charity)
    {
        // Donating needs a connection. After Confirm, the balance is checked and GetContactDetails
        // does the recording and spending, so points are only deducted from there.
        if (GlobalVariables.boolOnline == true)
        {
            // This try covers only building the dialog. The Confirm handler runs later, outside
            // it.
            try
            {
                var title = "Donate Points";
                var message = "Are you sure you would like to donate " + donation + " points to " + charity + "?";
                CustomPopup popup = new CustomPopup(this, title, message, "Confirm", "Cancel");
                popup.ButtonPositiveClicked += (object sender, EventArgs e) =>
                {
                    if (GlobalVariables.intPoints >= donation)
                    {
                        GetContactDetails(donation, cause);
                    }
                    else
                    {
                        InsufficientPoints();
                    }
                };
            }
            catch
            {
                ShowAlert("Hmm", "Something went wrong. Please check your connection and try again.");
            }
        }
        else
        {
            ShowAlert("Internet Offline", "Please check your connection and try again.");
        }
    }

    /// <summary>
    /// Rebuilds the popup's content to place an Entry for the handle between the message and the
    /// buttons. Both Submit and Close record the donation and spend the points; they differ only in
    /// the text sent with it.
    /// </summary>
    private void GetContactDetails(int donation, int cause)
    {
        PlaySound(GlobalVariables.FXReward, 1);
        var title = "Thank you!";
        var message = "Thank you for your donation, you're amazing!! We announce all our donations on social media at the end of each quarter. Please enter your Instagram handle if you would like to be tagged and credited in the post!" + System.Environment.NewLine;

        CustomPopup popup = new CustomPopup(this, title, message, "Submit", "Close");
        // The content is cleared and the popup's own controls are added back in order, so the
        // Entry sits above the buttons.
        popup.parent.Clear();
        Entry et = new Entry();
        et.Margin = 5;
        et.Placeholder = "@insta_name";
        et.HorizontalTextAlignment = TextAlignment.Center;
        popup.parent.Add(popup.title);
        popup.parent.Add(popup.message);
        popup.parent.Add(et);
        popup.parent.Add(popup.btnPositive);
        popup.parent.Add(popup.btnClose);

        popup.ButtonPositiveClicked += (object sender, EventArgs e) =>
            {
                // The record is the username, name and entered handle, separated by spaces. An
                // empty Entry leaves a trailing space.
                string s = GlobalVariables.strUsername + " " + GlobalVariables.strName + " " + et.Text;
                try
                {
                    // RedeemPoints runs first. If it throws, SpendPoints and CheckRedemption are
                    // skipped, so no points are deducted.
                    sharedFirebaseService.RedeemPoints(cause, s);
                    SpendPoints(donation);
                    CheckRedemption(true);
                }
                catch
                {
                }
            };

        popup.ButtonCloseClicked += (object sender, EventArgs e) =>
        {
            // Without a handle, "n/a" markers are sent in place of the handle fields.
            string s = GlobalVariables.strUsername + " n/a " + GlobalVariables.strName + " n/a ";
            try
            {
                sharedFirebaseService.RedeemPoints(cause, s);
                SpendPoints(donation);
                CheckRedemption(true);
            }
            catch
            {
            }
        };
    }

    /// <summary>
    /// Tells the user the balance is too low. The positive button slides the store layout out and
    /// the bonus layout in.
    /// </summary>
    private void InsufficientPoints()
    {
        var title = "Insufficient Points";
        var message = "You don't have enough points! Earn more by completing games and challenges or purchase additional points from the Bonus menu.";
        CustomPopup popup = new CustomPopup(this, title, message, "Get Bonus Points", "Cancel");
        popup.ButtonPositiveClicked += (object sender, EventArgs e) =>
        {
            LayoutFadeOutLeft(layoutStore);
            LayoutFadeInLeft(layoutBonus);
        };
    }


    /* ----------------------- Exception catcher method --------------------- */
    private async void ExceptionCatcher(string method, Exception e, int intErrorMethod)
    {
        // Builds a modal error dialog in code. REPORT opens a prefilled mail through
        // sendErrorMessage and then closes the dialog, while CLOSE ends the process. If building
        // or showing the dialog throws, a plain alert is shown and the process exits.
        Popup PopupException;
        try
        {
            PopupException = new Popup();
            Label t = new Label();
            t.Text = "Uh oh...";
            t.TextColor = Color.FromArgb("#ffe5a312");
            t.Padding = 20;
            t.FontSize = 16;
            t.FontAttributes = FontAttributes.Bold;
            t.HorizontalTextAlignment = TextAlignment.Center;

            Label m = new Label();
            m.Text = "Unfortunately a problem occurred and the app needs to close." + Environment.NewLine + Environment.NewLine + "Please report this error to us for a reward of up to 1,000 bonus points!";
            m.TextColor = Color.FromArgb("#ffffff");
            m.Padding = 20;

            Button pBtn = new Button();
            pBtn.Text = "REPORT";
            // An alpha of 00 makes the button background fully transparent, so only the text
            // shows.
            pBtn.BackgroundColor = Color.FromArgb("#00ffffff");
            pBtn.TextColor = Color.FromArgb("#ffe5a312");
            pBtn.Padding = 5;
            pBtn.HorizontalOptions = LayoutOptions.Center;
            pBtn.BorderColor = Color.FromArgb("00ffffff");
            pBtn.Clicked += (object sender, EventArgs args) =>
            {
                sendErrorMessage(e, intErrorMethod);
                PopupException.CloseAsync();
            };

            Button cBtn = new Button();
            cBtn.Text = "CLOSE";
            cBtn.BackgroundColor = Color.FromArgb("#00ffffff");
            cBtn.TextColor = Color.FromArgb("#ffe5a312");
            cBtn.Padding = 5;
            cBtn.HorizontalOptions = LayoutOptions.Center;
            cBtn.BorderColor = Color.FromArgb("00ffffff");
            cBtn.Clicked += (object sender, EventArgs args) =>
            {
                System.Environment.Exit(0);
            };

            // Converts the screen width from pixels to device-independent units, then uses 80% of
            // it. For example, 1080 pixels at density 2.625 gives about 411.4 units, so the modal
            // is about 329.1 wide.
            double width = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
            double modalWidth = width * 0.8;

            StackLayout layout = new StackLayout
            {
                Children = { t, m, pBtn, cBtn },
                BackgroundColor = Color.FromArgb("#ff272f44"),
                WidthRequest = modalWidth
            };
            // Tapping outside can't dismiss the dialog, so the user has to choose REPORT or CLOSE.
            PopupException.CanBeDismissedByTappingOutsideOfPopup = false;
            PopupException.Content = layout;
            // The exception is logged before the dialog is shown, so it is recorded even if the
            // user closes the app.
            sharedDataService.Log("Exception Catcher: " + e?.ToString());
            await this.ShowPopupAsync(PopupException);
        }
        catch (Exception)
        {
            ShowAlert("Uh oh!", "Unfortunately a problem occurred and the app needs to close.");
            System.Environment.Exit(0);
        }


    }
    /// <summary>
    /// Builds an error report with the app version, a prompt for the user's description, the
    /// exception text and the error method number, then opens it in the mail app through a mailto
    /// link. The device name in the body is fixed to "Android".
    /// </summary>
    private async void sendErrorMessage(Exception e, int intErrorMethod)
    {
        string recipient = "support@minigames-studio.example";
        string subject = "PMG Error Report";
        string device = "Android";
        string body = "Error report for 'Psychic Mini Games' on " + device + ". v " + GlobalVariables.strCurrentVersion + Environment.NewLine + Environment.NewLine;
        body += "Thank you for helping us improve. Please take a moment to tell us what you were doing in the app when the problem occurred." + Environment.NewLine + Environment.NewLine;
        body += "When the problem occurred I was: " + Environment.NewLine + Environment.NewLine;
        body += "The error generated was: " + e.ToString() + ": (1." + intErrorMethod.ToString() + "in V." + GlobalVariables.strCurrentVersion;
        // The subject and body are escaped for the mailto link.
        await Microsoft.Maui.ApplicationModel.Launcher.OpenAsync($"mailto:{recipient}?subject={Uri.EscapeDataString(subject)}&body={Uri.EscapeDataString(body)}");
    }
}
