using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "ChannelAndCollectionAccessInfo", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class ChannelAndCollectionAccessInfo
    {
        public enum SortEnum
        {
        }
    }
}
