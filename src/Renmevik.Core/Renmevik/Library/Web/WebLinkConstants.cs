/*
 * Fixed absolute URLs, grouped by product, for site pages, app-store and feedback redirects, and
 * social profiles. Each value is a complete literal, so none depends on a configured host, unlike
 * PermaLinkBuilder, which can target a development host. All use plain http except the
 * delete-account link.
 */
namespace Renmevik.Library.Web
{
    public static class WebLinkConstants
    {
        // myRenmevik
        public const string DTV_TERMS_AND_CONDITIONS = "http://www.videoportal.example/Links/TermsAndConditions";
        public const string DTV_PRIVACYPOLICY = "http://www.videoportal.example/Links/PrivacyPolicy";
        /// <summary>
        /// Unlike the other links in this group, this path has no Links/ segment.
        /// </summary>
        public const string DTV_FORGOTLOGIN = "http://www.videoportal.example/ForgotLogin";
        public const string DTV_DELETEACCOUNT = "https://www.videoportal.example/Links/DeleteAccount";

        // Renmevik Express
        public const string DEXPRESS_PROMO = "http://www.productsite.example/Express/Promo";
        /// <summary>
        /// The App Store and Google Play links are separate constants, so the caller picks the
        /// store for its platform.
        /// </summary>
        public const string DEXPRESS_DOWNLOAD = "http://www.productsite.example/Express/AppStore"; 
        public const string DEXPRESS_DOWNLOAD_ANDROID = "http://www.productsite.example/Express/GooglePlay";
        public const string DEXPRESS_FEEDBACK = "http://www.productsite.example/Express/Feedback";		
        /// <summary>
        /// The gift and rate variants reuse a store path and differ only by a bare query flag with
        /// no value, such as "?gift".
        /// </summary>
        public const string DEXPRESS_GIFT = "http://www.productsite.example/Express/AppStore?gift";
        public const string DEXPRESS_RATE = "http://www.productsite.example/Express/AppStore?rate";        
        /// <summary>
        /// iOS 7 has its own rating link, told apart only by the "rateios7" flag.
        /// </summary>
        public const string DEXPRESS_RATE_IOS7 = "http://www.productsite.example/Express/AppStore?rateios7";
        public const string DEXPRESS_RATE_ANDROID = "http://www.productsite.example/Express/GooglePlay?rate";		
        public const string DEXPRESS_BLOG = "http://www.productsite.example/Express/Blog";
        public const string DEXPRESS_ABOUT = "http://www.productsite.example/Express/About";

        // myRenmevik Express
        public const string MYDEXPRESS_PROMO = "http://www.productsite.example/myRenmevikExpress/Promo";
        /// <summary>
        /// This group matches the Renmevik Express group path for path; only the product segment
        /// differs.
        /// </summary>
        public const string MYDEXPRESS_DOWNLOAD = "http://www.productsite.example/myRenmevikExpress/AppStore"; 
        public const string MYDEXPRESS_DOWNLOAD_ANDROID = "http://www.productsite.example/myRenmevikExpress/GooglePlay";
        public const string MYDEXPRESS_FEEDBACK = "http://www.productsite.example/myRenmevikExpress/Feedback";		
        public const string MYDEXPRESS_GIFT = "http://www.productsite.example/myRenmevikExpress/AppStore?gift";
        public const string MYDEXPRESS_RATE = "http://www.productsite.example/myRenmevikExpress/AppStore?rate";        
        public const string MYDEXPRESS_RATE_IOS7 = "http://www.productsite.example/myRenmevikExpress/AppStore?rateios7";
        public const string MYDEXPRESS_RATE_ANDROID = "http://www.productsite.example/myRenmevikExpress/GooglePlay?rate";		
        public const string MYDEXPRESS_BLOG = "http://www.productsite.example/myRenmevikExpress/Blog";
        public const string MYDEXPRESS_ABOUT = "http://www.productsite.example/myRenmevikExpress/About";

        // Renmevik Note
        public const string DFNOTE_PROMO = "http://www.productsite.example/Note/Promo";        
        public const string DFNOTE_FEEDBACK = "http://www.productsite.example/Note/Feedback";
        public const string DFNOTE_APPSTORE = "http://www.productsite.example/Note/AppStore"; 
        public const string DFNOTE_GOOGLE_PLAY = " http://www.productsite.example/Note/GooglePlay"; 
        /// <summary>
        /// This link points at the Note import page, under the Import path segment.
        /// </summary>
        public const string DFNOTE_DF7 = "http://www.productsite.example/Note/Import";
        public const string DFNOTE_BLOG = "http://www.productsite.example/Note/Blog";
        public const string DFNOTE_ABOUT = "http://www.productsite.example/Note/About";

        // easyTag
        public const string EASYTAG_FEEDBACK = "http://www.productsite.example/easytag/feedback";

        // Renmevik Web
        public const string RENMEVIK_FACEBOOK = "http://www.facebook.com/renmevik";
        /// <summary>
        /// These two point at outside social sites rather than the product site.
        /// </summary>
        public const string RENMEVIK_TWITTER = "http://twitter.com/renmevik";

        //myRenmevik links
        public const string MYRENMEVIK_PROMO_ANDROID = "http://www.productsite.example/Mobile?df_source=Android";
        /// <summary>
        /// Both Android links pass df_source=Android as a query parameter on different pages.
        /// </summary>
        public const string MYRENMEVIK_PLANS_ANDROID = "http://www.productsite.example/Plans?df_source=Android";
    }
}
