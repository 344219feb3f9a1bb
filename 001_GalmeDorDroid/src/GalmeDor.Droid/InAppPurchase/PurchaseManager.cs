/*
 * Drives one Play Billing client per instance, reporting through events rather than return values.
 * StartConnection stores the requested subscription SKUs and connects. Once setup succeeds, their
 * details are queried and delivered through OnSkuDetailsListFetched, with null on failure.
 * CanPurchase launches the purchase flow, whose result comes back in OnPurchasesUpdated as exactly
 * one of OnPurchaseProduct, OnPurchaseProductError or OnUserCanceled. Subscribers attach before
 * StartConnection, since nothing is replayed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.BillingClient.Api;
using GalmeDor.Droid.Activities;

namespace GalmeDor.Droid.InAppPurchase
{
    // The paygate's Play Billing connection: fetches the subscriptions' details, reads what the user owns and runs the
    // purchase flow. A purchase counts only when billing reports it purchased for one of the requested subscriptions.
    public class PurchaseManager : Java.Lang.Object, IPurchasesUpdatedListener, IBillingClientStateListener, ISkuDetailsResponseListener
    {
        private readonly BillingClient _billingClient;
        private List<string> _skus = new List<string>();

        public event Action<IList<SkuDetails>> OnSkuDetailsListFetched;
        public event Action OnPurchaseProduct;
        public event Action<BillingResponseCode, string> OnPurchaseProductError;
        public event Action OnUserCanceled;

        public PurchaseManager()
        {
            _billingClient = BillingClient.NewBuilder(Application.Context).SetListener(this).EnablePendingPurchases().Build();
        }

        public void StartConnection(List<string> skus)
        {
            // A null list becomes empty, which later makes every purchase fail the SKU match.
            _skus = skus ?? new List<string>();
            _billingClient.StartConnection(this);
        }

        public Purchase.PurchasesResult GetQueryPurchases(string skuType)
        {
            return _billingClient.QueryPurchases(skuType);
        }

        public void CanPurchase(SkuDetails skuDetails, Activity activity)
        {
            // Reported as ItemUnavailable both when no details were given and when the client is
            // not connected yet. The SKU passed along is null in the first case.
            if (skuDetails == null || !_billingClient.IsReady)
            {
                OnPurchaseProductError?.Invoke(BillingResponseCode.ItemUnavailable, skuDetails?.Sku);
                return;
            }

            var flowParams = BillingFlowParams.NewBuilder().SetSkuDetails(skuDetails).Build();
            // Falls back to the main activity when no activity is given.
            _billingClient.LaunchBillingFlow(activity ?? MainActivity.Instance, flowParams);
        }

        public void Disconnect()
        {
            _billingClient.EndConnection();
        }

        public void OnBillingSetupFinished(BillingResult result)
        {
            // A failed setup is reported as a null details list, the same signal as a failed
            // query.
            if (result.ResponseCode != BillingResponseCode.Ok)
            {
                OnSkuDetailsListFetched?.Invoke(null);
                return;
            }

            var skuParams = SkuDetailsParams.NewBuilder().SetSkusList(_skus).SetType(BillingClient.SkuType.Subs).Build();
            _billingClient.QuerySkuDetailsAsync(skuParams, this);
        }

        public void OnBillingServiceDisconnected()
        {
        }

        public void OnSkuDetailsResponse(BillingResult result, IList<SkuDetails> skuDetails)
        {
            OnSkuDetailsListFetched?.Invoke(result.ResponseCode == BillingResponseCode.Ok ? skuDetails : null);
        }

        public void OnPurchasesUpdated(BillingResult result, IList<Purchase> purchases)
        {
            // Cancelling is kept apart from other failures and raises no error event.
            if (result.ResponseCode == BillingResponseCode.UserCancelled)
            {
                OnUserCanceled?.Invoke();
                return;
            }

            // Only a purchase in the Purchased state for one of the SKUs from StartConnection
            // counts. A pending purchase, or one for another product, falls to the error branch
            // even with an Ok response.
            var purchase = purchases?.FirstOrDefault(p => p.PurchaseState == PurchaseState.Purchased && p.Skus.Any(_skus.Contains));
            if (result.ResponseCode != BillingResponseCode.Ok || purchase == null)
            {
                // The error carries the response code, which is Ok in the pending case. It also
                // carries the first SKU of the first purchase, or null when there is none.
                OnPurchaseProductError?.Invoke(result.ResponseCode, purchases?.FirstOrDefault()?.Skus.FirstOrDefault());
                return;
            }

            // Unacknowledged purchases are acknowledged here. The success event fires straight
            // after, without waiting for the acknowledgement, whose result AcknowledgeListener
            // discards.
            if (!purchase.IsAcknowledged)
            {
                var ackParams = AcknowledgePurchaseParams.NewBuilder().SetPurchaseToken(purchase.PurchaseToken).Build();
                _billingClient.AcknowledgePurchase(ackParams, new AcknowledgeListener());
            }

            OnPurchaseProduct?.Invoke();
        }

        private class AcknowledgeListener : Java.Lang.Object, IAcknowledgePurchaseResponseListener
        {
            public void OnAcknowledgePurchaseResponse(BillingResult result)
            {
            }
        }
    }
}
