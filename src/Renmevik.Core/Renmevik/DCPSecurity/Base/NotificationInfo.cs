using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Base class used to define all the information needed to send a notification.
    /// This object is flexible and it does not change if the notification requirements (message body)
    /// changes because it supports notification info sub-classes with variable information.
    /// </summary>
    [DataContract(Name = "NotificationInfo",
                  Namespace = "http://www.renmevik.com/2018/PlatformServices2018")]
    public class NotificationInfo
    {
        /// <summary>
        /// The customer account id
        /// </summary>
        [DataMember]
        public int CustomerAccountId { get; set; }

        /// <summary>
        /// Can optionally host an email address to send a copy.
        /// </summary>
        [DataMember]
        public string CopyEmailAddress { get; set; }

        /// <summary>
        /// Indicates a test warning should be added to the body - which indicates a
        /// non-Production usage of the notification.
        /// </summary>
        [DataMember]
        public string TestWarning { get; set; }

        /// <summary>
        /// The url to the account settings on the System Manager
        /// </summary>
        [DataMember]
        public string AccountSettingsUrl { get; set; }

        /// <summary>
        /// Privacy policy URL
        /// </summary>
        [DataMember]
        public string PrivacyPolicyUrl { get; set; }

        /// <summary>
        /// Terms of use url
        /// </summary>
        [DataMember]
        public string TermsOfUseUrl { get; set; }

        /// <summary>
        /// GDPRURL url
        /// </summary>
        [DataMember]
        public string GdprUrl { get; set; }

        /// <summary>
        /// Creates a notification info, from the specified type containing the serialized data.
        /// </summary>
        public static NotificationInfo CreateFromSerializedString(string notificationInfoTypeName, string data)
        {
            // Type.GetType resolves a type name without an assembly part only against the calling
            // assembly and mscorlib, so the stored name must be one that resolves from here, such
            // as an assembly-qualified name.
            var type = Type.GetType(notificationInfoTypeName);

            // An unknown or unresolvable type name yields null rather than an exception.
            if (type == null)
                return null;

            // Each supported notification type needs its own branch here. A subclass without a
            // branch falls through to the final null, even if it can serialise itself.
            if (type.Equals(typeof(LicenseTrialStartedInfo)))
                return LicenseTrialStartedInfo.CreateInfoFromSerializedString(data);

            if (type.Equals(typeof(LicenseRecurringStartedInfo)))
                return LicenseRecurringStartedInfo.CreateInfoFromSerializedString(data);

            if (type.Equals(typeof(LicenseRecurringRenewedInfo)))
                return LicenseRecurringRenewedInfo.CreateInfoFromSerializedString(data);

            if (type.Equals(typeof(LicenseRecurringFailedInfo)))
                return LicenseRecurringFailedInfo.CreateInfoFromSerializedString(data);

            if (type.Equals(typeof(LicenseRecurringChangedInfo)))
                return LicenseRecurringChangedInfo.CreateInfoFromSerializedString(data);

            if (type.Equals(typeof(LicenseCloudDeletingSoonInfo)))
                return LicenseCloudDeletingSoonInfo.CreateInfoFromSerializedString(data);

            if (type.Equals(typeof(LicenseBackOfficeExpiringSoonInfo)))
                return LicenseBackOfficeExpiringSoonInfo.CreateInfoFromSerializedString(data);

            if (type.Equals(typeof(LicenseBackOfficeCreatedInfo)))
                return LicenseBackOfficeCreatedInfo.CreateInfoFromSerializedString(data);

            if (type.Equals(typeof(LicenseEnterpriseCreatedInfo)))
                return LicenseEnterpriseCreatedInfo.CreateInfoFromSerializedString(data);

            if (type.Equals(typeof(AccountSignUpInfo)))
                return AccountSignUpInfo.CreateInfoFromSerializedString(data);

            if (type.Equals(typeof(AccountResetPasswordLinkInfo)))
                return AccountResetPasswordLinkInfo.CreateInfoFromSerializedString(data);

            if (type.Equals(typeof(AccountPasswordResetInfo)))
                return AccountPasswordResetInfo.CreateInfoFromSerializedString(data);

            if (type.Equals(typeof(AccountPasswordResetMissingInfo)))
                return AccountPasswordResetMissingInfo.CreateInfoFromSerializedString(data);

            if (type.Equals(typeof(AccountPasswordChangedInfo)))
                return AccountPasswordChangedInfo.CreateInfoFromSerializedString(data);

            if (type.Equals(typeof(AccountEmailChangedInfo)))
                return AccountEmailChangedInfo.CreateInfoFromSerializedString(data);

            if (type.Equals(typeof(AccountPasswordDefinedInfo)))
                return AccountPasswordDefinedInfo.CreateInfoFromSerializedString(data);

            if (type.Equals(typeof(AccountLinkedToExternalLoginProviderInfo)))
                return AccountLinkedToExternalLoginProviderInfo.CreateInfoFromSerializedString(data);

            // The type resolved but is not a supported notification info, for example
            // NotificationInfo itself or an unrelated type.
            return null;
        }
    }
}
