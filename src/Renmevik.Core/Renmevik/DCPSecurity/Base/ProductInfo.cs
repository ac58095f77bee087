using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// The member is optional, so an absent pid reads as null.
    /// </summary>
    [DataContract(Name = "ProductInfo", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class ProductInfo
    {
        [DataMember(Name = "pid")]
        public string ProductId { get; set; }
    }
}
