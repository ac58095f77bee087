/*
 * Data contract pairing a collection id with a Guid access id for limited access to that
 * collection.
 */
using System;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "LimitedAccessRequest", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class LimitedAccessRequest
    {
        [DataMember(Name = "cid", IsRequired = true, Order = 1)]
        public long CollectionId { get; set; }

        [DataMember(Name = "aid", IsRequired = true, Order = 1)]
        public Guid AccessId { get; set; }
    }
}
