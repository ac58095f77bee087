/*
 * Adds to the partial web-service adapter class a protected nested enum with two explicitly
 * numbered members, visible only to the adapter and classes derived from it.
 */
using System.ServiceModel;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// Wrapper class for the WebServiceClient class (C.F. wswrappers project). 
    /// </summary>
    public partial class WebServiceClientRenmevikSoftwareAdapter : IWebServiceClientReadAccess, IWebServiceClientWriteAccess, IWebServiceClientManageContent,
        IWebServiceClientUpload, IWebServiceClientAccess, IWebServiceClientAccount, IWebServiceClientActivation
    {
        protected enum UPLOADABLEPOOLSET
        {
            /// <summary>
            /// Explicit numbers keep each member's integer value fixed, and 0 is also the default
            /// value of an unset field or variable of this enum type.
            /// </summary>
            LEGACY_ALL = 0,
            INCLUDE_EXPIRED_NO_SUPERADMIN = 1,
        }
    }
}
