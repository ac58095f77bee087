using System.Linq;

using System.Runtime.Serialization;

using Renmevik.Library.Base;

namespace Renmevik.Library.Web
{
    /// <summary>
    /// Data contract to carry a <see cref="KeywordList" />
    /// and a Id of <see cref="SegmentSearchInfo" />, representing a segment with ONLY
    /// the keywords given in the keyword list. This is used when the caller, a client
    /// interface, wants additional information on keywords. 
    /// The client would initialize the keyword list with some default 'empty' values
    /// for each keyword (eg a default empty Description). After a call to the server,
    /// a segment is associated to the keywordlist, in which the keywords are filled
    /// with the maximum info the server can provide (eg Description) from SegmentKeyword objects.
    /// Note that the caller can then notice which keyword are NOT found by comparing segment count
    /// parameters. The Segment count inside SegmentSearchInfo could differ from the CPAAs in list
    /// provided by the caller.
    /// </summary>
    [DataContract]
    public class KeywordListWithId
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public KeywordListWithId()
        {
        }

        /// <summary>
        /// The Id to associate
        /// </summary>
        [DataMember]
        public long Id { get; set; }

        /// <summary>
        /// The KeywordList to associate
        /// </summary>
        [DataMember]
        public KeywordList KeywordList { get; set; }

        /// <summary>
        /// Resets Id before deserialization. The serializer does not run constructors, so a stream
        /// without "Id" leaves it at 0.
        /// </summary>
        void InitializeMembers()
        {
            // Default init
            Id = 0;
        }

        // Implementing the OnDeserializing method
        /// <summary>
        /// [DataContract]
        /// </summary>
        /// <param name="sc"></param>
        [OnDeserializing]
        public void Deserializing(StreamingContext sc)
        {
            // New data members will take default value as assigned here
            InitializeMembers();
        }
    }
}
