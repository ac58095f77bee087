using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// All members share Order 1, so they are written alphabetically by wire name: chid, me, mfn,
    /// mk.
    /// </summary>
    [DataContract(Name = "CreatePersonalAccessRequest", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class CreatePersonalAccessRequest
    {
        [DataMember(Name = "chid", IsRequired = true, Order = 1)]
        // The channel where a new personal collection should be created
        public long ChannelId { get; set; }

        [DataMember(Name = "me", IsRequired = true, Order = 1)]
        // The email of the user to grant personal access to
        public string MemberEmail { get; set; }

        [DataMember(Name = "mfn", IsRequired = false, Order = 1)]
        // The name of the user to grant personal access
        public string MemberFullName { get; set; }

        /// <summary>
        /// The field stays a single string on the wire. Any splitting on semicolons happens outside
        /// this type.
        /// </summary>
        [DataMember(Name = "mk", IsRequired = false, Order = 1)]
        // Semi-colon separated list of keywords that will be visible on the access page
        public string MemberKeywords { get; set; }
    }
}
