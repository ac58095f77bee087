/*
 * Carries the data for a license-trial-started notification, plus the shared NotificationInfo
 * fields: plan name, validity in months, plan, order and discounted prices, currency, transaction
 * details, renewal date and a welcome URL. DumpInfo turns these into a one-line log string and
 * holds back WelcomeUrl and the shared URL and test-warning fields unless fullDump is true. The
 * object round-trips through Base64-encoded DataContract XML, and
 * NotificationInfo.CreateFromSerializedString uses the reader when given this type's name.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.IO;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// License Trial started notification info
    /// </summary>
    [DataContract(Name = "LicenseTrialStartedInfo",
                  Namespace = "http://www.renmevik.com/2018/PlatformServices2018")]
    public class LicenseTrialStartedInfo : NotificationInfo
    {
        /// <summary>
        /// The license type name
        /// </summary>
        [DataMember]
        public string LicenseTypeName { get; set; }

        /// <summary>
        /// The plan validity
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
        /// The discounted price
        /// </summary>
        [DataMember]
        public decimal DiscountedPrice { get; set; }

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
        /// The welcoming URL
        /// </summary>
        [DataMember]
        public string WelcomeUrl { get; set; }

        /// <summary>
        /// Displays the info.
        /// </summary>
        /// <returns></returns>
        public string DumpInfo(bool fullDump)
        {
            // Every value goes through AppendFormat with the current culture. A null string prints
            // as nothing, and a decimal such as 19.50 prints as 19.50 or 19,50 depending on the
            // thread culture.
            var sb = new StringBuilder();

            sb.Append("LicenseTrialStartedInfo");
            sb.AppendFormat(", CustomerAccountId = {0}", CustomerAccountId);
            sb.AppendFormat(", LicenseTypeName = {0}", LicenseTypeName);
            sb.AppendFormat(", PlanValidityInMonth = {0}", PlanValidityInMonth);
            sb.AppendFormat(", PlanPrice = {0}", PlanPrice);
            sb.AppendFormat(", PlanCurrency = {0}", PlanCurrency);
            sb.AppendFormat(", OrderPrice = {0}", OrderPrice);
            // DiscountedPrice is a decimal amount, unlike the int PercentDiscount used by the
            // recurring-started notification.
            sb.AppendFormat(", DiscountedPrice = {0}", DiscountedPrice);
            sb.AppendFormat(", TransactionId = {0}", TransactionId);
            // The "(UTC time)" label is literal text; TransactionDate and RenewalDate are printed
            // as stored, with no time-zone conversion.
            sb.AppendFormat(", TransactionDate = {0} (UTC time)", TransactionDate);
            sb.AppendFormat(", PaymentMethod = {0}", PaymentMethod);
            sb.AppendFormat(", RenewalDate = {0} (UTC time)", RenewalDate);

            if (fullDump)
            {
                // WelcomeUrl appears only in the full dump, ahead of the shared URLs.
                sb.AppendFormat(", WelcomeUrl = {0}", WelcomeUrl);
                sb.AppendFormat(", AccountSettingsUrl = {0}", AccountSettingsUrl);
                sb.AppendFormat(", TermsAndConditionsUrl = {0}", TermsOfUseUrl);
                sb.AppendFormat(", CommercialTermsUrl = {0}", GdprUrl);
                sb.AppendFormat(", PrivacyPolicyUrl = {0}", PrivacyPolicyUrl);
                sb.AppendFormat(", TestWarning = {0}", TestWarning);
            }

            return sb.ToString();
        }


        public static LicenseTrialStartedInfo CreateInfoFromSerializedString(string data)
        {
            // Null data throws ArgumentNullException here, and malformed Base64 throws
            // FormatException.
            using (var xmlReader = new MemoryStream(Convert.FromBase64String(data)))
            {
                var ser = new DataContractSerializer(typeof(LicenseTrialStartedInfo));
                // An XML root whose name or namespace differs from this type's DataContract makes
                // ReadObject throw instead of returning a partly filled object.
                return (LicenseTrialStartedInfo)ser.ReadObject(xmlReader);
            }
        }

        public string WriteToSerializedString()
        {
            using (var xmlWriter = new MemoryStream())
            {
                var ser = new DataContractSerializer(typeof(LicenseTrialStartedInfo));
                ser.WriteObject(xmlWriter, this);
                // The return expression runs inside the using block, so ToArray copies the written
                // bytes before the stream is disposed.
                return Convert.ToBase64String(xmlWriter.ToArray());
            }
        }
    }
}
