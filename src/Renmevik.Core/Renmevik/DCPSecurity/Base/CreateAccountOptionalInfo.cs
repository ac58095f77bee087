/*
 * Optional details sent when an account is created, serialized as a data contract with short
 * member names; none of the members is required, so when an element is missing the property keeps
 * its default of null or false.
 */
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Namespace = "http://www.renmevik.com/2013/PlatformServices2013", Name = "CreateAccountOptionalInfo")]
    public class CreateAccountOptionalInfo
    {
        /// <summary>
        /// Members without an Order are written first, sorted by their short names (ad, ci, co, fn,
        /// ...), and ActivityField, with Order 2, comes after all of them.
        /// </summary>
        [DataMember(Name = "fn")]
        public string FirstName { get; set; }

        [DataMember(Name = "ln")]
        public string LastName { get; set; }

        [DataMember(Name = "la")]
        public string Language { get; set; }

        [DataMember(Name = "or")]
        public string Organization { get; set; }

        [DataMember(Name = "ad")]
        public string Address { get; set; }

        [DataMember(Name = "zip")]
        public string Zip { get; set; }

        [DataMember(Name = "ci")]
        public string City { get; set; }

        [DataMember(Name = "co")]
        public string Country { get; set; }

        [DataMember(Name = "wn")]
        public bool WantsNewsletter { get; set; }

        /// <summary>
        /// Gets or sets the activity field.
        /// </summary>
        /// <value>The activity field.</value>
        [DataMember(Name = "af", IsRequired = false, Order = 2)]
        public string ActivityField { get; set; }
    }
}
