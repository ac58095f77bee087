/*
 * Records one in-app purchase of an account and tells its store from the product id, using the
 * shared prefix checks in InAppProductInfo.
 */
using System;

namespace Renmevik.DCPSecurity.Base
{

    // Store one of the account's in app purchase properties.
    // Info that must be accessible from the myD website
    public class InAppPurchaseInfo
    {
        public int PurchaseId { get; set; }

        public string InAppProductId { get; set; }

        public int AccountId { get; set; }

        public int LicenseId { get; set; }

        public string LatestReceiptData { get; set; }

        public string OriginalTransactionId { get; set; }

        public string PurchaseToken { get; set; }

        public bool IsTestPurchase { get; set; }

        public DateTime LatestExpirationDate { get; set; }

        public DateTime LatestChangeDate { get; set; }

        /// <summary>
        /// Both flags read InAppProductId on each access, so a null id throws
        /// NullReferenceException, e.g. on an instance just built by the empty constructor.
        /// </summary>
        public bool IsAppleInApp { get { return InAppProductInfo.IsAppleInAppFromProductId(InAppProductId); } }
        
        public bool IsGoogleInApp { get { return InAppProductInfo.IsGoogleInAppFromProductId(InAppProductId); } }

        public InAppPurchaseInfo()
        {
        }
    }
}
