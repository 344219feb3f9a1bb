/*
 * Wraps one lazily connected Play Billing client for the two subscriptions. Prices come from
 * single-SKU detail queries. The owned subscription is the newest purchase Play reports, and its
 * expiry is computed locally by adding whole billing periods to the purchase time. A purchase
 * started by PurchaseSubscription comes back through OnPurchasesUpdated, which updates Settings
 * and calls the bound success action. CheckForExpiredReceipt calls the bound expiry action.
 * Callers bind their actions before these paths run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.BillingClient.Api;
using GalaSoft.MvvmLight.Ioc;
using GalmeDor.Contracts.Repositories.New;
using GalmeDor.Droid.Activities;

namespace GalmeDor.Droid.Helpers
{
    // The user's Play subscription (annual1 or monthly1): prices, the latest purchase and its expiry, switching plan,
    // and telling the app when a purchase succeeds or a subscription has expired.
    public class SubscriptionHelper : Java.Lang.Object, IPurchasesUpdatedListener, IBillingClientStateListener
    {
        public const string AnnualSku = "annual1";
        public const string MonthlySku = "monthly1";

        private static SubscriptionHelper _instance;
        private BillingClient _billingClient;
        private Action _purchaseSuccessful;
        private Action _subscriptionExpired;

        /// <summary>
        /// One shared instance, created on first access.
        /// </summary>
        public static SubscriptionHelper Instance => _instance ??= new SubscriptionHelper();

        private BillingClient Client
        {
            get
            {
                // The client is built and its connection started on first use.
                // OnBillingServiceDisconnected clears the field, so the next access builds a new
                // client and connects again.
                if (_billingClient == null)
                {
                    _billingClient = BillingClient.NewBuilder(Application.Context).SetListener(this).EnablePendingPurchases().Build();
                    _billingClient.StartConnection(this);
                }
                return _billingClient;
            }
        }

        public Task<SkuDetails> GetAnnualSku() => GetSku(AnnualSku);

        public Task<SkuDetails> GetMonthlySku() => GetSku(MonthlySku);

        public Purchase GetLatestPurchase()
        {
            // Of every subscription purchase Play lists, this returns the one with the largest
            // purchase time. It is null when the list is null or empty.
            return Client.QueryPurchases(BillingClient.SkuType.Subs).PurchasesList?
                .OrderByDescending(p => p.PurchaseTime)
                .FirstOrDefault();
        }

        public string GetCurrentExpiryDate(Purchase purchase)
        {
            // Returns an empty string for no purchase. Otherwise it formats the computed expiry as
            // abbreviated month, day and four-digit year in the current culture.
            return purchase == null ? string.Empty : GetExpiry(purchase).ToString("MMM d, yyyy");
        }

        public void BindActions(Action purchaseSuccessful, Action subscriptionExpired)
        {
            // A null argument keeps the action already bound, so either one can be replaced alone.
            // UnbindActions is what clears them.
            _purchaseSuccessful = purchaseSuccessful ?? _purchaseSuccessful;
            _subscriptionExpired = subscriptionExpired ?? _subscriptionExpired;
        }

        public void UnbindActions()
        {
            _purchaseSuccessful = null;
            _subscriptionExpired = null;
        }

        public async Task PurchaseSubscription(bool yearly)
        {
            // Returns silently when Play has no details for the plan. Otherwise the outcome
            // arrives later in OnPurchasesUpdated, not here.
            var sku = await GetSku(yearly ? AnnualSku : MonthlySku);
            if (sku == null)
                return;

            var flowParams = BillingFlowParams.NewBuilder().SetSkuDetails(sku).Build();
            Client.LaunchBillingFlow(MainActivity.Instance, flowParams);
        }

        // No subscription owned any more (Play lists no expired one), or one that no longer renews and whose period has
        // ended: the subscription has expired.
        public void CheckForExpiredReceipt()
        {
            var purchase = GetLatestPurchase();
            // An auto-renewing purchase never passes this test, because GetExpiry keeps moving its
            // expiry past the current time.
            if (purchase == null || (!purchase.IsAutoRenewing && GetExpiry(purchase) <= DateTime.UtcNow))
                _subscriptionExpired?.Invoke();
        }

        // No data warehouse client exists in the app: the receipt is written to the app's log, once.
        public void SendToDataWarehouse()
        {
            var purchase = GetLatestPurchase();
            if (purchase == null)
                return;

            Logger.Log($"Data warehouse: user {Settings.UserSub} order {purchase.OrderId} sku {string.Join(",", purchase.Skus)} expires {GetCurrentExpiryDate(purchase)}");
            // The flag is set after logging. OnPurchasesUpdated clears it again for each new
            // purchase.
            Settings.DataWarehouseInfoSent = true;
        }

        // The identity server keeps the member's status and entitlement as claims.
        public async void SendUserDataToServer()
        {
            var purchase = GetLatestPurchase();
            if (purchase == null)
                return;

            try
            {
                // Failures are only logged. Being async void, this method cannot be awaited, and
                // its caller never sees an error.
                await SimpleIoc.Default.GetInstance<IIdentityRepository>().UpdateUserClaims("subscriber", "premium", "android");
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        public void OnPurchasesUpdated(BillingResult result, IList<Purchase> purchases)
        {
            // Only the first purchase in the update is looked at. Any non-Ok response,
            // cancellation included, returns without a callback.
            var purchase = purchases?.FirstOrDefault();
            if (result.ResponseCode != BillingResponseCode.Ok || purchase == null)
                return;

            Settings.IsSubscribed = true;
            // The plan counts as yearly when the purchase's SKUs include annual1, and as monthly
            // otherwise.
            Settings.IsYearlyPlan = purchase.Skus.Contains(AnnualSku);
            Settings.DataWarehouseInfoSent = false;
            _purchaseSuccessful?.Invoke();
        }

        public void OnBillingSetupFinished(BillingResult result)
        {
        }

        public void OnBillingServiceDisconnected()
        {
            // Forces Client to rebuild the billing client and reconnect on its next use.
            _billingClient = null;
        }

        private async Task<SkuDetails> GetSku(string sku)
        {
            var skuParams = SkuDetailsParams.NewBuilder()
                .SetSkusList(new List<string> { sku })
                .SetType(BillingClient.SkuType.Subs)
                .Build();
            var result = await Client.QuerySkuDetailsAsync(skuParams);
            // Null when Play returns no details for the SKU.
            return result.SkuDetails?.FirstOrDefault();
        }

        /// <summary>
        /// Adds one year (annual1) or one month at a time, starting from the purchase time. A
        /// non-renewing purchase gets exactly one period. A renewing one keeps adding periods until
        /// the date is in the future. Example: a monthly renewing purchase made two and a half
        /// months ago. One month and two months are both past, so purchase time plus three months
        /// is returned.
        /// </summary>
        private static DateTime GetExpiry(Purchase purchase)
        {
            var yearly = purchase.Skus.Contains(AnnualSku);
            var expiry = DateTimeOffset.FromUnixTimeMilliseconds(purchase.PurchaseTime).UtcDateTime;
            do
            {
                expiry = yearly ? expiry.AddYears(1) : expiry.AddMonths(1);
            }
            while (purchase.IsAutoRenewing && expiry <= DateTime.UtcNow);
            return expiry;
        }
    }
}
