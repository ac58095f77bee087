namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Validate Receipt Status enum
    /// </summary>
    public enum ValidateReceiptOperationStatusEnum
    {
        /// <summary>
        /// Successful
        /// </summary>
        ValidateReceiptOk,

        /// <summary>
        /// The in-app product id is missing
        /// </summary>
        InAppProductIdMissing,

        /// <summary>
        /// Validate receipt failed
        /// </summary>
        ValidateReceiptFailed,

        /// <summary>
        /// The productid in the receipt is not configured in the receipt validation
        /// service or references a potentially different application
        /// </summary>
        InvalidInAppProductId,

        /// <summary>
        /// The purchase referenced by the specified transaction cannot be licensed
        /// since it was already used to license the validated product
        /// </summary>
        OriginalTransactionUsed,

        /// <summary>
        /// The provided purchase is not valid to license the validated product
        /// </summary>
        InvalidLicense,

        /// <summary>
        /// The specified purchase could not be saved due an error in the license store (database).
        /// </summary>
        UpdateLicenseFailed,

        /// <summary>
        /// The kind of purchase is invalid or missing
        /// </summary>
        InvalidPurchaseKind,

        /// <summary>
        /// The purchase is invalid
        /// </summary>
        InvalidPurchase,

        /// <summary>
        /// Either start or end date are invalid or in wrong temporal order
        /// </summary>
        InvalidStartAndEnd,

        /// <summary>
        /// The license/subscription subject of the validation request received was found
        /// to be canceled with iTunes
        /// </summary>
        IsCanceledOrExpired,

        /// <summary>
        /// The Google play purchase token( from details) is already used
        /// </summary>
        PurchaseTokenUsed,

        /// <summary>
        /// Validate Receipt not successful
        /// </summary>
        ValidateReceiptNotOk = 99,
    }
}
