using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "UserPersonalChannelRelatedInfo", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class UserPersonalChannelRelatedInfo
    {

    }
}
