/*
 * Tests the points store, the rewarded ad, in-app purchases, the charity redemption and the
 * point-history check through the Intuition Points screens. SetPoints sets the balance, clears
 * spending and goes online so point changes are applied. OpenStore moves to the store and waits
 * for it. Cash purchases go through CrossInAppBilling, where AddPurchase makes a product count as
 * paid. The remove-ads test consumes its purchase at the end, so later tests see ads on again.
 */
using System.Text.Json.Nodes;
using mauiNET8PsychicMiniGames;
using Plugin.InAppBilling;
using Xunit;

namespace PsychicMiniGames.Tests;

public class StoreTests
{
    /// <summary>
    /// Online is set because point updates do nothing while offline.
    /// </summary>
    static void SetPoints(int points) => TestApp.Ui(() =>
    {
        GlobalVariables.boolOnline = true;
        GlobalVariables.intPoints = points;
        GlobalVariables.intSpentPoints = 0;
    });

    /// <summary>
    /// Opens the store through the Intuition Points menu and waits for the TimeTurner title.
    /// </summary>
    static void OpenStore() => TestApp.OpenPointsScreen("Store", "tboxTimeturnerTitle");

    [Fact]
    public void WatchingTheRewardedAdAdds200Points()
    {
        TestApp.GoHome();
        SetPoints(1000);
        var phone = TestApp.Phone;
        phone.Tap("Intuition Points");
        // The rewarded button offers 200 points, and GoPastPopups clears any dialog shown on
        // arrival.
        TestApp.WaitFor("btnRewarded Button \"+200 Points\"");
        TestApp.GoPastPopups();

        phone.Tap("btnRewarded");
        // The reward comes after the ad and is announced by a toast. The balance and the saved
        // total both rise from 1000 to 1200.
        string screen = TestApp.WaitFor("== toast: +200 IP rewarded!");
        Assert.Equal(1200, GlobalVariables.intPoints);
        Assert.Equal(1200, TestApp.GetInt("Scores", "TotalPoints"));
        // At least 200, because other tests may already have added to today's entry.
        Assert.True(TestApp.GetInt("MonthlyScores", DateTime.UtcNow.ToString("yyMMdd")) >= 200);
    }

    [Fact]
    public void CharmsCostPointsAfterConfirmingAndTooFewPointsSpendNothing()
    {
        OpenStore();
        var phone = TestApp.Phone;
        // One TimeTurner is owned, and the first-redemption challenge is not yet done.
        TestApp.Ui(() => (GlobalVariables.intCharms[0], GlobalVariables.boolCH_RedeemFirst) = (1, false));
        SetPoints(6000);
        phone.Tap("TimeTurner 5,000 IP");
        phone.Tap("Confirm");
        // The first redemption pays 1,000 back.
        Assert.Equal(2000, GlobalVariables.intPoints);
        // 6000 − 5000 + 1000 = 2000. The full price counts as spent, and the 1,000 comes back from
        // the challenge.
        Assert.Equal(5000, TestApp.GetInt("Scores", "SpentPoints"));
        Assert.Equal(2000, TestApp.GetInt("Scores", "TotalPoints"));
        Assert.Equal(2, TestApp.GetInt("CharmStats", "TimeTurner"));
        // Owning two of five shows in the title.
        Assert.Contains("tboxTimeturnerTitle Label \"TIMETURNER (2/5)\"", phone.Show());
        Assert.True(GlobalVariables.sharedDataService.GetBoolean("Challenges", "RedeemFirst", false));

        // Guidance also costs 5,000, more than the 2,000 left, so nothing is spent.
        phone.Tap("Guidance 5,000 IP");
        phone.Tap("Confirm");
        Assert.Contains("Label \"Insufficient Points\"", phone.Show());
        Assert.Equal(2000, GlobalVariables.intPoints);
    }

    [Fact]
    public void CashPurchasesAddNothingUnpaidAndFillUpWhenPaid()
    {
        OpenStore();
        var phone = TestApp.Phone;
        // Starts with no Abundance charms.
        TestApp.Ui(() => GlobalVariables.intCharms[2] = 0);
        // Without a purchase the buy flow ends with no charms and no success message.
        phone.Tap("btnBuyDoubleCash");
        phone.Wait(100);
        Assert.Equal(0, GlobalVariables.intCharms[2]);
        Assert.DoesNotContain("Success!", phone.Show());

        // Marks the charm product as paid, so the next tap finds the purchase and fills Abundance
        // to 5 of 5.
        CrossInAppBilling.Current.AddPurchase(new InAppBillingPurchase { Id = "o2", ProductId = "pmg_single_charm", PurchaseToken = "t2" });
        phone.Tap("btnBuyDoubleCash");
        string screen = TestApp.WaitFor("You received Abundance Charms!");
        Assert.Equal(5, TestApp.GetInt("CharmStats", "Double"));
        Assert.Contains("tboxAbundanceTitle Label \"ABUNDANCE (5/5)\"", screen);
    }

