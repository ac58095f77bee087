/*
 * Pairs a numeric Id with a KeywordList for the web service data contract.
 */
using System.Xml.Serialization;
using System.Dynamic;
using System.Runtime.Serialization;
using Renmevik.Library.Base;

namespace Renmevik.LibraryCore.WebServices
{
    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific",
        Name = "KeywordListWithId")]
    public class KeywordListWithId
    {
        [DataMember(Name = "Id")]
        public long Id
        {
            get;
            set;
        }

        [DataMember(Name = "KeywordList")]
        public KeywordList KeywordList
        {
            get;
            set;
        }

        /// <summary>
        /// We may be called via serialization/deserialization that bypasses the constructor
        /// </summary>
        private void InitializeMembers()
        {
            Id = 0;
        }

        /// <summary>
        /// Runs before any member is read, since deserialization skips the constructor; resetting
        /// Id to 0 means a message without an Id element leaves it at zero.
        /// </summary>
        [OnDeserializing]
        public void Deserializing(StreamingContext sc)
        {
            InitializeMembers();
        }
    }
}
