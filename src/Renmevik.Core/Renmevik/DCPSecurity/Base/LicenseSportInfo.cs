using System;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// licence info
    /// </summary>
    [Serializable]
    public class LicenseSportInfo
    {
        /// <summary>
        /// The explicit numbers let statuses be stored or sent as integers. Changing these values
        /// alters the meaning of existing data.
        /// </summary>
        public enum LicenseSportStatusEnum
        {
            Active = 1,
            Renewable = 2,
            Deprecated = 3,
            Terminated = 4
        }

        /// <summary>
        /// NoChange is returned for a null side or an identical pair. NotAllowed covers every other
        /// refused case.
        /// </summary>
        public enum UpgradeTypeEnum
        {
            NoChange,
            UpOrDownGrade,
            NotAllowed
        }


        /// <summary>
        /// Gets or sets the type of the license.
        /// </summary>
        /// <value>The type of the license.</value>
        public LicenseTypeInfo LicenseType { get; set; }

        /// <summary>
        /// Gets or sets the sport.
        /// </summary>
        /// <value>The sport.</value>
        public string Sport { get; set; }

        /// <summary>
        /// Gets or sets the license sport status.
        /// </summary>
        /// <value>The license sport status.</value>
        public LicenseSportStatusEnum LicenseSportStatus { get; set; }

        /// <summary>
        /// A null or empty Sport means the license applies to no particular sport. GetUpgradeType
        /// treats such a license as compatible with any sport.
        /// </summary>
        public bool IsSportDefined
        {
            get
            {
                return !string.IsNullOrEmpty(Sport);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can be the target license
        /// of a purchase or renewal order
        /// </summary>
        /// <value><c>true</c> if this instance is purchasable; otherwise, <c>false</c>.</value>
        public bool IsPurchasable
        {
            get
            {
                // Only Active licenses can be bought or renewed into, and LicenseType must not be
                // null.
                return LicenseType.IsPurchasable && LicenseSportStatus.Equals(LicenseSportStatusEnum.Active);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is purchasable online.
        /// </summary>
        /// <value><c>true</c> if this instance is purchasable online; otherwise, <c>false</c>.</value>
        public bool IsPurchasableOnline
        {
            get
            {
                return IsPurchasable && LicenseType.CanChangeOnline;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can be a source license 
        /// for a renewal order.
        /// </summary>
        /// <value><c>true</c> if this instance is renewable; otherwise, <c>false</c>.</value>
        public bool IsRenewable
        {
            get
            {
                // Renewable status still allows renewing from this license, but it no longer
                // allows buying into it.
                return (LicenseType.IsRenewable
                    && (LicenseSportStatus.Equals(LicenseSportStatusEnum.Active)
                        || LicenseSportStatus.Equals(LicenseSportStatusEnum.Renewable)));
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can be a the target license
        /// of an upgrade or downgrade order
        /// </summary>
        /// <value><c>true</c> if this instance is upgradable to; otherwise, <c>false</c>.</value>
        public bool IsUpOrDowngradableTo
        {
            get
            {
                // Only Active licenses can be switched to.
                return (LicenseType.IsUpOrDowngradableTo
                    && LicenseSportStatus.Equals(LicenseSportStatusEnum.Active));
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can be a the source license of 
        /// an upgrade or downgrade order
        /// </summary>
        /// <value><c>true</c> if this instance is upgradable from; otherwise, <c>false</c>.</value>
        public bool IsUpOrDowngradableFrom
        {
            get
            {
                // Switching away from a license is allowed for Active, Renewable and Deprecated.
                // Only Terminated blocks it.
                return LicenseType.IsUpOrDowngradableFrom
                    && (LicenseSportStatus.Equals(LicenseSportStatusEnum.Active)
                        || LicenseSportStatus.Equals(LicenseSportStatusEnum.Renewable)
                        || LicenseSportStatus.Equals(LicenseSportStatusEnum.Deprecated));
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is upgradable to online.
        /// </summary>
        /// <value><c>true</c> if this instance is upgradable to online; otherwise, <c>false</c>.</value>
        public bool IsUpOrDowngradableOnlineTo
        {
            get
            {
                return IsUpOrDowngradableTo && LicenseType.CanChangeOnline;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is upgradable from online.
        /// </summary>
        /// <value><c>true</c> if this instance is upgradable from online; otherwise, <c>false</c>.</value>
        public bool IsUpOrDowngradableOnlineFrom
        {
            get
            {
                return IsUpOrDowngradableFrom && LicenseType.CanChangeOnline;
            }
        }

        public bool IsTerminated
        {
            get
            {
                // Both the type and this sport entry must be terminated for this to be true.
                return LicenseType.IsTerminated && LicenseSportStatus.Equals(LicenseSportStatusEnum.Terminated);
            }
        }

        /// <summary>
        /// Gets the type of the upgrade.
        /// </summary>
        /// <param name="currentLicenseSportInfo">The current license sport info.</param>
        /// <param name="newLicenseSportInfo">The new license sport info.</param>
        /// <returns>UpgradeTypeEnum.</returns>
        public static UpgradeTypeEnum GetUpgradeType(LicenseSportInfo currentLicenseSportInfo,
            LicenseSportInfo newLicenseSportInfo,
            LicenseInfo.DistributionEnum currentDistribution,
            LicenseInfo.DistributionEnum newDistribution,
            bool hasExpired)
        {
            // The == here is the overloaded one, so a pair with the same type id and sport returns
            // NoChange even when they are different objects.
            if (currentLicenseSportInfo == null || newLicenseSportInfo == null || currentLicenseSportInfo == newLicenseSportInfo)
            {
                return UpgradeTypeEnum.NoChange;
            }

            // The current license must allow leaving it and the new license must allow moving to
            // it. Everything that fails to reach a return below ends as NotAllowed.
            if ((currentLicenseSportInfo.IsUpOrDowngradableFrom) && (newLicenseSportInfo.IsUpOrDowngradableTo))
            {
                // A sport change is refused only when both licenses define a sport and the two
                // differ. The comparison is ordinal and case-sensitive.
                if ((!currentLicenseSportInfo.IsSportDefined) || (!newLicenseSportInfo.IsSportDefined) || (currentLicenseSportInfo.Sport == newLicenseSportInfo.Sport))
                {
                    if (currentDistribution.Equals(newDistribution))
                    {
                        // On the same BackOffice, AppleInApp or GoogleInApp channel, the switch is
                        // allowed without checking CanChangeOnline.
                        if ((currentDistribution.Equals(LicenseInfo.DistributionEnum.BackOffice)) ||
                            (currentDistribution.Equals(LicenseInfo.DistributionEnum.AppleInApp)) ||
                            (currentDistribution.Equals(LicenseInfo.DistributionEnum.GoogleInApp)))
                        {
                            return UpgradeTypeEnum.UpOrDownGrade;
                        }

                        // On Web, both license types must also allow online changes.
                        if ((currentDistribution.Equals(LicenseInfo.DistributionEnum.Web)) &&
                            (currentLicenseSportInfo.IsUpOrDowngradableOnlineFrom && newLicenseSportInfo.IsUpOrDowngradableOnlineTo))
                        {
                            return UpgradeTypeEnum.UpOrDownGrade;
                        }
                    }
                    else if (newDistribution.Equals(LicenseInfo.DistributionEnum.Web))
                    {
                        // Moving to Web from another channel is allowed only after the current
                        // license has expired. Enterprise is accepted here but not in the
                        // same-channel branch.
                        if (hasExpired)
                        {
                            if ((currentDistribution.Equals(LicenseInfo.DistributionEnum.BackOffice))
                                || (currentDistribution.Equals(LicenseInfo.DistributionEnum.Enterprise))
                                || (currentDistribution.Equals(LicenseInfo.DistributionEnum.AppleInApp))
                                || (currentDistribution.Equals(LicenseInfo.DistributionEnum.GoogleInApp)))
                            {
                                if (currentLicenseSportInfo.IsUpOrDowngradableOnlineFrom && newLicenseSportInfo.IsUpOrDowngradableOnlineTo)
                                {
                                    return UpgradeTypeEnum.UpOrDownGrade;
                                }
                            }
                        }

                    }
                }
            }

            return UpgradeTypeEnum.NotAllowed;
        }

        /// <summary>
        /// Gets the name of the license.
        /// </summary>
        /// <param name="ascii">if set to <c>true</c> [ascii].</param>
        /// <returns>System.String.</returns>
        public string GetLicenseName(bool ascii)
        {
            // Trim removes the trailing space when Sport is empty or null.
            return string.Format("{0} {1}", LicenseType.GetLicenseTypeFullName(ascii), Sport).Trim();
        }

        public string GetLicenseTypeNameWithSport()
        {
            return string.Format("{0} {1}", LicenseType.Name, Sport).Trim();
        }

        /// <summary>
        /// Gets the license sport status string from enum.
        /// </summary>
        /// <param name="LicenseSportStatus">The license sport status.</param>
        /// <returns>System.String.</returns>
        public static string GetLicenseSportStatusStringFromEnum(LicenseSportStatusEnum LicenseSportStatus)
        {
            // Enum.GetName returns null for a value that has no name.
            return Enum.GetName(typeof(LicenseSportStatusEnum), LicenseSportStatus);
        }

        /// <summary>
        /// Gets the license sport status enum from string.
        /// </summary>
        /// <param name="LicenseSportStatusString">The license sport status string.</param>
        /// <returns>LicenseSportStatusEnum.</returns>
        public static LicenseSportStatusEnum GetLicenseSportStatusEnumFromString(string LicenseSportStatusString)
        {
            LicenseSportStatusEnum result;
            // The match is case-sensitive. Numeric strings also parse, even ones outside the
            // defined values.
            if (Enum.TryParse(LicenseSportStatusString, false, out result))
            {
                return result;
            }

            // Text that cannot be parsed, including null, is treated as Terminated, which blocks
            // purchase, renewal and upgrade.
            return LicenseSportStatusEnum.Terminated;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            LicenseSportInfo other = obj as LicenseSportInfo;
            return Equals(other);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="object"/>.</returns>
        public override int GetHashCode()
        {
            // The hash comes from the type's full name and the sport, while equality uses the type
            // id and the sport. Equal objects only hash alike if the same type id always yields
            // the same name.
            return GetLicenseName(true).GetHashCode();
        }

        /// <summary>
        /// Implements the == (equality) operator.
        /// </summary>
        /// <param name="a">a.</param>
        /// <param name="b">The b.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(LicenseSportInfo a, LicenseSportInfo b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            // A null left side with a non-null right side is false. Two nulls were already caught
            // by ReferenceEquals.
            return (object)a != null && a.Equals(b);
        }

        /// <summary>
        /// Implements the != (not equal) operator.
        /// </summary>
        /// <param name="a">a.</param>
        /// <param name="b">The b.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(LicenseSportInfo a, LicenseSportInfo b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Determines whether the specified <see cref="LicenseSportInfo" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns><c>true</c> if the specified <see cref="LicenseSportInfo" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        private bool Equals(LicenseSportInfo other)
        {
            if ((object)other != null)
            {
                // This requires LicenseType to be set on both sides, otherwise it throws
                // NullReferenceException.
                if (this.LicenseType.LicenseTypeId.Equals(other.LicenseType.LicenseTypeId))
                {
                    return string.Equals(Sport, other.Sport);
                }
            }
            return false;
        }
    }
}
