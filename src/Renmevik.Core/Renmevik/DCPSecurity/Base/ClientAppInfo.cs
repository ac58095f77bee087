using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Identifies the calling client app and device. Members with Order 1 are required. DeviceId
    /// and FirebaseToken, at Order 2, may be absent from a request.
    /// </summary>
    [DataContract(Namespace = "http://www.renmevik.com/2013/PlatformServices2013", Name = "ClientAppInfo")]
    public class ClientAppInfo
    {
        /// <summary>
        /// ProductCode, ProductUniqueId and ProductVersion are required, so deserializing fails if
        /// any of them is missing from the message.
        /// </summary>
        [DataMember(Name = "pc", IsRequired = true, Order = 1)]
        public System.Guid ProductCode { get; set; }

        /// <summary>
        /// Gets or sets the product unique id.
        /// </summary>
        /// <value>The product unique id.</value>
        [DataMember(Name = "puid", IsRequired = true, Order = 1)]
        public string ProductUniqueId { get; set; }

        /// <summary>
        /// Gets or sets the product version.
        /// </summary>
        /// <value>The product version.</value>
        [DataMember(Name = "pv", IsRequired = true, Order = 1)]
        public string ProductVersion { get; set; }

        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        /// <value>The device id.</value>
        [DataMember(Name = "did", IsRequired = false, Order = 2)]
        public string DeviceId { get; set; }

        /// <summary>
        /// This is optional and stays null when the sender omits it.
        /// </summary>
        [DataMember(Name = "ft", IsRequired = false, Order = 2)]
        public string FirebaseToken { get; set; }
    }
}
