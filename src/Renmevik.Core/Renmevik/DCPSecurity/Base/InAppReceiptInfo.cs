using System;

namespace Renmevik.DCPSecurity.Base
{

    // Store one of the account's in app sales receipt properties.
    // Info that must NOT be accessible from the myD website. e.g. originalPurchaseToken
    public class InAppReceiptInfo
    {
        public int ReceiptId { get; set; }

        public string InAppProductId { get; set; }

        public int AccountId { get; set; }

        public ValidateReceiptOperationStatusEnum OperationStatus { get; set; }

        public string ReceiptData { get; set; }

        public string OriginalTransactionId { get; set; }

        /// <summary>
        /// This holds the raw status number from the store's validation reply, separate from
        /// OperationStatus.
        /// </summary>
        public int ValidationStatus { get; set; }

        public DateTime PurchaseDate { get; set; }

        public DateTime ExpirationDate { get; set; }

        public bool IsTrialPeriod { get; set; }

        public bool IsAutoRenewal { get; set; }


        #region Fields only for Google in app

        public string PurchaseToken { get; set; }

        public bool IsPurchaseValid { get; set; }

        public string LatestOrderId { get; set; }

        /// <summary>
        /// Stores the original purchase token. e.g. in case of renewing
        /// </summary>
        public string LinkedPurchaseToken { get; set; }

        public bool IsCanceledOrExpired { get; set; }

        public bool IsPurchaseAcknowledged { get; set; }

        public bool IsTestPurchase { get; set; }

        #endregion


        #region Fields only for Apple in app

        public string ClientSource { get; set; }

        #endregion


        #region Other Methods

        /// <summary>
        /// The store is derived from the product id. The Google-only and Apple-only fields are
        /// expected to be empty for the other store.
        /// </summary>
        public bool IsAppleInApp { get { return InAppProductInfo.IsAppleInAppFromProductId(InAppProductId); } }
        
        public bool IsGoogleInApp { get { return InAppProductInfo.IsGoogleInAppFromProductId(InAppProductId); } }

        #endregion
    }
}
