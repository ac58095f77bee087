/*
 * Data contract of one subscription entry: a channel id, a collection id, a flag for each of the
 * two, and user collection rights.
 */
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "ChannelAndCollectionAccessInfo", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class ChannelAndCollectionAccessInfo
    {
        /// <summary>
        /// A nested type, not a data member, so it is never serialized.
        /// </summary>
        public enum SortEnum
        {
            NONE,
        }

        [DataMember(Name = "chid", Order = 1, IsRequired = true)]
        public long ChannelId { get; set; }

        [DataMember(Name = "coid", Order = 1, IsRequired = true)]
        public long CollectionId { get; set; }

        [DataMember(Name = "ica", Order = 1, IsRequired = true)]
        public bool IsChannelAccess { get; set; }

        [DataMember(Name = "icoa", Order = 1, IsRequired = true)]
        public bool IsCollectionAccess { get; set; }

        /// <summary>
        /// Not IsRequired, so it may be absent on read and then stays null.
        /// </summary>
        [DataMember(Name = "ucr", Order = 1)]
        public UserCollectionRights UserCollectionRights { get; set; }
    }
}
