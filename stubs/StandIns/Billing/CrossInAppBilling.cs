// Stand-in for Plugin.InAppBilling (Play Store billing). It answers unpaid: it connects, knows no
// product and no purchase, and a purchase comes back null. Only a test's own call to AddProduct or
// AddPurchase gives it something to find.
namespace Plugin.InAppBilling;

public enum ItemType
{
    InAppPurchase,
    Subscription
}

public class InAppBillingProduct
{
    public string ProductId { get; set; } = "";
    public string LocalizedPrice { get; set; } = "";
}

public class InAppBillingPurchase
{
    public string Id { get; set; } = "";
    public string ProductId { get; set; } = "";
    public string PurchaseToken { get; set; } = "";
}

public class InAppBillingImplementation
{
    readonly List<InAppBillingProduct> products = new();
    readonly List<InAppBillingPurchase> purchases = new();

    public void AddProduct(InAppBillingProduct product) => products.Add(product);

    public void AddPurchase(InAppBillingPurchase purchase) => purchases.Add(purchase);

    public Task<bool> ConnectAsync(bool enablePendingPurchases = true) => Task.FromResult(true);

    public Task DisconnectAsync() => Task.CompletedTask;

    public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds) =>
        Task.FromResult<IEnumerable<InAppBillingProduct>>(products.Where(p => productIds.Contains(p.ProductId)).ToList());

    public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType) =>
        Task.FromResult<IEnumerable<InAppBillingPurchase>>(purchases.ToList());

    /// <summary>The store's purchase screen: a purchase the test added for this product, else none.</summary>
    public Task<InAppBillingPurchase?> PurchaseAsync(string productId, ItemType itemType, string? obfuscatedAccountId = null,
        string? obfuscatedProfileId = null, string? subOfferToken = null) =>
        Task.FromResult(purchases.FirstOrDefault(p => p.ProductId == productId));

    public Task<bool> ConsumePurchaseAsync(string productId, string transactionIdentifier)
    {
        int removed = purchases.RemoveAll(p => p.ProductId == productId && p.PurchaseToken == transactionIdentifier);
        return Task.FromResult(removed > 0);
    }

    public Task<IEnumerable<(string Id, bool Success)>> FinalizePurchaseAsync(params string[] transactionIdentifier) =>
        Task.FromResult<IEnumerable<(string Id, bool Success)>>(transactionIdentifier
            .Select(t => (t, purchases.Any(p => p.PurchaseToken == t))).ToList());
}

public static class CrossInAppBilling
{
    public static InAppBillingImplementation Current { get; } = new();
}
