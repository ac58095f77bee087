/*
 * Data contract carrying an in-app product id and its receipt data, with helpers that classify the
 * product's store from the id.
 */
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "ValidateReceiptRequest", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class ValidateReceiptRequest
    {
        [DataMember(Name = "pid", IsRequired = true, Order = 1)]
        public string InAppProductId { get; set; }

        [DataMember(Name = "rd", IsRequired = true, Order = 1)]
        public string ReceiptData { get; set; }

        /// <summary>
        /// Decided by InAppProductInfo from the product id alone. ReceiptData is not consulted. The
        /// same applies to IsGoogleInApp below.
        /// </summary>
        public bool IsAppleInApp
        {
            get
            {
                return InAppProductInfo.IsAppleInAppFromProductId(InAppProductId);
            }
        }

        public bool IsGoogleInApp
        {
            get
            {
                return InAppProductInfo.IsGoogleInAppFromProductId(InAppProductId);
            }
        }
    }
}
