using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Request object for channel creation
    /// </summary>
    [DataContract(Namespace = "http://www.renmevik.com/2013/PlatformServices2013", Name = "CreateChannelRequest")]
    public class CreateChannelRequest
    {
        /// <summary>
        /// Channel name
        /// </summary>
        [DataMember(Name = "chn", IsRequired = true)]
        public string ChannelName { get; set; }

        /// <summary>
        /// Channel description
        /// </summary>
        [DataMember(Name = "chd")]
        public string ChannelDescription { get; set; }

        /// <summary>
        /// Default collection name
        /// </summary>
        [DataMember(Name = "dcn", IsRequired = true)]
        public string DefaultCollectionName { get; set; }

        /// <summary>
        /// Two letter ISO Country code
        /// </summary>
        [DataMember(Name = "cc", IsRequired = true)]
        public string TwoLetterISOCountryCode { get; set; }

        /// <summary>
        /// Client application information
        /// </summary>
        [DataMember(Name = "cai")]
        public ClientAppInfo ClientAppInfo { get; set; }
    }
}
