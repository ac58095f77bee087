using Renmevik.Library.Base;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Dynamic;
using System.Runtime.Serialization;

namespace Renmevik.LibraryCore.WebServices
{
    /// <summary>
    /// Uses long, readable wire names. PoolCollectionInfo carries the same three fields under short
    /// names, so the two are not interchangeable on the wire.
    /// </summary>
    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific",
        Name = "MDPoolCollectionUploadInfo")]
    public class MDPoolCollectionUploadInfo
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
        /// The collection name is a member only through the property below.
        /// </summary>
        private string m_collectionName;

        /// <summary>
        /// Id of the collection on the server
        /// </summary>
        [DataMember(Name = "CollectionId")]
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
        [DataMember(Name = "CollectionName")]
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
        [DataMember(Name = "PoolId")]
        public long PoolId
        {
            // Links the collection to its pool. Both ids refer to server records.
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
