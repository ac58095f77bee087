using Renmevik.Library.Base;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Dynamic;
using System.Runtime.Serialization;


namespace Renmevik.LibraryCore.WebServices
{
    /// <summary>
    /// Same quota fields and short wire names as ContentPoolUploadInfo, plus a logo URL. Keep the
    /// names aligned when changing either class.
    /// </summary>
    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific",
        Name = "MDContentPoolUploadInfo")]
    public class MDContentPoolUploadInfo
    {
        /// <summary>
        /// Id of the pool on the server
        /// </summary>
        [DataMember(Name = "Id")]
        public long Id
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the pool
        /// </summary>
        [DataMember(Name = "Name")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Size of the media quota of the pool found in the record
        /// </summary>
        [DataMember(Name = "mqsib")]
        public long MediaQuotaSizeInBytes
        {
            get;
            set;
        }

        /// <summary>
        /// Size of the media contents of the pool found in the record
        /// </summary>
        [DataMember(Name = "ctfsib")]
        public long CurrentTotalMediaFileSizeInBytes
        {
            get;
            // Same unit as MediaQuotaSizeInBytes.
            set;
        }

        /// <summary>
        /// Url containing the logo (image) to be displayed in the pool name
        /// </summary>
        [DataMember(Name = "cplu")]
        public string ContentPoolLogoURL
        {
            // Serialised under its own short name, which differs from MDContentPoolInfo.LogoUrl.
            get;
            set;
        }
    }
}
