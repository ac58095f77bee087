using System;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Admin rights class
    /// </summary>
    public class AdminRights
    {
        private AdminRightsEnum m_adminRightsValue;

        public AdminRights(AdminRightsEnum adminRightsValue)
        {
            m_adminRightsValue = adminRightsValue;
        }        

        /// <summary>
        /// Only bits that match a defined AdminRightsEnum value are kept. Zero and negative input
        /// leave no rights.
        /// </summary>
        public AdminRights(Int64 adminRightsValueAsLong)
        {
            if (adminRightsValueAsLong > 0)
            {
                var listOfAdminRighsEnum = Enum.GetValues(typeof(AdminRightsEnum));

                // Enum values are unboxed to Int64, which needs AdminRightsEnum to have long as
                // its underlying type, or the cast throws.
                foreach(Int64 tmpAdminRight in listOfAdminRighsEnum)
                {
                    // A combined enum value is added only when all of its bits are present.
                    // Undefined bits are dropped.
                    if ((adminRightsValueAsLong & tmpAdminRight) == tmpAdminRight)
                    {
                        //Value found in admin rights, adding
                        m_adminRightsValue = (AdminRightsEnum)((Int64)m_adminRightsValue | tmpAdminRight);
                    }
                }
            }
        }

        /// <summary>
        /// The admin rights value
        /// </summary>
        public AdminRightsEnum AdminRightsValue
        {
            get { return m_adminRightsValue; }
        }

        /// <summary>
        /// Check if admin can admin platform
        /// </summary>
        public bool CanAdminPlatform
        {
            // HasAllRights needs every bit of the value to be set, which matters if a member
            // combines several bits.
            get { return HasAllRights(AdminRightsEnum.CanAdminPlatform); }
        }

        /// <summary>
        /// Check if admin can admin channels
        /// </summary>
        public bool CanAdminChannel
        {
            get { return HasAllRights(AdminRightsEnum.CanAdminChannel); }
        }

        /// <summary>
        /// Check if admin can view platform stats
        /// </summary>
        public bool CanViewPlatformStats
        {
            get { return HasAllRights(AdminRightsEnum.CanViewPlatformStats); }
        }

        /// <summary>
        /// Check if admin can view channel stats
        /// </summary>
        public bool CanViewChannelStats
        {
            get { return HasAllRights(AdminRightsEnum.CanViewChannelStats); }
        }

        /// <summary>
        /// Check if admin can manage media collections
        /// </summary>
        public bool CanManageCollections
        {
            get { return HasAllRights(AdminRightsEnum.CanManageCollections); }
        }

        /// <summary>
        /// Check if admin can manage channel members
        /// </summary>
        public bool CanManageMembers
        {
            get { return HasAllRights(AdminRightsEnum.CanManageMembers); }
        }

        /// <summary>
        /// Check if admin can view advance channel stats
        /// </summary>
        public bool CanViewAdvancedChannelStats
        {
            get { return HasAllRights(AdminRightsEnum.CanViewAdvancedChannelStats); }
        }

        /// <summary>
        /// Check if admin can manage collection accesses
        /// </summary>
        public bool CanManageCollectionAccesses
        {
            get { return HasAllRights(AdminRightsEnum.CanManageCollectionAccesses); }
        }

        /// <summary>
        /// Check if admin can view licenses
        /// </summary>
        public bool CanViewLicenses
        {
            get { return HasAllRights(AdminRightsEnum.CanViewLicenses); }
        }

        /// <summary>
        /// Check if admin can manage accounts
        /// </summary>
        public bool CanManageAccounts
        {
            get { return HasAllRights(AdminRightsEnum.CanManageAccounts); }
        }

        /// <summary>
        /// Check if admin can manage credits
        /// </summary>
        public bool CanManageCredits
        {
            get { return HasAllRights(AdminRightsEnum.CanManageCredits); }
        }

        /// <summary>
        /// Check if admin can manage tests
        /// </summary>
        public bool CanManageTests
        {
            get { return HasAllRights(AdminRightsEnum.CanManageTests); }
        }

        /// <summary>
        /// Check if admin can manage media servers
        /// </summary>
        public bool CanManageMediaServers
        {
            get { return HasAllRights(AdminRightsEnum.CanManageMediaServers); }
        }

        /// <summary>
        /// Check if admin can access cbs maintenance pages
        /// </summary>
        public bool CanAccessCbsMaintenance
        {
            get { return HasAllRights(AdminRightsEnum.CanAccessCbsMaintenance); }
        }

        /// <summary>
        /// Check if admin can create personal access
        /// </summary>
        public bool CanCreatePersonalAccess
        {
            get { return HasAllRights(AdminRightsEnum.CanCreatePersonalAccess); }
        }

        /// <summary>
        /// Check if admin can manage licenses
        /// </summary>
        public bool CanManageLicenses
        {
            get { return HasAllRights(AdminRightsEnum.CanManageLicenses); }
        }

        /// <summary>
        /// Check if can admin platform or channels
        /// </summary>
        public bool CanAdmin
        {
            // This is true if either admin right is held.
            get { return CanAdminPlatform || CanAdminChannel; }
        }

        /// <summary>
        /// Set specific admin right to the one selected
        /// </summary>
        /// <param name="adminRight">Admin right to set</param>
        /// <returns>Value of admin rights</returns>
        public AdminRightsEnum SetAdminRight(AdminRightsEnum adminRight)
        {
            // OR-ing a right in is idempotent, so setting it twice has no extra effect.
            m_adminRightsValue |= adminRight;

            return m_adminRightsValue;
        }

        /// <summary>
        /// Reset specific admin right to the one selected
        /// </summary>
        /// <param name="adminRight">Admin right to set</param>
        /// <returns>Value of admin rights</returns>
        public AdminRightsEnum ResetAdminRight(AdminRightsEnum adminRight)
        {
            // HasFlag needs every bit of adminRight, so a combined value with only some bits set
            // is left untouched.
            if (m_adminRightsValue.HasFlag(adminRight))
            {
                // XOR clears the bits only because all of them are known to be set. Without the
                // check above, XOR would turn them on.
                m_adminRightsValue ^= adminRight;
            }

            return m_adminRightsValue;
        }

        /// <summary>
        /// Check if has all of the given rights.
        /// </summary>
        /// <param name="adminRightsValueToCheck"></param>
        /// <returns></returns>
        public bool HasAllRights(AdminRightsEnum adminRightsValueToCheck)
        {
            // An argument of zero always returns true.
            return ((m_adminRightsValue & adminRightsValueToCheck) == adminRightsValueToCheck);
        }

        /// <summary>
        /// Check if has any given rights.
        /// </summary>
        /// <param name="adminRightsValueToCheck"></param>
        /// <returns></returns>
        public bool HasAnyRights(AdminRightsEnum adminRightsValueToCheck)
        {
            // An argument of zero always returns false.
            return ((m_adminRightsValue & adminRightsValueToCheck) > 0);
        }
    }
}
