using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// A class to hold the license recurring failed information.
    /// </summary>
    [DataContract(Namespace = "http://schemas.platform.example/2018/PlatformServices2018", Name = "LicenseRecurringFailedInfo")]
    public class LicenseRecurringFailedInfo : NotificationInfo
    {
        /// <summary>
        /// Gets or sets the name of the license type.
        /// </summary>
        /// <value>License Type Name.</value>
        [DataMember]
        public string LicenseTypeName { get; set; }

        /// <summary>
        /// Gets or sets the plan validity in month.
        /// </summary>
        /// <value>Plan Validity In Month.</value>
        [DataMember]
        public int PlanValidityInMonth { get; set; }

        /// <summary>
        /// Gets or sets the plan price.
        /// </summary>
        /// <value>Plan Price.</value>
        [DataMember]
        public decimal PlanPrice { get; set; }

        /// <summary>
        /// Gets or sets the plan currency.
        /// </summary>
        /// <value>Plan Currency.</value>
        [DataMember]
        public string PlanCurrency { get; set; }

        /// <summary>
        /// Gets or sets the order price.
        /// </summary>
        /// <value>Order Price.</value>
        [DataMember]
        public decimal OrderPrice { get; set; }

        /// <summary>
        /// Gets or sets the percent discount.
        /// </summary>
        /// <value>Percent Discount.</value>
        [DataMember]
        public int PercentDiscount { get; set; }

        /// <summary>
        /// Gets or sets the transaction identifier.
        /// </summary>
        /// <value>Transaction Id.</value>
        [DataMember]
        public long TransactionId { get; set; }

        /// <summary>
        /// Gets or sets the transaction date, in UTC time.
        /// </summary>
        /// <value>Transaction Date.</value>
        [DataMember]
        public DateTime TransactionDate { get; set; }

        /// <summary>
        /// Gets or sets the payment method.
        /// </summary>
        /// <value>Payment Method.</value>
        [DataMember]
        public string PaymentMethod { get; set; }

        /// <summary>
        /// Gets or sets the renewal date, in UTC time.
        /// </summary>
        /// <value>Renewal Date.</value>
        [DataMember]
        public DateTime RenewalDate { get; set; }

        /// <summary>
        /// Gets or sets the renew my renmevik URL.
        /// </summary>
        /// <value>Renew My Renmevik Url.</value>
        [DataMember]
        public string RenewMyRenmevikUrl { get; set; }

        /// <summary>
        /// Dumps the information of this instance.
        /// </summary>
        /// <param name="fullDump">if set to <c>true</c> dumps the full info, including urls.</param>
        /// <returns>The information related to this instance.</returns>
        public string DumpInfo(bool fullDump)
        {
            // Numbers and dates follow the current culture. For example, PlanPrice 9.99 can print
            // as "9,99" on some machines.
            StringBuilder infoString = new StringBuilder();

            infoString.Append("LicenseRecurringFailedInfo");
            infoString.AppendFormat(", CustomerAccountId = {0}", CustomerAccountId);
            infoString.AppendFormat(", LicenseTypeName = {0}", LicenseTypeName);
            infoString.AppendFormat(", PlanValidityInMonth = {0}", PlanValidityInMonth);
            infoString.AppendFormat(", PlanPrice = {0}", PlanPrice);
            infoString.AppendFormat(", PlanCurrency = {0}", PlanCurrency);
            infoString.AppendFormat(", OrderPrice = {0}", OrderPrice);
            // PercentDiscount is an int printed as given. Nothing here checks that it lies between
            // 0 and 100.
            infoString.AppendFormat(", PercentDiscount = {0}", PercentDiscount);
            infoString.AppendFormat(", TransactionId = {0}", TransactionId);
            // The UTC labels mark the dates without converting them. Unset dates print as
            // DateTime.MinValue.
            infoString.AppendFormat(", TransactionDate = {0} (UTC time)", TransactionDate);
            infoString.AppendFormat(", PaymentMethod = {0}", PaymentMethod);
            infoString.AppendFormat(", RenewalDate = {0} (UTC time)", RenewalDate);
            // RenewMyRenmevikUrl is always logged, unlike the shared URLs that depend on fullDump.
            infoString.AppendFormat(", RenewMyRenmevikUrl = {0}", RenewMyRenmevikUrl);

            // TermsAndConditionsUrl and CommercialTermsUrl are labels for TermsOfUseUrl and
            // GdprUrl.
            if (fullDump == true)
            {
                infoString.AppendFormat(", AccountSettingsUrl = {0}", AccountSettingsUrl);
                infoString.AppendFormat(", TermsAndConditionsUrl = {0}", TermsOfUseUrl);
                infoString.AppendFormat(", CommercialTermsUrl = {0}", GdprUrl);
                infoString.AppendFormat(", PrivacyPolicyUrl = {0}", PrivacyPolicyUrl);
                infoString.AppendFormat(", TestWarning = {0}", TestWarning);
            }

            return infoString.ToString();
        }

        /// <summary>
        /// Creates the LicenseRecurringFailedInfo from serialized string.
        /// </summary>
        /// <param name="data">The serialized data.</param>
        /// <returns>A valid LicenseRecurringFailedInfo.</returns>
        public static LicenseRecurringFailedInfo CreateInfoFromSerializedString(string data)
        {
            // Malformed base64 throws FormatException and null throws ArgumentNullException.
            using (MemoryStream ds = new MemoryStream(System.Convert.FromBase64String(data)))
            {
                // The root element must match this contract. The recurring message types share
                // most member names, so only the contract name tells them apart.
                DataContractSerializer serializer = new DataContractSerializer(typeof(LicenseRecurringFailedInfo));
                return (LicenseRecurringFailedInfo)serializer.ReadObject(ds);
            }
        }

        /// <summary>
        /// Writes an LicenseRecurringFailedInfo's data to a serialized string.
        /// </summary>
        /// <returns>The string.</returns>
        public string WriteToSerializedString()
        {
            using (MemoryStream ds = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(LicenseRecurringFailedInfo));
                serializer.WriteObject(ds, this);
                // The result can be read back with CreateInfoFromSerializedString only while the
                // contract name and namespace are unchanged.
                return System.Convert.ToBase64String(ds.ToArray());
            }
        }
    }
}
