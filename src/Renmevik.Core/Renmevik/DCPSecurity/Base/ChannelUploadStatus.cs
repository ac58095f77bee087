using System;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Data contract for a channel's storage quota, expiry and upgrade options. The short member
    /// names are the wire names, so renaming one breaks clients that read the old name.
    /// </summary>
    [DataContract(Namespace = "http://www.renmevik.com/2013/PlatformServices2013", Name = "ChannelUploadStatus")]
    public class ChannelUploadStatus
    {
        #region Public Constructors 
        public ChannelUploadStatus()
        {
            ChannelLogoUrl = string.Empty;
            // A quota of -1 marks the value as not yet set. CurrentQuotaInPercent treats any
            // maximum of zero or less as full, so an unfilled instance reports 100 percent.
            MaximalQuotaInMB = -1;
            CurrentQuotaInMB = -1;
            // Setting.NULL_DATETIME stands for no expiry, and HasUnlimitedValidity compares
            // against it. A new instance therefore counts as unlimited until a date is assigned.
            ExpirationDate = Setting.NULL_DATETIME;
            ChannelOwnerName = string.Empty;
            ChannelOwnerEmail = string.Empty;
            CanCreateCollection = false;
            ManageChannelUrl = string.Empty;
            ManageCollectionsUrl = string.Empty;
            UpgradeChannelUrl = string.Empty;

            // All the upgrade flags start false, so a client gets no upgrade options unless the
            // service grants them.
            CanExpandQuota = false;
            CanExtendValidity = false;
            CanExtendFeatures = false;
        }
        #endregion
        #region Serialized Data Properties
        /// <summary>
        /// the status state
        /// </summary>
        [DataMember(Name = "st")]
        public ChannelUploadStatusStateEnum State { get; set; }

        /// <summary>
        /// Gets or sets the logo URL.
        /// </summary>
        /// <value>The logo URL.</value>
        [DataMember(Name = "clu")]
        public string ChannelLogoUrl { get; set; }

        /// <summary>
        /// Gets or sets the type of the channel.
        /// </summary>
        /// <value>The type of the channel.</value>
        [DataMember(Name = "ct")]
        public ChannelTypeEnum ChannelType { get; set; }

        /// <summary>
        /// Gets or sets the maximal quota in MB.
        /// </summary>
        /// <value>The maximal quota in MB.</value>
        [DataMember(Name = "mq")]
        public long MaximalQuotaInMB { get; set; }

        /// <summary>
        /// Gets or sets the current quota in MB.
        /// </summary>
        /// <value>The current quota in MB.</value>
        [DataMember(Name = "cq")]
        public long CurrentQuotaInMB { get; set; }

        /// <summary>
        /// Gets or sets the expiration date.
        /// </summary>
        /// <value>The expiration date.</value>
        [DataMember(Name = "ed")]
        public DateTime ExpirationDate { get; set; }

        /// <summary>
        /// Gets or sets the channel owner name.
        /// </summary>
        /// <value>The channel owner name.</value>
        [DataMember(Name = "con")]
        public string ChannelOwnerName { get; set; }

        /// <summary>
        /// Gets or sets the channel owner email.
        /// </summary>
        /// <value>The channel owner email.</value>
        [DataMember(Name = "coe")]
        public string ChannelOwnerEmail { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can expand quota.
        /// </summary>
        /// <value><c>true</c> if this instance can expand quota; otherwise, <c>false</c>.</value>
        [DataMember(Name = "ceq")]
        public bool CanExpandQuota { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can extend validity.
        /// </summary>
        /// <value><c>true</c> if this instance can extend validity; otherwise, <c>false</c>.</value>
        [DataMember(Name = "cev")]
        public bool CanExtendValidity { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can extend features.
        /// </summary>
        /// <value><c>true</c> if this instance can extend features; otherwise, <c>false</c>.</value>
        [DataMember(Name = "cef")]
        public bool CanExtendFeatures { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can create collection.
        /// </summary>
        /// <value><c>true</c> if this instance can create collection; otherwise, <c>false</c>.</value>
        [DataMember(Name = "ccc")]
        public bool CanCreateCollection { get; set; }

        /// <summary>
        /// Gets or sets the manage channel URL.
        /// </summary>
        /// <value>The manage channel URL.</value>
        [DataMember(Name = "mchu")]
        public string ManageChannelUrl { get; set; }

        /// <summary>
        /// Gets or sets the manage collections URL.
        /// </summary>
        /// <value>The manage collections URL.</value>
        [DataMember(Name = "mcu")]
        public string ManageCollectionsUrl { get; set; }

        /// <summary>
        /// Gets or sets the upgrade channel URL.
        /// </summary>
        /// <value>The upgrade channel URL.</value>
        [DataMember(Name = "uchu")]
        public string UpgradeChannelUrl { get; set; }
        #endregion
        #region calculated Properties
        /// <summary>
        /// Gets a value indicating whether this instance is premium channel.
        /// </summary>
        /// <value><c>true</c> if this instance is premium channel; otherwise, <c>false</c>.</value>
        public bool IsPremiumChannel
        {
            get
            {
                // Only Premium counts here. Any other enum value makes both this and
                // IsPersonalChannel false.
                return ChannelType.Equals(ChannelTypeEnum.Premium);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is personal channel.
        /// </summary>
        /// <value><c>true</c> if this instance is personal channel; otherwise, <c>false</c>.</value>
        public bool IsPersonalChannel
        {
            get
            {
                // Standard is the type treated as a personal channel.
                return ChannelType.Equals(ChannelTypeEnum.Standard);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has unlimited validity.
        /// </summary>
        /// <value><c>true</c> if this instance has unlimited validity; otherwise, <c>false</c>.</value>
        public bool HasUnlimitedValidity
        {
            get
            {
                // This is an exact comparison with the sentinel, so any real date, even a
                // far-future one, counts as limited validity.
                return ExpirationDate == Setting.NULL_DATETIME;
            }
        }

        /// <summary>
        /// Gets the display name of the channel owner.
        /// </summary>
        /// <value>The display name of the channel owner.</value>
        public string ChannelOwnerDisplayName
        {
            get
            {
                // The owner name takes precedence. An empty or null name falls back to the email,
                // which may itself be empty or null.
                if (!string.IsNullOrEmpty(ChannelOwnerName))
                {
                    return ChannelOwnerName;
                }
                return ChannelOwnerEmail;
            }
        }

        /// <summary>
        /// Gets the full email along the name.
        /// </summary>
        /// <value>The full email.</value>
        public string ChannelOwnerFullEmail
        {
            get
            {
                // Without an email there is no address to format, so the name alone is never
                // returned.
                if (string.IsNullOrEmpty(ChannelOwnerEmail))
                {
                    return string.Empty;
                }

                if (!string.IsNullOrEmpty(ChannelOwnerName))
                {
                    return "\"" + ChannelOwnerName + "\" <" + ChannelOwnerEmail + ">";
                }
                return ChannelOwnerEmail;
            }
        }

        /// <summary>
        /// Gets the current quota in percent.
        /// </summary>
        /// <value>The current quota in percent.</value>
        public int CurrentQuotaInPercent
        {
            get
            {
                // A maximum of zero or less (the -1 default, or no quota) is reported as 100
                // percent, and this also avoids dividing by zero.
                if (MaximalQuotaInMB <= 0)
                {
                    return 100;
                }

                // The value is rounded to the nearest whole percent, for example 250 of 1000 MB
                // gives 25 and 999 of 1000 MB gives 100. A negative current value such as -1 is
                // clamped to 0 below, and usage over the maximum is clamped to 100.
                int result = (int)System.Math.Round((100d * CurrentQuotaInMB) / MaximalQuotaInMB);
                if (result < 0)
                {
                    return 0;
                }

                if (result > 100)
                {
                    return 100;
                }

                return result;
            }
        }
        #endregion
    }
}
