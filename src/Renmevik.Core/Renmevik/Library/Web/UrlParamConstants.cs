namespace Renmevik.Library.Web
{
    /// <summary>
    /// Utilitary class defining all URL parameter constants to use in the Web packages.
    /// </summary>
    public class UrlParamConstants
    {
        /// <summary>
        /// The constant of the session-less token URL parameter
        /// </summary>
        public const string SESSIONLESS_TOKEN_PARAM  = "SLToken";

        /// <summary>
        /// The name of the content reference URL parameter
        /// </summary>
        public const string CONTENTREF_PARAM = "CR";

        /// <summary>
        /// The constant of the application context URL parameter
        /// This contant corresponds to the name of the parameter collecting the application context
        /// inside the fragment URL part (the name is used to build the parameter inside the URL and must thus be kept short enough)
        /// </summary>
        public const string APPLICATION_CONTEXT     = "ctx";

        /// <summary>
        /// The content URL parameter name used to distinguish share type (see presenter website)
        /// This parameter must be immutable (short name on purpose)
        /// </summary>
        public const string SHARINGTYPE_PARAM       = "sh";

        /// <summary>
        /// The constant corresponding to "limited" sharing type for a document (see byPass Period and LAS features in the Presenter)
        /// This constant must be immutable
        /// </summary>
        public const string SHARINGTYPE_LIMITED     = "li";

        /// <summary>
        /// The content URL parameter name used to pass the access id to the corresponding content/document URL  (see byPass Period and LAS features)
        /// This parameter must be immutable (short name on purpose)
        /// </summary>
        public const string ACCESSID_PARAM          = "aid";

        /// <summary>
        /// The name of the collection context URL parameter
        /// </summary>
        public const string COLLECTION_CONTEXT_PARAM = "CL";

        /// <summary>
        /// The name of the login message URL parameter
        /// </summary>
        public const string LOGIN_MESSAGE_PARAM = "LMsg";

        /// <summary>
        /// The name of the login redirection URL parameter
        /// </summary>
        public const string LOGIN_REDIRECT_PARAM = "LRedirect";

        /// <summary>
        /// Name of the embed code identifier Url parameter
        /// </summary>
        public const string EMBED_CODE_ID = "ECID";

        /// <summary>
        /// Name of the embed code width Url parameter
        /// </summary>
        public const string EMBED_CODE_WIDTH = "ECW";

        /// <summary>
        /// Name of the embed code height Url parameter
        /// </summary>
        public const string EMBED_CODE_HEIGHT = "ECH";
        
        /// <summary>
        /// the constant value corresponding to TRUE value for collection set in URL in renmevik.tv context
        /// This value is supposed to be immutable (but is used anyway using its constant name and not the value, hence in theory we could change it, but it is advised not to)
        /// </summary>
        public const long COLLECTION_CONTEXT_ENABLER = 1;

        /// <summary>
        /// Flag indicating if web urls are built to include bookmarks (as per google crawler standards)
        /// </summary>
        public const bool ENABLE_GOOGLE_CRAWLER_TAG = true;
    }
}
