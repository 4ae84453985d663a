/*
 * Wraps Plugin.InAppBilling calls for three jobs: buying an in-app product, reading a product's
 * localized price, and checking whether the fixed "pmg_remove_ads" product is already owned. Each
 * public method opens its own billing connection, does one store operation and disconnects in a
 * finally block. The methods can be called in any order, but each call pays for a fresh
 * connection. Callers get results two ways: the returned value, and strRemoveAdsMessage, which
 * holds user-facing text to read after the await completes.
 */
using Plugin.InAppBilling;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace mauiNET8PsychicMiniGames
{
    class Billing
    {
        /// <summary>
        /// PurchaseItemAsync overwrites this on every path, and PurchaseCheckAdFreePurchased sets
        /// it only when it cannot connect. PurchaseGetPrice never touches it, so it may still hold
        /// text from an earlier call.
        /// </summary>
        public string strRemoveAdsMessage = "";
        /// <summary>
        /// Holds the consume or finalize result of the latest purchase on this instance and keeps
        /// it between calls.
        /// </summary>
        public bool ack;

        public async Task<bool> PurchaseItemAsync(string productId, bool boolConsumable)
        {
            try
            {
                // Step 1: Connect to billing
                bool connected = await CrossInAppBilling.Current.ConnectAsync(true);
                if (!connected)
                {
                    strRemoveAdsMessage = "Sorry there was a problem connecting to the Play Store. Please try again later.";
                    return false;
                }
                InAppBillingPurchase purchase = await CrossInAppBilling.Current.PurchaseAsync(productId, ItemType.InAppPurchase, null, null, null);
                if (purchase == null)
                {
                    strRemoveAdsMessage = "Purchase cancelled.";
                    Console.WriteLine("Purchase result: purchase == null");
                    return false;
                }

                //if it's consumable, consume the device once approved. If not, finalize and inform customer of thank you.
                if (boolConsumable)
                {
                    // Consumables are consumed using both the product id and the purchase token,
                    // which lets the same product be bought again. ack takes the boolean result.
                    var result = await CrossInAppBilling.Current.ConsumePurchaseAsync(productId, purchase.PurchaseToken);
                    ack = result;
                }
                else
                {
                    var acknowledged = await CrossInAppBilling.Current.FinalizePurchaseAsync(purchase.PurchaseToken);
                    // FinalizePurchaseAsync returns one (id, success) pair per token passed. With
                    // a single token, the first pair's success flag is the acknowledgement result.
                    ack = acknowledged.First().Item2;
                }
                // Both branches return true. Once the store has returned a purchase, the buy
                // counts as done, and only the message changes with whether acknowledgement
                // succeeded.
                if (ack)
                {
                    strRemoveAdsMessage = "You have been upgraded to GOLD status on all devices, and have received 10,000 bonus points." + Environment.NewLine +
                                            Environment.NewLine + "Thank you for your support!";
                    return true;
                }
                else
                {
                    strRemoveAdsMessage = "Thank you for your support! Your upgrade was successful but there were some issues with the process. " +
                        "If you have any problems please contact us at support@minigames.example";
                    return true;
                }
            }
            catch
            {
                //some exception has occured
                strRemoveAdsMessage = "Sorry there was a problem with your purchase. Please try again later.";
                Console.WriteLine("Purchase result: Catch called");
                return false;
            }
            finally
            {
                // Runs after every return and after the catch, so each call ends disconnected even
                // when it fails early.
                await CrossInAppBilling.Current.DisconnectAsync();
            }

        }

        /// <summary>
        /// Returns the store's localized price string for productId. It returns null when the
        /// connection fails, the product is not in the result, or any exception is thrown, so
        /// callers must handle null.
        /// </summary>
        public async Task<string> PurchaseGetPrice(string productId)
        {
            try
            {
                // Step 1: Connect
                Console.WriteLine("Attempting connection to billing.");
                if (!await CrossInAppBilling.Current.ConnectAsync())
                {
                    Console.WriteLine("COULD NOT CONNECT TO BILLING");
                    return null;
                }
                Console.WriteLine("Billing connected. Continuing");
                // Step 2: Get product info
                Console.WriteLine("Getting item " + productId);
                var item = await CrossInAppBilling.Current.GetProductInfoAsync(ItemType.InAppPurchase, productId);
                Console.WriteLine("Item returned");
                // Step 3: Attempt to find product by ProductId
                var product = item.FirstOrDefault(p => p.ProductId == productId);
                if (product != null)
                {
                    Console.WriteLine("item exists. Getting localized price...");
                    var tempPrice = product.LocalizedPrice;
                    Console.WriteLine("retrieved localized price: " + tempPrice);
                    return tempPrice;
                }
                Console.WriteLine("Item is null");
                return null;
            }
            catch
            {
                return null;
            }
            finally
            {
                await CrossInAppBilling.Current.DisconnectAsync();
            }

        }

        /// <summary>
        /// Reports ownership only by whether the purchase list has an entry for the fixed product
        /// id; the purchase's state is not examined. Any exception yields false.
        /// </summary>
        public async Task<bool> PurchaseCheckAdFreePurchased()
        {
            Console.WriteLine("Checking for Gold Status...");
            try
            {
                // Step 1: Connect
                var productId = "pmg_remove_ads";
                bool connected = await CrossInAppBilling.Current.ConnectAsync();
                if (!connected)
                {
                    strRemoveAdsMessage = "Unable to verify status of In-App Purchases. Please check your connection.";
                    return false;
                }

                // Step 2: Get existing purchases
                var purchases = await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase);
                // The null check comes first, so a null list reads as "no purchase" instead of
                // throwing. The FirstOrDefault below cannot return null because Any has already
                // matched.
                if (purchases != null && purchases.Any(p => p.ProductId == productId))
                {
                    var removeAdsPurchase = purchases.FirstOrDefault(p => p.ProductId == productId);
                    Console.WriteLine("In App Purchase id: " + removeAdsPurchase.Id + ", Validated: " + ack);
                    return true;
                }
                else
                {
                    Console.WriteLine("No purchase history found");
                    return false;
                }
            }
            catch (Exception)
            {
                Console.WriteLine("Catch called checking purchases");
                return false;
            }
            finally
            {
                await CrossInAppBilling.Current.DisconnectAsync();
            }

        }

    }
}
