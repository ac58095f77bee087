using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// A class to hold the license recurring renewed information.
    /// </summary>
    [DataContract(Namespace = "http://schemas.platform.example/2018/PlatformServices2018", Name = "LicenseRecurringRenewedInfo")]
    public class LicenseRecurringRenewedInfo : NotificationInfo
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
        /// Dumps the information of this instance.
        /// </summary>
        /// <param name="fullDump">if set to <c>true</c> dumps the full info, including urls.</param>
        /// <returns>The information related to this instance.</returns>
        public string DumpInfo(bool fullDump)
        {
            // This type has no URL of its own, so a short dump holds only account, plan and
            // transaction data.
            StringBuilder infoString = new StringBuilder();

            infoString.Append("LicenseRecurringRenewedInfo");
            infoString.AppendFormat(", CustomerAccountId = {0}", CustomerAccountId);
            infoString.AppendFormat(", LicenseTypeName = {0}", LicenseTypeName);
            infoString.AppendFormat(", PlanValidityInMonth = {0}", PlanValidityInMonth);
            // Prices use the current culture's decimal separator. PlanPrice and OrderPrice are
            // printed independently.
            infoString.AppendFormat(", PlanPrice = {0}", PlanPrice);
            infoString.AppendFormat(", PlanCurrency = {0}", PlanCurrency);
            infoString.AppendFormat(", OrderPrice = {0}", OrderPrice);
            infoString.AppendFormat(", PercentDiscount = {0}", PercentDiscount);
            infoString.AppendFormat(", TransactionId = {0}", TransactionId);
            // The dates are printed unconverted despite the UTC label. Unset values show
            // DateTime.MinValue.
            infoString.AppendFormat(", TransactionDate = {0} (UTC time)", TransactionDate);
            infoString.AppendFormat(", PaymentMethod = {0}", PaymentMethod);
            infoString.AppendFormat(", RenewalDate = {0} (UTC time)", RenewalDate);

            // TermsAndConditionsUrl and CommercialTermsUrl carry the values of TermsOfUseUrl and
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
        /// Creates the LicenseRecurringRenewedInfo from serialized string.
        /// </summary>
        /// <param name="data">The serialized data.</param>
        /// <returns>A valid LicenseRecurringRenewedInfo.</returns>
        public static LicenseRecurringRenewedInfo CreateInfoFromSerializedString(string data)
        {
            // Null or invalid base64 throws ArgumentNullException or FormatException before
            // parsing.
            using (MemoryStream ds = new MemoryStream(System.Convert.FromBase64String(data)))
            {
                // The contract name distinguishes this type from the changed and failed messages.
                // A string from those types is rejected with SerializationException.
                DataContractSerializer serializer = new DataContractSerializer(typeof(LicenseRecurringRenewedInfo));
                return (LicenseRecurringRenewedInfo)serializer.ReadObject(ds);
            }
        }

        /// <summary>
        /// Writes an LicenseRecurringRenewedInfo's data to a serialized string.
        /// </summary>
        /// <returns>The string.</returns>
        public string WriteToSerializedString()
        {
            using (MemoryStream ds = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(LicenseRecurringRenewedInfo));
                // Every DataMember is written, and decimal values keep their exact scale in the
                // XML.
                serializer.WriteObject(ds, this);
                return System.Convert.ToBase64String(ds.ToArray());
            }
        }
    }
}
