using Renmevik.Library.Base;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Dynamic;
using System.Runtime.Serialization;

namespace Renmevik.LibraryCore.WebServices
{
    /// <summary>
    /// With bare DataMember attributes the wire names follow the property names, so renaming a
    /// property here changes the XML.
    /// </summary>
    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific",
        Name = "PoolCollectionUploadInfo")]
    public class PoolCollectionUploadInfo
    {
        /// <summary>
        /// Id of the collection on the server
        /// </summary>
        private long m_collectionId;

        /// <summary>
        /// Id of the collection's content pool on the sever
        /// </summary>
        private long m_poolId;

        /// <summary>
        /// Exposed and serialised through CollectionName.
        /// </summary>
        private string m_collectionName;

        /// <summary>
        /// Id of the collection on the server
        /// </summary>
        [DataMember]
        public long CollectionId
        {
            get
            {
                return m_collectionId;
            }
            set
            {
                m_collectionId = value;
            }
        }

        /// <summary>
        /// Name of the collection on the server
        /// </summary>
        [DataMember]
        public string CollectionName
        {
            get
            {
                return m_collectionName;
            }
            set
            {
                m_collectionName = value;
            }
        }

        /// <summary>
        /// Id of the collection's content pool on the sever
        /// </summary>
        [DataMember]
        public long PoolId
        {
            get
            {
                return m_poolId;
            }
            set
            {
                m_poolId = value;
            }
        }
    }
}
