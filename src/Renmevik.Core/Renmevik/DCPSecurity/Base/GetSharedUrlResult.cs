/*
 * Data contract returning a shared URL, an optional thumbnail URL and the operation status.
 */
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "GetSharedUrlResult", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class GetSharedUrlResult
    {
        [DataMember(Name = "su", IsRequired = true)]
        public string SharedUrl { get; set; }

        /// <summary>
        /// Optional, so an absent "tu" reads back as null.
        /// </summary>
        [DataMember(Name = "tu")]
        public string ThumbnailUrl { get; set; }
        
        [DataMember(Name = "os", IsRequired = true)]
        public GetSharedUrlOperationStatusEnum OperationStatus { get; set; }
    }
}
