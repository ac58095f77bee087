/*
 * Carries the data for a recurring-license-started notification, plus the shared NotificationInfo
 * fields: plan name, validity in months, prices, currency, discount percent, transaction details
 * and renewal date. DumpInfo writes every plan and transaction field into a one-line log string
 * and adds the URL and test-warning fields only when fullDump is true. WriteToSerializedString
 * stores the object as Base64-encoded DataContract XML, and CreateInfoFromSerializedString
 * rebuilds it. NotificationInfo.CreateFromSerializedString calls the latter when given this type's
 * name.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// License Recurring started notification info
    /// </summary>
    [DataContract(Name = "LicenseRecurringStartedInfo",
                  Namespace = "http://www.renmevik.com/2018/PlatformServices2018")]
    public class LicenseRecurringStartedInfo : NotificationInfo
    {
        /// <summary>
        /// The license type name
        /// </summary>
        [DataMember]
        public string LicenseTypeName { get; set; }

        /// <summary>
        /// The validity
        /// </summary>
        [DataMember]
        public int PlanValidityInMonth { get; set; }

        /// <summary>
        /// The plan price
        /// </summary>
        [DataMember]
        public decimal PlanPrice { get; set; }

        /// <summary>
        /// The plan currency
        /// </summary>
        [DataMember]
        public string PlanCurrency { get; set; }

        /// <summary>
        /// The order price
        /// </summary>
        [DataMember]
        public decimal OrderPrice { get; set; }

        /// <summary>
        /// The discount percent
        /// </summary>
        [DataMember]
        public int PercentDiscount { get; set; }

        /// <summary>
        /// The transaction id
        /// </summary>
        [DataMember]
        public long TransactionId { get; set; }

        /// <summary>
        /// The transaction date
        /// </summary>
        [DataMember]
        public DateTime TransactionDate { get; set; }

        /// <summary>
        /// The payment method
        /// </summary>
        [DataMember]
        public string PaymentMethod { get; set; }

        /// <summary>
        /// The renewal date
        /// </summary>
        [DataMember]
        public DateTime RenewalDate { get; set; }

        /// <summary>
        /// Displays the info.
        /// </summary>
        /// <returns></returns>
        public string DumpInfo(bool fullDump)
        {
            // AppendFormat without a format provider uses the current culture, so decimals and
            // dates in the output depend on the thread culture; for example, a PlanPrice of 9.99
            // can print as 9,99.
            var sb = new StringBuilder();

            sb.Append("LicenseRecurringStartedInfo");
            sb.AppendFormat(", CustomerAccountId = {0}", CustomerAccountId);
            sb.AppendFormat(", LicenseTypeName = {0}", LicenseTypeName);
            sb.AppendFormat(", PlanValidityInMonth = {0}", PlanValidityInMonth);
            sb.AppendFormat(", PlanPrice = {0}", PlanPrice);
            sb.AppendFormat(", PlanCurrency = {0}", PlanCurrency);
            sb.AppendFormat(", OrderPrice = {0}", OrderPrice);
            // PercentDiscount is an int and prints as a bare number, for example 15, with no
            // percent sign.
            sb.AppendFormat(", PercentDiscount = {0}", PercentDiscount);
            sb.AppendFormat(", TransactionId = {0}", TransactionId);
            // The "(UTC time)" suffix here and on RenewalDate is fixed text. No conversion is
            // done, so it holds only when the DateTime was set in UTC.
            sb.AppendFormat(", TransactionDate = {0} (UTC time)", TransactionDate);
            sb.AppendFormat(", PaymentMethod = {0}", PaymentMethod);
            sb.AppendFormat(", RenewalDate = {0} (UTC time)", RenewalDate);

            if (fullDump)
            {
                // Labels are printed as written, so CommercialTermsUrl carries GdprUrl and
                // TermsAndConditionsUrl carries TermsOfUseUrl.
                sb.AppendFormat(", AccountSettingsUrl = {0}", AccountSettingsUrl);
                sb.AppendFormat(", TermsAndConditionsUrl = {0}", TermsOfUseUrl);
                sb.AppendFormat(", CommercialTermsUrl = {0}", GdprUrl);
                sb.AppendFormat(", PrivacyPolicyUrl = {0}", PrivacyPolicyUrl);
                sb.AppendFormat(", TestWarning = {0}", TestWarning);
            }

            return sb.ToString();
        }


        public static LicenseRecurringStartedInfo CreateInfoFromSerializedString(string data)
        {
            // Decoding fails with FormatException on text that is not Base64, before the
            // serializer sees any bytes.
            using (var xmlReader = new MemoryStream(Convert.FromBase64String(data)))
            {
                var ser = new DataContractSerializer(typeof(LicenseRecurringStartedInfo));
                // ReadObject returns object. The XML root must match this type's DataContract name
                // and namespace or it throws, so the cast succeeds for well-formed input.
                return (LicenseRecurringStartedInfo)ser.ReadObject(xmlReader);
            }
        }

        public string WriteToSerializedString()
        {
            using (var xmlWriter = new MemoryStream())
            {
                var ser = new DataContractSerializer(typeof(LicenseRecurringStartedInfo));
                ser.WriteObject(xmlWriter, this);
                // The DateTime members keep their Kind in the XML, so a UTC value written here
                // reads back as UTC.
                return Convert.ToBase64String(xmlWriter.ToArray());
            }
        }
    }
}
