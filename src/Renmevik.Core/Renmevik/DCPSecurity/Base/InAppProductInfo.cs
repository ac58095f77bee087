/*
 * Describes a product sold through the Apple or Google app stores, with the credentials and
 * license type tied to it, and classifies product ids by their prefix.
 */
namespace Renmevik.DCPSecurity.Base
{
    public class InAppProductInfo
    {
        public const string IN_APP_PRODUCT_ID_STARTS_WITH_FOR_APPLE = "com.renmevik.ios.";

        public const string IN_APP_PRODUCT_ID_STARTS_WITH_FOR_GOOGLE = "android.";

        public string InAppProductId { get; set; }

        public string SharedSecret { get; set; }

        public string AppName { get; set; }
        
        public string ClientEmail { get; set; }
        
        public string PrivateKey { get; set; }

        public LicenseTypeInfo LicenseType { get; set; }

        public bool IsAppleInApp { get { return IsAppleInAppFromProductId(InAppProductId); } }
        
        public bool IsGoogleInApp { get { return IsGoogleInAppFromProductId(InAppProductId); } }

        public static bool IsAppleInAppFromProductId(string inAppProductId)
        {
            // StartsWith is case-sensitive, so an id whose prefix differs only in case is not
            // matched. A null id throws NullReferenceException, and an id matching neither prefix
            // makes both checks false.
            return inAppProductId.StartsWith(IN_APP_PRODUCT_ID_STARTS_WITH_FOR_APPLE);
        }
        
        public static bool IsGoogleInAppFromProductId(string inAppProductId)
        {
            return inAppProductId.StartsWith(IN_APP_PRODUCT_ID_STARTS_WITH_FOR_GOOGLE);
        }
    }
}
