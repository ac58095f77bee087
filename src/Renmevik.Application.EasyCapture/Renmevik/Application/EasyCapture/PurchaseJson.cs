namespace Renmevik.Application.EasyCapture
{
    using System;
    using Android.BillingClient.Api;

    //https://developers.google.com/android-publisher/api-ref/rest/v3/purchases.products#resource:-productpurchase
    internal class PurchaseJson
    {
        public PurchaseJson()
        {
            // Defaults to false so a JSON record without the acknowledged key reads as not
            // acknowledged.
            this.acknowledged = false;
        }

        // unique order id for the transaction. This corresponds to the Google Payments order ID.
        public string orderId { get; set; }

        // application package on the device
        public string packageName { get; set; }

        // id for the purchase item
        public string productId { get; set; }

        // time the product was purchased
        public DateTime purchaseTime { get; set; }

        // state of the purchase
        public PurchaseState purchaseState { get; set; }

        // token that can be used to uniquely identify a purchase for a given item and user pair. The token will change with each purchase of an item and user
        public string purchaseToken { get; set; }

        // indicates is the subscription automatically renews (will not get if his is a regular app purchase)
        public bool autoRenewing { get; set; }

        // indicates if the item is marked as acknowledged
        public bool acknowledged { get; set; }
    }
}
