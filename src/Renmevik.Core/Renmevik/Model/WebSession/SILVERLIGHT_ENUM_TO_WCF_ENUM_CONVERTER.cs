using System;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// Maps the client's enums onto the WCF contracts' enums of the same member names.
    /// </summary>
    public static class SILVERLIGHT_ENUM_TO_WCF_ENUM_CONVERTER
    {
        public static GetPoolCollectionServiceKindEnum Convert(ContentPoolInfoServiceKind kind)
        {
            return (GetPoolCollectionServiceKindEnum)Enum.Parse(typeof(GetPoolCollectionServiceKindEnum), kind.ToString());
        }
    }
}
