/*
 * Exercises Billing against the shared CrossInAppBilling.Current store. A purchase that isn't
 * completed returns false with the cancelled message, and the ad-free check follows whatever
 * purchases the store reports. Prices come from the store's product list.
 */
using mauiNET8PsychicMiniGames;
using Plugin.InAppBilling;
using Xunit;

namespace PsychicMiniGames.Tests;

public class BillingTests
{
    [Fact]
    public async Task UnpaidStoreCancelsAndFindsNothingUntilTheTestAddsAPurchase()
    {
        var billing = new Billing();

        Assert.False(await billing.PurchaseItemAsync("pmg_points_10k", true));
        Assert.Equal("Purchase cancelled.", billing.strRemoveAdsMessage);
        Assert.False(await billing.PurchaseCheckAdFreePurchased());

        CrossInAppBilling.Current.AddPurchase(new InAppBillingPurchase { Id = "order-1", ProductId = "pmg_remove_ads", PurchaseToken = "token-1" });
        Assert.True(await billing.PurchaseCheckAdFreePurchased());
        // The added purchase is consumed at the end because CrossInAppBilling.Current is shared
        // with every later test in the run.
        await CrossInAppBilling.Current.ConsumePurchaseAsync("pmg_remove_ads", "token-1");
    }

    [Fact]
    public async Task PriceIsKnownOnlyForAProductTheStoreHas()
    {
        var billing = new Billing();
        CrossInAppBilling.Current.AddProduct(new InAppBillingProduct { ProductId = "pmg_charm_pack", LocalizedPrice = "€1.99" });

        Assert.Equal("€1.99", await billing.PurchaseGetPrice("pmg_charm_pack"));
        // A product the store lacks gives null rather than an empty price.
        Assert.Null(await billing.PurchaseGetPrice("pmg_unknown"));
    }
}