    [Fact]
    public void RemovingAdsNeedsAPurchaseThatRestoreFindsAgain()
    {
        TestApp.GoHome();
        SetPoints(0);
        var phone = TestApp.Phone;
        phone.Tap("Options");
        phone.Wait(700);
        // Without a purchase, Remove Ads changes nothing.
        phone.Tap("btnOptionRemoveAds");
        phone.Wait(100);
        Assert.False(GlobalVariables.boolRemoveAds);
        // Options hides the restore button; its handler is what a restore runs.
        TestApp.Click("BtnRestore_Clicked");
        phone.Wait(100);
        Assert.Contains("No previous restorable purchases found.", phone.Show());
        TestApp.GoPastPopups();

        // Once paid, the upgrade sets RemoveAds, adds 10,000 to the zero balance and turns the
        // button into Donate.
        CrossInAppBilling.Current.AddPurchase(new InAppBillingPurchase { Id = "o3", ProductId = "pmg_remove_ads", PurchaseToken = "t3" });
        try
        {
            phone.Tap("btnOptionRemoveAds");
            string screen = TestApp.WaitFor("Upgrade Successful");
            Assert.True(GlobalVariables.boolRemoveAds);
            Assert.Equal(10000, GlobalVariables.intPoints);
            Assert.Contains("btnOptionRemoveAds Button \"Donate\"", screen);
            TestApp.GoPastPopups();
            // RemoveAds survives a reload from storage, and restore now finds the purchase.
            TestApp.CallHome("LoadData");
            phone.Wait(100);
            Assert.True(GlobalVariables.boolRemoveAds);
            TestApp.Click("BtnRestore_Clicked");
            phone.Wait(100);
            Assert.Contains("Gold Status upgrade restored", phone.Show());
        }
        finally
        {
            // Consumes the purchase and clears the flag even when an assertion failed, so later
            // tests start without the upgrade.
            CrossInAppBilling.Current.ConsumePurchaseAsync("pmg_remove_ads", "t3").Wait();
            TestApp.Ui(() => GlobalVariables.boolRemoveAds = false);
        }
    }

    [Fact]
    public void CharityRecordsTheDonationSpendsThePointsAndUnlocksItsChallenge()
    {
        OpenStore();
        var phone = TestApp.Phone;
        // Empties the local database file, so the only Vaccine entry checked is the one written
        // here.
        File.WriteAllText(Path.Combine(TestApp.DataFolder, "firebase-database.json"), "{}");
        SetPoints(40000);
        // 40,000 is below the 50,000 price, so Confirm shows Insufficient Points; 60,000 then
        // leaves 10,000.
        phone.Tap("Vaccinate a Child");
        phone.Tap("Confirm");
        Assert.Contains("Label \"Insufficient Points\"", phone.Show());
        TestApp.GoPastPopups();

        SetPoints(60000);
        // Sets the player name, so the stored redemption line can be matched.
        TestApp.Ui(() => GlobalVariables.strName = "Tester");
        phone.Tap("Vaccinate a Child");
        phone.Tap("Confirm");
        string screen = phone.Show();
        Assert.Contains("Label \"Thank you!\"", screen);
        // The handle typed after the thank-you is stored with the name.
        phone.Type("@insta_name", "@tester");
        phone.Tap("Submit");
        phone.Wait(300);

        Assert.Equal(10000, GlobalVariables.intPoints);
        Assert.Equal(50000, TestApp.GetInt("Scores", "SpentPoints"));
        Assert.True(GlobalVariables.sharedDataService.GetBoolean("Challenges", "RedeemCharity", false));
        var vaccine = JsonNode.Parse(File.ReadAllText(Path.Combine(TestApp.DataFolder, "firebase-database.json")))!["Redemptions"]!["Vaccine"]!;
        // Each Vaccine entry is a string, and the new one ends with the player name and the
        // handle.
        Assert.Contains(vaccine.AsObject(), p => ((string?)p.Value)!.EndsWith(" Tester @tester"));
    }

    [Fact]
    public void EightTapsCheckThePointsAgainstTheirHistory()
    {
        TestApp.GoHome();
        SetPoints(100);
        TestApp.Ui(() =>
        {
            // Zeroes the point-history slot of every game but Clairvoyance, which gets 3000, and
            // sets spent to 1000. History minus spending is therefore 2000.
            foreach (var stats in new[] { GlobalVariables.statsSentience, GlobalVariables.statsScence, GlobalVariables.statsRemote, GlobalVariables.statsCognizance, GlobalVariables.statsManifest })
            {
                stats[1] = 0;
            }
            GlobalVariables.statsVoyance[1] = 3000;
            GlobalVariables.intSpentPoints = 1000;
        });
        var phone = TestApp.Phone;
        phone.Tap("Intuition Points");
        phone.Wait(600);
        TestApp.GoPastPopups();
        // Eight taps on Score Check start the comparison. Yes then changes the balance from 100 to
        // the 2000 computed.
        for (int i = 0; i < 8; i++)
        {
            phone.Tap("Score Check");
        }
        Assert.Contains("total point history minus point expenditure is 2000", phone.Show());
        phone.Tap("Yes");
        Assert.Equal(2000, GlobalVariables.intPoints);
        Assert.Contains("Your IP balance has been corrected.", phone.Show());
        // Clears the Clairvoyance history slot for later tests.
        TestApp.Ui(() => GlobalVariables.statsVoyance[1] = 0);
    }
}
