using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "UserCollectionRights", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class UserCollectionRights
    {
        [DataMember] public bool CanCopyMatch { get; set; }
        [DataMember] public bool CanDownload { get; set; }
        [DataMember] public bool CanEditMatch { get; set; }
        [DataMember] public bool CanEditMyComment { get; set; }
        [DataMember] public bool CanPromoteMatch { get; set; }
        [DataMember] public bool CanRemoveMatch { get; set; }
        [DataMember] public bool CanSubscribe { get; set; }
        [DataMember] public bool IsSubscribed { get; set; }
    }
}
