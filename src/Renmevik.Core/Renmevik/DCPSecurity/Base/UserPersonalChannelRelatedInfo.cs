/*
 * Describes a user's personal channel: two required flags say whether it exists and whether it can
 * be created, and the id, name and logo url are optional members.
 */
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "UserPersonalChannelRelatedInfo", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class UserPersonalChannelRelatedInfo
    {
        [DataMember(Name = "hpc", Order = 1, IsRequired = true)]
        public bool HasPersonalChannel { get; set; }

        [DataMember(Name = "ccpc", Order = 1, IsRequired = true)]
        public bool CanCreatePersonalChannel { get; set; }

        /// <summary>
        /// Not required: when it is absent from the payload, the id stays 0, and the name and logo
        /// stay null.
        /// </summary>
        [DataMember(Name = "pcid", Order = 1)]
        public long PersonalChannelId { get; set; }

        [DataMember(Name = "pcn", Order = 1)]
        public string PersonalChannelName { get; set; }

        [DataMember(Name = "pcl", Order = 1)]
        public string PersonalChannelLogoUrl { get; set; }
    }
}
