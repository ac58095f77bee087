// Stand-in for Google Play billing (Xamarin.Android.Google.BillingClient, the SKU-based
// Android.BillingClient.Api), called members only. It answers unpaid: the store connects, offers
// no product, holds no purchase and completes no purchase flow. Only a test's own call to
// BillingClient.SetStoreForTest may set otherwise.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Android.BillingClient.Api
{
    public enum BillingResponseCode
    {
        ServiceTimeout = -3,
        FeatureNotSupported = -2,
        ServiceDisconnected = -1,
        Ok = 0,
        UserCanceled = 1,
        ServiceUnavailable = 2,
        BillingUnavailable = 3,
        ItemUnavailable = 4,
        DeveloperError = 5,
        Error = 6,
        ItemAlreadyOwned = 7,
        ItemNotOwned = 8,
    }

    public enum PurchaseState
    {
        UnspecifiedState = 0,
        Purchased = 1,
        Pending = 2,
    }

    public partial class BillingResult : Java.Lang.Object
    {
        public BillingResponseCode ResponseCode { get; private set; }
        public string DebugMessage { get; private set; }

        public static Builder NewBuilder()
        {
            return new Builder();
        }

        public partial class Builder
        {
            private BillingResponseCode m_code;
            private string m_message = string.Empty;

            public Builder SetResponseCode(BillingResponseCode code) { m_code = code; return this; }
            public Builder SetDebugMessage(string message) { m_message = message; return this; }
            public BillingResult Build() { return new BillingResult { ResponseCode = m_code, DebugMessage = m_message }; }
        }
    }

    public partial class SkuDetails : Java.Lang.Object
    {
        public SkuDetails(string sku, string title, string price, string subscriptionPeriod)
        {
            Sku = sku;
            Title = title;
            Price = price;
            SubscriptionPeriod = subscriptionPeriod;
        }

        public string Sku { get; private set; }
        public string Title { get; private set; }
        public string Price { get; private set; }
        public string SubscriptionPeriod { get; private set; }
    }

    public partial class Purchase : Java.Lang.Object
    {
        public Purchase(string originalJson, string signature)
        {
            OriginalJson = originalJson;
            Signature = signature;
        }

        public string OriginalJson { get; private set; }
        public string Signature { get; private set; }
        public string PurchaseToken { get; set; }
        public PurchaseState PurchaseState { get; set; }
        public IList<string> Skus { get; set; } = new List<string>();
    }

    public partial class QuerySkuDetailsResult
    {
        public BillingResult Result { get; set; }
        public IList<SkuDetails> SkuDetails { get; set; }
    }

    public partial interface IPurchasesUpdatedListener
    {
        void OnPurchasesUpdated(BillingResult result, IList<Purchase> purchases);
    }

    public partial interface IPurchasesResponseListener
    {
        void OnQueryPurchasesResponse(BillingResult result, IList<Purchase> purchases);
    }

    public partial class SkuDetailsParams
    {
        public IList<string> Skus { get; private set; }
        public string Type { get; private set; }

        public static Builder NewBuilder() { return new Builder(); }

        public partial class Builder
        {
            private readonly SkuDetailsParams m_params = new SkuDetailsParams();
            public Builder SetSkusList(IList<string> skus) { m_params.Skus = skus; return this; }
            public Builder SetType(string type) { m_params.Type = type; return this; }
            public SkuDetailsParams Build() { return m_params; }
        }
    }

    public partial class BillingFlowParams
    {
        public SkuDetails SkuDetails { get; private set; }

        public static Builder NewBuilder() { return new Builder(); }

        public partial class Builder
        {
            private readonly BillingFlowParams m_params = new BillingFlowParams();
            public Builder SetSkuDetails(SkuDetails details) { m_params.SkuDetails = details; return this; }
            public BillingFlowParams Build() { return m_params; }
        }
    }

    public partial class AcknowledgePurchaseParams
    {
        public string PurchaseToken { get; private set; }

        public static Builder NewBuilder() { return new Builder(); }

        public partial class Builder
        {
            private readonly AcknowledgePurchaseParams m_params = new AcknowledgePurchaseParams();
            public Builder SetPurchaseToken(string token) { m_params.PurchaseToken = token; return this; }
            public AcknowledgePurchaseParams Build() { return m_params; }
        }
    }

    public partial class BillingClient : Java.Lang.Object
    {
        public static partial class SkuType
        {
            public const string Inapp = "inapp";
            public const string Subs = "subs";
        }

        // What the store offers and holds: nothing, unless a test sets it.
        private static IList<SkuDetails> g_products = new List<SkuDetails>();
        private static IList<Purchase> g_purchases = new List<Purchase>();
        private static BillingResponseCode g_flowResponse = BillingResponseCode.BillingUnavailable;

        // For tests only: what the store offers, holds and answers to a purchase flow.
        public static void SetStoreForTest(IList<SkuDetails> products, IList<Purchase> purchases, BillingResponseCode flowResponse)
        {
            g_products = products ?? new List<SkuDetails>();
            g_purchases = purchases ?? new List<Purchase>();
            g_flowResponse = flowResponse;
        }

        private IPurchasesUpdatedListener m_listener;

        public bool IsReady { get; private set; }

        public static Builder NewBuilder(Android.Content.Context context)
        {
            return new Builder();
        }

        public Task<BillingResult> StartConnectionAsync()
        {
            IsReady = true;
            return Task.FromResult(Ok());
        }

        public Task<QuerySkuDetailsResult> QuerySkuDetailsAsync(SkuDetailsParams parameters)
        {
            var found = new List<SkuDetails>();
            foreach (var product in g_products)
            {
                if (parameters.Skus == null || parameters.Skus.Contains(product.Sku))
                    found.Add(product);
            }
            return Task.FromResult(new QuerySkuDetailsResult { Result = Ok(), SkuDetails = found });
        }

        public void QueryPurchasesAsync(string skuType, IPurchasesResponseListener listener)
        {
            listener.OnQueryPurchasesResponse(Ok(), new List<Purchase>(g_purchases));
        }

        public BillingResult LaunchBillingFlow(Android.App.Activity activity, BillingFlowParams parameters)
        {
            var result = BillingResult.NewBuilder().SetResponseCode(g_flowResponse).Build();
            if (g_flowResponse == BillingResponseCode.Ok && m_listener != null)
                m_listener.OnPurchasesUpdated(result, new List<Purchase>(g_purchases));
            return result;
        }

        public Task<BillingResult> AcknowledgePurchaseAsync(AcknowledgePurchaseParams parameters)
        {
            return Task.FromResult(Ok());
        }

        private static BillingResult Ok()
        {
            return BillingResult.NewBuilder().SetResponseCode(BillingResponseCode.Ok).Build();
        }

        public partial class Builder
        {
            private readonly BillingClient m_client = new BillingClient();
            public Builder SetListener(IPurchasesUpdatedListener listener) { m_client.m_listener = listener; return this; }
            public Builder EnablePendingPurchases() { return this; }
            public BillingClient Build() { return m_client; }
        }
    }
}
