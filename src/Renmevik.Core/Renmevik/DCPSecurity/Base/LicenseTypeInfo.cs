using System;

namespace Renmevik.DCPSecurity.Base
{
   /// <summary>
   /// Serializable, so any type assigned to WebAppFeatures must be serializable as well.
   /// </summary>
   [Serializable]
   public class LicenseTypeInfo
   {
        #region Enumerations

        /// <summary>
        /// There is no zero member, so a default-constructed instance holds a status that is none
        /// of these.
        /// </summary>
        public enum LicenseTypeStatusEnum
        {
            Active = 1,
            Renewable = 2,
            Deprecated = 3,
            Terminated = 4,
        }
        #endregion

        #region Public Properties

        public int LicenseTypeId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// true => Users with that license type have to be a myRenmevik account,
        /// otherwise they can use something Anonymous.
        /// 
        /// false => Users can login all the feature with an anonymous account.
        /// 
        /// This value is directly link to a Flag in the database (used for now only with collection space)
        /// </summary>
        public bool WithCloud { get; set; }

        public AdminRightsEnum CloudAdminRightsValue { get; set; }
        
        public AccessRightsEnum CloudAccessRightsValue { get; set; }

        /// <summary>
        /// Flag that indicates if this license is used as default
        /// when creating a new myD account and no license was given.
        /// </summary>
        public bool IsDefault { get; set; }

        public int UpgradeOrder { get; set; }

        public string OldNames { get; set; }

        /// <summary>
        /// Multi device properties
        /// Default value should not be used, take the 
        /// license value (LicenseInfo.MaxComputerDeviceCount) if provided.
        /// </summary>
        public int MaxComputerDeviceCount { get; set; }

        public int MaxMobileDeviceCount { get; set; }

        /// <summary>
        /// Are we allow to switch to this license type online?
        /// In other words, is it "purchasable" online?
        /// This does not mean that the myRenmevik shop will show it. 
        /// It depends, where the license is coming from e.g. in app, but it will be not automatically linked to an account.
        /// If not purchasable online, but still valid, use it only for linking the license from the back office team.
        /// </summary>
        public bool CanChangeOnline { get; set; }

        public LicenseTypeStatusEnum LicenseTypeStatus { get; set; }
        #endregion

        #region Public Properties Overrides
        /// <summary>
        /// Only Active types can be bought. Renewable ones can only be renewed.
        /// </summary>
        public bool IsPurchasable { get { return LicenseTypeStatus == LicenseTypeStatusEnum.Active; } }

        public bool IsPurchasableOnline { get { return IsPurchasable && CanChangeOnline; } }

        public bool IsRenewable { get { return LicenseTypeStatus == LicenseTypeStatusEnum.Active || LicenseTypeStatus == LicenseTypeStatusEnum.Renewable; } }

        public bool IsUpOrDowngradableTo { get { return LicenseTypeStatus == LicenseTypeStatusEnum.Active; } }
        
        /// <summary>
        /// Deprecated types can still be left by upgrade or downgrade, but cannot be chosen as a
        /// target.
        /// </summary>
        public bool IsUpOrDowngradableFrom { get { return LicenseTypeStatus == LicenseTypeStatusEnum.Active || LicenseTypeStatus == LicenseTypeStatusEnum.Renewable || LicenseTypeStatus == LicenseTypeStatusEnum.Deprecated; } }
        
        public bool IsUpOrDowngradableOnlineTo { get { return IsUpOrDowngradableTo && CanChangeOnline; } }

        public bool IsUpOrDowngradableOnlineFrom { get { return IsUpOrDowngradableFrom && CanChangeOnline; } }
        
        /// <summary>
        /// Unparsable status strings map to Terminated, so unknown types end up here.
        /// </summary>
        public bool IsTerminated { get { return LicenseTypeStatus == LicenseTypeStatusEnum.Terminated; } }

        public WebAppFeatures WebAppFeatures { get; set; }
        #endregion
        
        #region static methods

        public string FullNameAscii { get { return GetLicenseTypeFullName(true); } }

        public string GetLicenseTypeFullName(bool ascii)
        {
            return GetLicenseTypeFullName(Name, ascii);
        }

        public static string GetLicenseTypeFullName(string licenseTypeName, bool ascii)
        {
            // Trim drops the trailing space when the name is empty or null, e.g. "myRenmevik".
            return string.Format("{0} {1}", ascii ? "myRenmevik" : "<i>my</i>Renmevik", licenseTypeName).Trim();
        }

        public static string GetLicenseTypeStatusStringFromEnum(LicenseTypeStatusEnum licenseTypeStatus)
        {
            return Enum.GetName(typeof(LicenseTypeStatusEnum), licenseTypeStatus);
        }

        public static LicenseTypeStatusEnum GetLicenseTypeStatusEnumFromString(String licenseTypeStatusString)
        {
            LicenseTypeStatusEnum licenseTypeStatusEnum;
            // Unknown or null strings map to Terminated, so such types are not purchasable or
            // renewable.
            return Enum.TryParse(licenseTypeStatusString, out licenseTypeStatusEnum) ? licenseTypeStatusEnum : LicenseTypeStatusEnum.Terminated;
        }
        #endregion

        #region Equality Members

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Equality is based on LicenseTypeId only. Two instances with the same id but different
        /// names are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as LicenseTypeInfo;
            return Equals(other);
        }

        /// <summary>
        /// The hash uses Name while equality uses the id. Equal ids with different names hash
        /// differently, and a null Name throws.
        /// </summary>
        public override int GetHashCode()
        {
            return Name.GetHashCode();
        } 
        #endregion

        #region overrides operators
        /// <summary>
        /// The cast to object avoids calling this operator again recursively.
        /// </summary>
        public static bool operator ==(LicenseTypeInfo a, LicenseTypeInfo b)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            return (object)a != null && a.Equals(b);
        }

        public static bool operator !=(LicenseTypeInfo a, LicenseTypeInfo b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Private, so callers use Equals(object) or ==.
        /// </summary>
        private bool Equals(LicenseTypeInfo other)
        {
            return (object)other != null && LicenseTypeId.Equals(other.LicenseTypeId);
        }
        #endregion

    }
}
