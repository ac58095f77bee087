using Renmevik.Library.Base;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Dynamic;
using System.Runtime.Serialization;

namespace Renmevik.LibraryCore.WebServices
{
    /// <summary>
    /// Wire contract for one content pool's quota data. The namespace and Name form the contract
    /// identity shared with the server, so changing either breaks exchange with peers that use the
    /// current values.
    /// </summary>
    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific",
        Name = "ContentPoolUploadInfo")]
    public class ContentPoolUploadInfo
    {
        /// <summary>
        /// Id of the pool on the server
        /// </summary>
        private long m_id;

        /// <summary>
        /// Name of the pool
        /// </summary>
        private string m_name;

        /// <summary>
        /// Id of the pool found in record
        /// </summary>
        [DataMember]
        public long Id
        {
            get
            {
                return this.m_id;
            }
            set
            {
                m_id = value;
            }
        }

        /// <summary>
        /// Name of the pool
        /// </summary>
        [DataMember]
        public string Name
        {
            get
            {
                return this.m_name;
            }
            set
            {
                m_name = value;
            }
        }

        /// <summary>
        /// Size of the media quota of the pool found in the record
        /// </summary>
        [DataMember(Name = "mqsib")]
        public long MediaQuotaSizeInBytes
        {
            // Serialised under the short member name in the attribute, not the property name.
            // Renaming the property is harmless, but changing the attribute name breaks the wire
            // format.
            get;
            set;
        }

        /// <summary>
        /// Size of the media contents of the pool found in the record
        /// </summary>
        [DataMember(Name = "ctfsib")]
        public long CurrentTotalMediaFileSizeInBytes
        {
            // Kept in the same unit as MediaQuotaSizeInBytes, so callers can compare the two
            // directly against the quota.
            get;
            set;
        }

    }
}
