using System.Runtime.Serialization;

using Renmevik.Library.Base;


namespace Renmevik.Library.Web
{
    /// <summary>
    /// This class represents the context in which an Edition has been launched. Mainly it consists
    /// in the current renmevik.tv context (user,channel,match,...) associated with a security token
    /// (so that the cycle of Get/Set operations fits in the same session.
    /// </summary>
    [DataContract]
    public class EditionContext
    {
        /// <summary>
        /// The security token
        /// </summary>
        [DataMember]
        public string SecurityToken { get; set; }

        /// <summary>
        /// The user id
        /// </summary>
        [DataMember]
        public long UserId { get; set; }

        /// <summary>
        /// The channel id
        /// </summary>
        [DataMember]
        public long ChannelId { get; set; }

        /// <summary>
        /// the collection id
        /// </summary>
        [DataMember]
        public long CollectionId { get; set; }

        /// <summary>
        /// The match id
        /// </summary>
        [DataMember]
        public long MatchId { get; set; }

        /// <summary>
        /// The channel name
        /// </summary>
        [DataMember]
        public string ChannelName { get; set; }

        /// <summary>
        /// The collection name
        /// </summary>
        [DataMember]
        public string CollectionName { get; set; }

        /// <summary>
        /// the match name
        /// </summary>
        [DataMember]
        public string MatchName { get; set; }
    }
}
