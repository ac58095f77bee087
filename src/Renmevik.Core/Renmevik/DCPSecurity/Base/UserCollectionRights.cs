/*
 * Carries a user's rights on a collection and their subscription state as boolean flags under
 * short wire names; every flag is required, so a payload that lacks any of them fails to
 * deserialize.
 */
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "UserCollectionRights", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class UserCollectionRights
    {
        /// <summary>
        /// All members share Order 1, so the data contract serializer orders them alphabetically by
        /// their wire names, not in declaration order.
        /// </summary>
        [DataMember(Name = "cd", IsRequired = true, Order = 1)]
        public bool CanDownload { get; set; }

        [DataMember(Name = "cem", IsRequired = true, Order = 1)]
        public bool CanEditMatch { get; set; }

        [DataMember(Name = "cemc", IsRequired = true, Order = 1)]
        public bool CanEditMyComment { get; set; }

        [DataMember(Name = "ccm", IsRequired = true, Order = 1)]
        public bool CanCopyMatch { get; set; }

        [DataMember(Name = "cpm", IsRequired = true, Order = 1)]
        public bool CanPromoteMatch { get; set; }

        [DataMember(Name = "crm", IsRequired = true, Order = 1)]
        public bool CanRemoveMatch { get; set; }

        [DataMember(Name = "cs", IsRequired = true, Order = 1)]
        public bool CanSubscribe { get; set; }

        [DataMember(Name = "is", IsRequired = true, Order = 1)]
        public bool IsSubscribed { get; set; }
    }
}
