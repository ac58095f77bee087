/*
 * Describes a channel's state, type, storage quota, expiry, owner, permission flags and management
 * URLs as a data contract. It also derives display values from those members: premium/personal
 * type checks, unlimited validity, owner display name, a formatted owner address, a clamped quota
 * percentage and a multi-camera flag. GetChannelUploadStatus copies a subset of the members into a
 * ChannelUploadStatus. The private ChannelUploadStatusState property translates State for that
 * copy.
 */
using System;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "ChannelStatus", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class ChannelStatus
    {
        /// <summary>
        /// These defaults apply only to objects built with new. DataContractSerializer does not run
        /// constructors when reading, so an optional member absent from the XML keeps its CLR
        /// default. For example, a missing "mecwc" comes back as 0, not -1.
        /// </summary>
        public ChannelStatus()
        {
            // initialize all fields
            ChannelLogoUrl = String.Empty;

            // A -1 maximum makes CurrentQuotaInPercent report 100, because that property treats
            // any maximum of 0 or less as full.
            MaximalQuotaInMB = -1;
            CurrentQuotaInMB = -1;
            // With this value HasUnlimitedValidity is true until ExpirationDate is set to
            // something else.
            ExpirationDate = Setting.NULL_DATETIME;
            ChannelOwnerName = String.Empty;
            ChannelOwnerEmail = String.Empty;
            CanUpload = false;
            CanUseTaggingService = false;
            CanModifyTaggingTemplate = false;
            CanViewTaggingTemplate = false;
            CanMergeVideoWithTags = false;
            CanSynchronize = false;
            CanCreateCollection = false;
            CanCreatePersonalAccess = false;
            ManageChannelUrl = String.Empty;
            ManageCollectionsUrl = String.Empty;
            UpgradeChannelUrl = String.Empty;
            AllowedCollectionAccessTypes = null;
            // -1 keeps IsMultiCameraViewsEnabled false until a count above 1 is assigned.
            MaxEnabledCameraViewCount = -1;
            CanExpandQuota = false;
            CanExtendValidity = false;
            CanExtendFeatures = false;
        }

        /// <summary>
        /// State is not set in the constructor, so a new instance holds the enum's zero value.
        /// </summary>
        [DataMember(Name = "st", IsRequired = true, Order = 1)]
        public ChannelStatusStateEnum State { get; set; }

        [DataMember(Name = "clu", IsRequired = true, Order = 1)]
        public string ChannelLogoUrl { get; set; }

        [DataMember(Name = "ct", IsRequired = true, Order = 1)]
        public ChannelTypeEnum ChannelType { get; set; }

        [DataMember(Name = "mq", IsRequired = true, Order = 1)]
        // the maximum quota that the channel can store in MB (megabytes)
        public long MaximalQuotaInMB { get; set; }

        [DataMember(Name = "cq", IsRequired = true, Order = 1)]
        // the current quota that the channel already uses in MB (megabytes)
        public long CurrentQuotaInMB { get; set; }

        [DataMember(Name = "ed", IsRequired = true, Order = 1)]
        public DateTime ExpirationDate { get; set; }

        [DataMember(Name = "con", IsRequired = true, Order = 1)]
        public string ChannelOwnerName { get; set; }

        [DataMember(Name = "coe", IsRequired = true, Order = 1)]
        public string ChannelOwnerEmail { get; set; }

        [DataMember(Name = "cu", IsRequired = true, Order = 1)]
        public bool CanUpload { get; set; }

        [DataMember(Name = "cuts", IsRequired = true, Order = 1)]
        public bool CanUseTaggingService { get; set; }

        [DataMember(Name = "ccc", IsRequired = true, Order = 1)]
        public bool CanCreateCollection { get; set; }

        [DataMember(Name = "ccpa", IsRequired = true, Order = 1)]
        public bool CanCreatePersonalAccess { get; set; }

        [DataMember(Name = "ceq", IsRequired = true, Order = 1)]
        public bool CanExpandQuota { get; set; }

        [DataMember(Name = "cev", IsRequired = true, Order = 1)]
        public bool CanExtendValidity { get; set; }

        [DataMember(Name = "cef", IsRequired = true, Order = 1)]
        public bool CanExtendFeatures { get; set; }

        [DataMember(Name = "mchu", IsRequired = true, Order = 1)]
        public string ManageChannelUrl { get; set; }

        [DataMember(Name = "mcu", IsRequired = true, Order = 1)]
        public string ManageCollectionsUrl { get; set; }

        [DataMember(Name = "uchu", IsRequired = true, Order = 1)]
        public string UpgradeChannelUrl { get; set; }

        /// <summary>
        /// Members with Order 2 and higher are optional. XML produced without them still
        /// deserializes, and the missing values read as null, false or 0.
        /// </summary>
        [DataMember(Name = "acat", IsRequired = false, Order = 2)]
        public CollectionAccessTypeEnum[] AllowedCollectionAccessTypes { get; set; }

        [DataMember(Name = "cmtt", IsRequired = false, Order = 3)]
        public bool CanModifyTaggingTemplate { get; set; }

        [DataMember(Name = "cvtt", IsRequired = false, Order = 3)]
        public bool CanViewTaggingTemplate { get; set; }

        [DataMember(Name = "cmvt", IsRequired = false, Order = 4)]
        public bool CanMergeVideoWithTags { get; set; }

        [DataMember(Name = "cs", IsRequired = false, Order = 5)]
        public bool CanSynchronize { get; set; }

        [DataMember(Name = "mecwc", IsRequired = false, Order = 6)]
        public int MaxEnabledCameraViewCount { get; set; }

        public bool IsPremiumChannel
        {
            get
            {
                // Only the Premium type counts here; IsPersonalChannel checks Standard. Any other
                // ChannelTypeEnum value makes both properties false.
                return ChannelType.Equals(ChannelTypeEnum.Premium);
            }
        }

        public bool IsPersonalChannel
        {
            get
            {
                return ChannelType.Equals(ChannelTypeEnum.Standard);
            }
        }

        public bool HasUnlimitedValidity
        {
            get
            {
                // Unlimited validity is signalled by the Setting.NULL_DATETIME sentinel, not by a
                // nullable date.
                return (ExpirationDate == Setting.NULL_DATETIME);
            }
        }

        public string ChannelOwnerDisplayName
        {
            get
            {
                // Falls back to the email whenever the name is null or empty. The result can
                // itself be empty or null if both are unset.
                if (!string.IsNullOrEmpty(ChannelOwnerName))
                {
                    return ChannelOwnerName;
                }

                return ChannelOwnerEmail;
            }
        }

        public string ChannelOwnerFullEmail
        {
            get
            {
                // Without an email there is nothing to address, so the name alone is never
                // returned.
                if (string.IsNullOrEmpty(ChannelOwnerEmail))
                {
                    return string.Empty;
                }

                if (!string.IsNullOrEmpty(ChannelOwnerName))
                {
                    // With name N and email E the result is "N" <E>, the name quoted and the
                    // address in angle brackets.
                    return string.Format("\"{0}\" <{1}>", ChannelOwnerName, ChannelOwnerEmail);
                }

                return ChannelOwnerEmail;
            }
        }

        public int CurrentQuotaInPercent
        {
            get
            {
                // Covers the -1 default and a zero maximum, which would otherwise divide by zero.
                // An unknown or zero capacity is shown as full.
                if (MaximalQuotaInMB <= 0)
                {
                    return 100;
                }
                else
                {
                    // Multiplying by 100.0 forces floating-point division before the int cast.
                    // Math.Round uses banker's rounding by default: 250 of 1000 gives 25, but 25
                    // of 1000 gives 2.5, which rounds to 2.
                    var result = (int)System.Math.Round((100.0 * CurrentQuotaInMB / MaximalQuotaInMB), 0);
                    // Clamps to 0 to 100. For example, -50 of 1000 gives -5, returned as 0, and
                    // 1500 of 1000 gives 150, returned as 100.
                    if (result < 0)
                    {
                        return 0;
                    }
                    else if (result > 100)
                    {
                        return 100;
                    }
                    else
                    {
                        return result;
                    }
                }
            }
        }

        public bool IsMultiCameraViewsEnabled
        {
            get
            {
                // Needs more than one view, so the -1 default, 0 and 1 all give false.
                return MaxEnabledCameraViewCount > 1;
            }
        }

        /// <summary>
        /// Copies only the members listed below. Upload, tagging, synchronization, personal-access,
        /// camera-count and allowed-access-type members are not carried over. State is translated
        /// through ChannelUploadStatusState rather than copied directly.
        /// </summary>
        public ChannelUploadStatus GetChannelUploadStatus()
        {
            var uploadStatus = new ChannelUploadStatus()
            {
                State = this.ChannelUploadStatusState,
                ChannelLogoUrl = this.ChannelLogoUrl,
                ChannelType = this.ChannelType,
                MaximalQuotaInMB = this.MaximalQuotaInMB,
                CurrentQuotaInMB = this.CurrentQuotaInMB,
                ExpirationDate = this.ExpirationDate,
                ChannelOwnerName = this.ChannelOwnerName,
                ChannelOwnerEmail = this.ChannelOwnerEmail,
                CanExpandQuota = this.CanExpandQuota,
                CanExtendValidity = this.CanExtendValidity,
                CanExtendFeatures = this.CanExtendFeatures,
                CanCreateCollection = this.CanCreateCollection,
                ManageChannelUrl = this.ManageChannelUrl,
                ManageCollectionsUrl = this.ManageCollectionsUrl,
                UpgradeChannelUrl = this.UpgradeChannelUrl,
            };

            return uploadStatus;
        }


        //----------------------------------------------------------------------
        // Private methods and properties

        private ChannelUploadStatusStateEnum ChannelUploadStatusState
        {
            get
            {
                // Each of the four named states maps to the upload state with the same name. Any
                // other value, including a number with no enum member, reaches the default branch.
                // As a result this getter only ever returns one of those four upload states.
                switch (this.State)
                {
                    case ChannelStatusStateEnum.ChannelIsOk:
                        {
                            return ChannelUploadStatusStateEnum.ChannelIsOk;
                        }

                    case ChannelStatusStateEnum.QuotaHasBeenReached:
                        {
                            return ChannelUploadStatusStateEnum.QuotaHasBeenReached;
                        }

                    case ChannelStatusStateEnum.ChannelValidityHasExpired:
                        {
                            return ChannelUploadStatusStateEnum.ChannelValidityHasExpired;
                        }

                    case ChannelStatusStateEnum.ChannelTemporaryLockedForMaintenance:
                        {
                            return ChannelUploadStatusStateEnum.ChannelTemporaryLockedForMaintenance;
                        }

                    default:
                        {
                            // behaves like a channel expired
                            return ChannelUploadStatusStateEnum.ChannelValidityHasExpired;
                        }
                }
            }
        }

    }
}
