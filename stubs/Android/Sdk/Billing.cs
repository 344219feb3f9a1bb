// Stand-in for Google Play Billing 4 (Android.BillingClient.Api). It answers unpaid: the user owns nothing, product
// details exist for the subscriptions the app asks (annual1, monthly1), and a purchase flow ends as cancelled by the
// user. Only a test's own call, BillingStandIn.AddPurchase, makes a purchase exist; as on Play, a subscription is listed
// while the user owns it (renewing, or until its period ends).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace Android.BillingClient.Api
{
    public static class BillingStandIn
    {
        internal static readonly List<BillingClient> Clients = new List<BillingClient>();

        // The products the store knows: sku → (price, title, subscription period).
        public static Dictionary<string, (string Price, string Title, string Period)> Products { get; } = new Dictionary<string, (string, string, string)>
        {
            ["annual1"] = ("£24.99", "Annual subscription", "P1Y"),
            ["monthly1"] = ("£4.49", "Monthly subscription", "P1M"),
        };

        public static List<Purchase> Purchases { get; } = new List<Purchase>();

        // Makes the user own a subscription (bought now, or at purchaseTime) and tells every connected client's purchases
        // listener, on the UI thread.
        public static Purchase AddPurchase(string sku, bool autoRenewing = true, DateTimeOffset? purchaseTime = null)
        {
            var purchase = new Purchase(sku, autoRenewing, (purchaseTime ?? DateTimeOffset.UtcNow).ToUnixTimeMilliseconds());
            lock (Purchases) Purchases.Add(purchase);
            foreach (var client in Clients.ToList()) client.NotifyPurchases(BillingResult.Of(BillingResponseCode.Ok), new List<Purchase> { purchase });
            return purchase;
        }

        // Forgets the purchases, and ends the connections of an earlier run (each client hears its service disconnect).
        public static void Reset()
        {
            lock (Purchases) Purchases.Clear();
            List<BillingClient> clients;
            lock (Clients) { clients = Clients.ToList(); Clients.Clear(); }
            foreach (var client in clients) client.Disconnected();
        }

        // As Play lists them: a subscription is owned while it renews, or until the period it was bought for ends.
        internal static bool Owned(Purchase p)
        {
            var bought = DateTimeOffset.FromUnixTimeMilliseconds(p.PurchaseTime);
            return p.IsAutoRenewing || (Products[p.Skus[0]].Period == "P1Y" ? bought.AddYears(1) : bought.AddMonths(1)) > DateTimeOffset.UtcNow;
        }
    }

    public enum BillingResponseCode
    {
        ServiceTimeout = -3, FeatureNotSupported = -2, ServiceDisconnected = -1, Ok = 0, UserCancelled = 1, ServiceUnavailable = 2,
        BillingUnavailable = 3, ItemUnavailable = 4, DeveloperError = 5, Error = 6, ItemAlreadyOwned = 7, ItemNotOwned = 8
    }

    public class BillingResult : Java.Lang.Object
    {
        public BillingResponseCode ResponseCode { get; private set; }
        public string DebugMessage { get; private set; } = "";
        internal static BillingResult Of(BillingResponseCode code, string message = "") => new BillingResult { ResponseCode = code, DebugMessage = message };
    }

    public interface IPurchasesUpdatedListener : Android.Runtime.IJavaObject { void OnPurchasesUpdated(BillingResult result, IList<Purchase> purchases); }
    public interface IBillingClientStateListener : Android.Runtime.IJavaObject { void OnBillingSetupFinished(BillingResult result); void OnBillingServiceDisconnected(); }
    public interface ISkuDetailsResponseListener : Android.Runtime.IJavaObject { void OnSkuDetailsResponse(BillingResult result, IList<SkuDetails> skuDetails); }
    public interface IAcknowledgePurchaseResponseListener : Android.Runtime.IJavaObject { void OnAcknowledgePurchaseResponse(BillingResult result); }

    public class BillingClient : Java.Lang.Object
    {
        private readonly IPurchasesUpdatedListener _listener;
        private BillingClient(IPurchasesUpdatedListener listener) => _listener = listener;

        public static Builder NewBuilder(Context context) => new Builder();
        public bool IsReady { get; private set; }

        private IBillingClientStateListener _stateListener;

        public void StartConnection(IBillingClientStateListener listener)
        {
            IsReady = true;
            _stateListener = listener;
            lock (BillingStandIn.Clients) BillingStandIn.Clients.Add(this);
            AndroidDevice.Post(() => listener.OnBillingSetupFinished(BillingResult.Of(BillingResponseCode.Ok)));
        }

        public void EndConnection()
        {
            IsReady = false;
            lock (BillingStandIn.Clients) BillingStandIn.Clients.Remove(this);
        }

        public void QuerySkuDetailsAsync(SkuDetailsParams skuParams, ISkuDetailsResponseListener listener)
        {
            var details = Details(skuParams);
            AndroidDevice.Post(() => listener.OnSkuDetailsResponse(BillingResult.Of(BillingResponseCode.Ok), details));
        }

        public Task<QuerySkuDetailsResult> QuerySkuDetailsAsync(SkuDetailsParams skuParams)
            => Task.FromResult(new QuerySkuDetailsResult(BillingResult.Of(BillingResponseCode.Ok), Details(skuParams)));

        public Purchase.PurchasesResult QueryPurchases(string skuType)
        {
            // The skuType argument is ignored, so owned purchases of every type are listed,
            // whereas Play returns only purchases of the requested type.
            lock (BillingStandIn.Purchases)
                return new Purchase.PurchasesResult(BillingResult.Of(BillingResponseCode.Ok), BillingStandIn.Purchases.Where(BillingStandIn.Owned).ToList());
        }

        // Unpaid: the flow is recorded and ends as cancelled by the user.
        public BillingResult LaunchBillingFlow(Activity activity, BillingFlowParams flowParams)
        {
            AndroidDevice.Record($"Billing.LaunchBillingFlow {flowParams.SkuDetails?.Sku}");
            // The cancelled result is both returned and sent to the purchases listener; on Play
            // the call returns Ok once the flow opens, and only the listener hears that the user
            // cancelled.
            var result = BillingResult.Of(BillingResponseCode.UserCancelled, "No purchase on the console device");
            NotifyPurchases(result, null);
            return result;
        }

        public void AcknowledgePurchase(AcknowledgePurchaseParams ackParams, IAcknowledgePurchaseResponseListener listener)
        {
            lock (BillingStandIn.Purchases)
                foreach (var p in BillingStandIn.Purchases.Where(p => p.PurchaseToken == ackParams.PurchaseToken)) p.IsAcknowledged = true;
            AndroidDevice.Post(() => listener.OnAcknowledgePurchaseResponse(BillingResult.Of(BillingResponseCode.Ok)));
        }

        internal void Disconnected()
        {
            IsReady = false;
            _stateListener?.OnBillingServiceDisconnected();
        }

        internal void NotifyPurchases(BillingResult result, IList<Purchase> purchases)
        {
            if (_listener != null) AndroidDevice.Post(() => _listener.OnPurchasesUpdated(result, purchases));
        }

        /// <summary>
        /// Matches by sku alone and ignores the requested type, so an inapp query for annual1 still
        /// gets details; Play returns no details for a sku asked under the wrong type.
        /// </summary>
        private static List<SkuDetails> Details(SkuDetailsParams skuParams)
            => skuParams.Skus.Where(BillingStandIn.Products.ContainsKey)
                .Select(s => new SkuDetails(s, skuParams.SkuType, BillingStandIn.Products[s])).ToList();

        public class Builder : Java.Lang.Object
        {
            private IPurchasesUpdatedListener _listener;
            public Builder SetListener(IPurchasesUpdatedListener listener) { _listener = listener; return this; }
            /// <summary>
            /// Pending purchases are not tracked here; Play Billing 4 requires this call, and Build
            /// throws when it was skipped.
            /// </summary>
            public Builder EnablePendingPurchases() => this;
            /// <summary>
            /// Builds even without a listener, while Play's Build throws when no purchases listener
            /// was set.
            /// </summary>
            public BillingClient Build() => new BillingClient(_listener);
        }

        public static class SkuType
        {
            public const string Inapp = "inapp";
            public const string Subs = "subs";
        }
    }

    public class SkuDetails : Java.Lang.Object
    {
        internal SkuDetails(string sku, string type, (string Price, string Title, string Period) product)
        {
            // Description repeats the title, whereas Play supplies a separate product description.
            Sku = sku; Type = type; Price = product.Price; Title = product.Title; Description = product.Title; SubscriptionPeriod = product.Period;
        }
        public string Sku { get; }
        public string Type { get; }
        public string Price { get; }
        public string Title { get; }
        public string Description { get; }
        public string SubscriptionPeriod { get; }
        public string PriceCurrencyCode => "GBP";
    }

    public class SkuDetailsParams : Java.Lang.Object
    {
        internal IList<string> Skus { get; private set; } = new List<string>();
        internal string SkuType { get; private set; }
        public static Builder NewBuilder() => new Builder();

        public class Builder : Java.Lang.Object
        {
            private readonly SkuDetailsParams _params = new SkuDetailsParams();
            public Builder SetSkusList(IList<string> skus) { _params.Skus = skus; return this; }
            public Builder SetType(string type) { _params.SkuType = type; return this; }
            public SkuDetailsParams Build() => _params;
        }
    }

    public class QuerySkuDetailsResult : Java.Lang.Object
    {
        public QuerySkuDetailsResult(BillingResult result, IList<SkuDetails> skuDetails) { Result = result; SkuDetails = skuDetails; }
        public BillingResult Result { get; }
        public IList<SkuDetails> SkuDetails { get; }
    }

    public class BillingFlowParams : Java.Lang.Object
    {
        internal SkuDetails SkuDetails { get; private set; }
        public static Builder NewBuilder() => new Builder();

        public class Builder : Java.Lang.Object
        {
            private readonly BillingFlowParams _params = new BillingFlowParams();
            public Builder SetSkuDetails(SkuDetails skuDetails) { _params.SkuDetails = skuDetails; return this; }
            public BillingFlowParams Build() => _params;
        }
    }

    public class AcknowledgePurchaseParams : Java.Lang.Object
    {
        internal string PurchaseToken { get; private set; }
        public static Builder NewBuilder() => new Builder();

        public class Builder : Java.Lang.Object
        {
            private readonly AcknowledgePurchaseParams _params = new AcknowledgePurchaseParams();
            public Builder SetPurchaseToken(string token) { _params.PurchaseToken = token; return this; }
            public AcknowledgePurchaseParams Build() => _params;
        }
    }

    public enum PurchaseState { UnspecifiedState = 0, Purchased = 1, Pending = 2 }

    public class Purchase : Java.Lang.Object
    {
        internal Purchase(string sku, bool autoRenewing, long time)
        {
            Skus = new List<string> { sku };
            IsAutoRenewing = autoRenewing;
            PurchaseTime = time;
            PurchaseToken = "token-" + sku + "-" + time;
            OrderId = "GPA.stand-in-" + time;
        }
        public IList<string> Skus { get; }
        public bool IsAutoRenewing { get; }
        public long PurchaseTime { get; }
        public string PurchaseToken { get; }
        public string OrderId { get; }
        /// <summary>
        /// Always Purchased here, while a Play purchase can also be Pending or UnspecifiedState.
        /// </summary>
        public PurchaseState PurchaseState => PurchaseState.Purchased;
        public bool IsAcknowledged { get; internal set; }

        public class PurchasesResult : Java.Lang.Object
        {
            public PurchasesResult(BillingResult billingResult, IList<Purchase> purchases) { BillingResult = billingResult; PurchasesList = purchases; }
            public BillingResult BillingResult { get; }
            public BillingResponseCode ResponseCode => BillingResult.ResponseCode;
            public IList<Purchase> PurchasesList { get; }
        }
    }
}
