using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// A class to hold the license recurring changed information.
    /// </summary>
    [DataContract(Namespace = "http://schemas.platform.example/2018/PlatformServices2018", Name = "LicenseRecurringChangedInfo")]
    public class LicenseRecurringChangedInfo : NotificationInfo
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
        /// Gets or sets the welcome URL.
        /// </summary>
        /// <value>Welcome Url.</value>
        [DataMember]
        public string WelcomeUrl { get; set; }

        /// <summary>
        /// Dumps the information of this instance.
        /// </summary>
        /// <param name="fullDump">if set to <c>true</c> dumps the full info, including urls.</param>
        /// <returns>The information related to this instance.</returns>
        public string DumpInfo(bool fullDump)
        {
            // Prices, dates and other numbers are formatted with the current culture. For example,
            // 9.99 can appear as "9,99" on some machines.
            StringBuilder infoString = new StringBuilder();

            infoString.Append("LicenseRecurringChangedInfo");
            infoString.AppendFormat(", CustomerAccountId = {0}", CustomerAccountId);
            infoString.AppendFormat(", LicenseTypeName = {0}", LicenseTypeName);
            infoString.AppendFormat(", PlanValidityInMonth = {0}", PlanValidityInMonth);
            // PlanPrice and OrderPrice are logged separately with no calculation between them.
            // PercentDiscount is printed as given and is not checked against them.
            infoString.AppendFormat(", PlanPrice = {0}", PlanPrice);
            infoString.AppendFormat(", PlanCurrency = {0}", PlanCurrency);
            infoString.AppendFormat(", OrderPrice = {0}", OrderPrice);
            infoString.AppendFormat(", PercentDiscount = {0}", PercentDiscount);
            // TransactionId is a long, so ids above the int range are kept when serialized and
            // logged.
            infoString.AppendFormat(", TransactionId = {0}", TransactionId);
            // The "(UTC time)" labels only mark the dates, which are printed unconverted. An unset
            // date shows DateTime.MinValue.
            infoString.AppendFormat(", TransactionDate = {0} (UTC time)", TransactionDate);
            infoString.AppendFormat(", PaymentMethod = {0}", PaymentMethod);
            infoString.AppendFormat(", RenewalDate = {0} (UTC time)", RenewalDate);

            // WelcomeUrl is logged only when fullDump is true.
            if (fullDump == true)
            {
                infoString.AppendFormat(", WelcomeUrl = {0}", WelcomeUrl);
                infoString.AppendFormat(", AccountSettingsUrl = {0}", AccountSettingsUrl);
                // TermsAndConditionsUrl and CommercialTermsUrl print TermsOfUseUrl and GdprUrl.
                infoString.AppendFormat(", TermsAndConditionsUrl = {0}", TermsOfUseUrl);
                infoString.AppendFormat(", CommercialTermsUrl = {0}", GdprUrl);
                infoString.AppendFormat(", PrivacyPolicyUrl = {0}", PrivacyPolicyUrl);
                infoString.AppendFormat(", TestWarning = {0}", TestWarning);
            }

            return infoString.ToString();
        }

        /// <summary>
        /// Creates the LicenseRecurringChangedInfo from serialized string.
        /// </summary>
        /// <param name="data">The serialized data.</param>
        /// <returns>A valid LicenseRecurringChangedInfo.</returns>
        public static LicenseRecurringChangedInfo CreateInfoFromSerializedString(string data)
        {
            // Null throws ArgumentNullException and invalid base64 throws FormatException.
            using (MemoryStream ds = new MemoryStream(System.Convert.FromBase64String(data)))
            {
                // decimal members are restored exactly from the XML. For example, 19.90 keeps its
                // trailing zero.
                DataContractSerializer serializer = new DataContractSerializer(typeof(LicenseRecurringChangedInfo));
                return (LicenseRecurringChangedInfo)serializer.ReadObject(ds);
            }
        }

        /// <summary>
        /// Writes an LicenseRecurringChangedInfo's data to a serialized string.
        /// </summary>
        /// <returns>The string.</returns>
        public string WriteToSerializedString()
        {
            using (MemoryStream ds = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(LicenseRecurringChangedInfo));
                // Renaming a DataMember changes its XML element, and older strings then leave that
                // member at its default.
                serializer.WriteObject(ds, this);
                return System.Convert.ToBase64String(ds.ToArray());
            }
        }
    }
}
