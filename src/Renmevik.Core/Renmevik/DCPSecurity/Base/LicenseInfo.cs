using System;

namespace Renmevik.DCPSecurity.Base
{
    // Store one of the account's license properties.
    // Might or not be associated to a myRenmevik channel.
    // Came also from the online or internal shop.
    public class LicenseInfo
    {
        #region Enumerations

        /// <summary>
        /// The numeric values are kept as they stand, since GetDistributionEnumFromString and
        /// stored values map onto them.
        /// </summary>
        public enum DistributionEnum
        {
            Undefined = 0,
            Web = 1,
            BackOffice = 2,
            Enterprise = 3,
            AppleInApp = 4,
            GoogleInApp = 5,
        }

        public enum LicenseStatusEnum
        {
            Undefined = 0,
            Active = 1,
            Deleted = 2,
        }
        #endregion

        #region Public Properties

        public int LicenseId { get; set; }

        public LicenseSportInfo LicenseSport { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime DisplayedEndDate { get; set; }

        public LicenseStatusEnum LicenseStatus { get; set; }

        /// <summary>
        /// The date of a change to the license. For example LicenseTypeId or LicenseStatusEnum.
        /// </summary>
        public DateTime StatusDate { get; set; }

        public DistributionEnum Distribution { get; set; }

        public string DistributionEmail { get; set; }

        public bool Trial { get; set; }

        public int TargetAccountId { get; set; }
        
        public long TargetCloudId { get; set; }

        public int TargetPriceId { get; set; }

        public bool AutoRenew { get; set; }

        public Guid AccessId { get; set; }
        
        public string WebSource { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Flag to indicate if the license has been modified and 
        /// so the device licensing state have te be checked for update.
        /// </summary>
        public bool IsModified { get; set; }


        /// <summary>
        /// Multi device properties
        /// The default value -1 means that the maximal number 
        /// should be taken from the correspondent license type.
        /// </summary>
        public int MaxComputerDeviceCount { get; set; }

        public int MaxMobileDeviceCount { get; set; }
        #endregion

        #region Public Properties Overrides

        /// <summary>
        /// LicenseSport must be set before this or any of the upgrade checks is read, or they
        /// throw.
        /// </summary>
        public LicenseTypeInfo LicenseType { get { return LicenseSport.LicenseType; } }

        public string Sport { get { return LicenseSport.Sport; } }

        /// <summary>
        /// A null or empty sport counts as no sport.
        /// </summary>
        public bool IsSportDefined { get { return !string.IsNullOrEmpty(Sport); } }

        public bool IsLicenseActive { get { return LicenseStatus.Equals(LicenseStatusEnum.Active); } }

        public bool IsLicenseDeleted { get { return LicenseStatus.Equals(LicenseStatusEnum.Deleted); } }

        /// <summary>
        /// A target account id of zero or less means no account is linked.
        /// </summary>
        public bool IsBackOfficeUnlinked { get { return IsBackOffice && TargetAccountId <= 0; } }
        
        public bool IsEnterpriseUnlinked { get { return IsEnterprise && TargetAccountId <= 0; } }

        /// <summary>
        /// Only back-office and enterprise licenses can be unlinked. Web and in-app licenses never
        /// report it.
        /// </summary>
        public bool IsUnlinked { get { return IsBackOfficeUnlinked || IsEnterpriseUnlinked; } }

        public bool IsWeb { get { return Distribution.Equals(DistributionEnum.Web); } }

        public bool IsBackOffice { get { return Distribution.Equals(DistributionEnum.BackOffice); } }

        public bool IsEnterprise { get { return Distribution.Equals(DistributionEnum.Enterprise); } }

        public bool IsAppleInApp { get { return Distribution.Equals(DistributionEnum.AppleInApp); } }

        public bool IsGoogleInApp { get { return Distribution.Equals(DistributionEnum.GoogleInApp); } }

        public bool IsInApp { get { return IsAppleInApp || IsGoogleInApp; } }

        /// <summary>
        /// In-app licenses qualify only once auto-renew is off, so the store subscription is no
        /// longer billing.
        /// </summary>
        public bool IsConvertibleToBackOffice { get { return IsWeb || (IsInApp && !AutoRenew); } }

        /// <summary>
        /// Only linked back-office licenses without a sport and not device-based or lifetime can
        /// become enterprise licenses.
        /// </summary>
        public bool IsConvertibleToEnterprise { get { return IsBackOffice && !IsUnlinked && !IsSportDefined && !IsDeviceBased && !IsLifeTime; } }

        /// <summary>
        /// Only web licenses that are neither trial nor expired. Unlimited validity never expires,
        /// so it stays refundable.
        /// </summary>
        public bool IsRefundable { get { return IsWeb && !HasExpired && !Trial; } }

        /// <summary>
        /// A target price greater than 0 marks a trial that converts to a paid price. Zero or
        /// negative means no card.
        /// </summary>
        public bool IsTrialWithCC { get { return Trial && TargetPriceId > 0; } }

        public bool IsTrialWithoutCC { get { return Trial && TargetPriceId <= 0; } }

		public bool IsRecurringPayment { get { return IsWeb && TargetPriceId > 0; } }

        /// <summary>
        /// Setting.NULL_DATETIME as end date stands for unlimited validity.
        /// </summary>
        public bool HasUnlimitedValidity { get { return DisplayedEndDate == Setting.NULL_DATETIME; } }

        /// <summary>
        /// Compared against UTC now. A DisplayedEndDate equal to now does not count as expired yet.
        /// </summary>
        public bool HasExpired { get { return !HasUnlimitedValidity && DisplayedEndDate < DateTime.UtcNow; } }

        #endregion

        #region License Server V3 Properties

        /// <summary>
        /// Multi Device License -> LifeTime License Property (multideviceonly)
        /// 1st year free, after a year anniversary price
        /// </summary>
        public bool IsDeviceBased { get; set; }

        /// <summary>
        /// Multi Device License -> LifeTime License Property (multideviceonly)
        /// Valid forever with free software updates
        /// </summary>
        public bool IsLifeTime { get; set; }

        /// <summary>
        /// Software subscription or updates ends at
        /// </summary>
        public DateTime UpdateAccessEndDate { get; set; }

        public bool HasUnlimitedUpdateAccessValidity { get { return UpdateAccessEndDate == Setting.NULL_DATETIME; } }

        /// <summary>
        /// Follows the same rule as HasExpired, applied to the update access end date.
        /// </summary>
        public bool HasUpdateAccessExpired { get { return !HasUnlimitedUpdateAccessValidity && UpdateAccessEndDate < DateTime.UtcNow; } }
        #endregion

        #region Public Methods
        public static string GetLicenseStatusStringFromEnum(LicenseStatusEnum licenseStatus)
        {
            // Returns null for a value outside the enum.
            return Enum.GetName(typeof(LicenseStatusEnum), licenseStatus);
        }

        public static LicenseStatusEnum GetLicenseStatusEnumFromString(string licenseStatusString)
        {
            LicenseStatusEnum licenseStatusEnum;
            // An unparsable or null string gives Undefined. Numeric strings parse too, even ones
            // that are not defined values.
            return Enum.TryParse(licenseStatusString, out licenseStatusEnum) ? licenseStatusEnum : LicenseStatusEnum.Undefined;
        }

        public static string GetDistributionStringFromEnum(DistributionEnum distribution)
        {
            return Enum.GetName(typeof(DistributionEnum), distribution);
        }

        public static DistributionEnum GetDistributionEnumFromString(string distributionString)
        {
            DistributionEnum distributionEnum;
            // An unparsable or null string gives Undefined instead of throwing.
            return Enum.TryParse(distributionString, out distributionEnum) ? distributionEnum : DistributionEnum.Undefined;
        }
		#endregion

        #region Lifetime and short term subscription properties

        /// <summary>
        /// The license type must be switchable online, with limited validity and neither lifetime
        /// nor device-based. Web licenses then always qualify, other channels only after they have
        /// expired without auto-renew.
        /// </summary>
        public bool CanUpgradeToOnline { get { return LicenseSport.IsUpOrDowngradableOnlineFrom 
                                                      && !HasUnlimitedValidity
                                                          && !IsLifeTime
                                                              && !IsDeviceBased
                                                                  && (IsWeb || (HasExpired && !AutoRenew)); } }

        /// <summary>
        /// Is number of days, that a custom activation is valid.
        /// This field is only set in the server license after activation.
        /// If -1, the license type value will be used.
        /// If 0, no expiry valid based on an activation date. This is for the special case e.g. licenses with lifetime.
        /// If the "keyvalidity" parameter (LicenseManager AcquireLicense / ReplaceLicense) is greater than 0 
        /// it's value will be overwritten.
        /// </summary>
        public int CustomActivationValidityInDays { get; set; }

        #endregion
    }
}
