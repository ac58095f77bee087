/*
 * Data contract asking to create a collection in a channel, with an access type, a name and
 * optional description and comment setting.
 */
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "CreateCollectionRequest", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class CreateCollectionRequest
    {
        [DataMember(Name = "chid", IsRequired = true)]
        public long ChannelId { get; set; }

        [DataMember(Name = "cat", IsRequired = true)]
        public CollectionAccessTypeEnum CollectionAccessType { get; set; }

        [DataMember(Name = "cn", IsRequired = true)]
        public string CollectionName { get; set; }

        /// <summary>
        /// Not marked required, so a request without "cd" or "ic" still reads, giving null and
        /// false.
        /// </summary>
        [DataMember(Name = "cd")]
        public string CollectionDescription { get; set; }

        [DataMember(Name = "ic")]
        public bool IsCommentable { get; set; }
    }
}
