/*
 * Bridges the two Play billing callback interfaces to InAppSubscriptionViewModel.
 * PurchaseUpdatedListener receives results of user-launched purchase flows, and
 * PurchaseResponseListener receives results of the silent QueryPurchasesAsync call. Both rebuild
 * each purchase from its JSON and signature into a new list and pass it on, differing only in the
 * isUserAction flag (true and false). A null purchase list stays null, so the view model's null
 * handling applies.
 */
namespace Renmevik.Application.EasyCapture
{
    using System;
    using System.Collections.Generic;
    using Android.App;
    using Android.BillingClient.Api;

    public class PurchaseUpdatedListener : Java.Lang.Object, IPurchasesUpdatedListener
    {
        private InAppSubscriptionViewModel m_subscriptionViewmodel;

        public PurchaseUpdatedListener(InAppSubscriptionViewModel viewmodel)
        {
            m_subscriptionViewmodel = viewmodel;
        }

        public void OnPurchasesUpdated(BillingResult result, IList<Purchase> purchases)
        {
            List<Purchase> newPurchases = null;
            if (purchases != null)
            {
                newPurchases = new List<Purchase>();
                foreach (var purchase in purchases)
                {
                    // The rebuilt Purchase keeps the same JSON, so acknowledgement and SKU checks
                    // in the view model see the original data.
                    newPurchases.Add(new Purchase(purchase.OriginalJson, purchase.Signature));
                }
            }
            m_subscriptionViewmodel.OnPurchasesUpdated(result, newPurchases, true);
        }
       
    }

    
    public class PurchaseResponseListener : Java.Lang.Object, IPurchasesResponseListener
    {
        private InAppSubscriptionViewModel m_subscriptionViewmodel;

        public PurchaseResponseListener(InAppSubscriptionViewModel viewmodel)
        {
            m_subscriptionViewmodel = viewmodel;
        }

        public void OnQueryPurchasesResponse(BillingResult result, IList<Purchase> purchases)
        {
            List<Purchase> newPurchases = null;
            if(purchases != null)
            {
                newPurchases = new List<Purchase>();
                foreach (var purchase in purchases)
                {
                    newPurchases.Add(new Purchase(purchase.OriginalJson, purchase.Signature));
                }
            }
            
            m_subscriptionViewmodel.OnPurchasesUpdated(result, newPurchases, false);
        }
    }
}
