using Renmevik.Library.Base;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Dynamic;
using System.Runtime.Serialization;


namespace Renmevik.LibraryCore.WebServices
{
    /// <summary>
    /// Same fields as MDPoolCollectionUploadInfo, but with short wire names. Changing them breaks
    /// peers reading this contract.
    /// </summary>
    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific",
        Name = "PoolCollectionInfo")]
    public class PoolCollectionInfo
    {
        /// <summary>
        /// Id of the collection on the server
        /// </summary>
        private long m_collectionId;

        /// <summary>
        /// Id of the collection's content pool on the sever
        /// </summary>
        private long m_poolId;

        private string m_collectionName;

        /// <summary>
        /// Id of the collection on the server
        /// </summary>
        [DataMember(Name = "ci")]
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
        [DataMember(Name = "cn")]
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
        [DataMember(Name = "pi")]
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
