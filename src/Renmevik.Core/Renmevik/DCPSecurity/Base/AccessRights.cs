using System;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Access rights class
    /// </summary>
    public class AccessRights
    {
        private AccessRightsEnum m_accessRightsValue;

        /// <summary>
        /// An admin holds every access right, whatever the value given.
        /// </summary>
        public AccessRights(AccessRightsEnum accessRightsValue, bool isAdmin)
        {
            m_accessRightsValue = isAdmin ? AccessRightsEnum.AllRights : accessRightsValue;
        }

        /// <summary>
        /// Only bits that match a defined AccessRightsEnum value are kept. Zero and negative input
        /// leave no rights (unless isAdmin).
        /// </summary>
        public AccessRights(Int64 accessRightsValueAsLong, bool isAdmin)
        {
            if (isAdmin)
            {
                m_accessRightsValue = AccessRightsEnum.AllRights;
            }
            else if (accessRightsValueAsLong > 0)
            {
                foreach (Int64 tmpAccessRight in Enum.GetValues(typeof(AccessRightsEnum)))
                {
                    // A combined enum value is added only when all of its bits are present.
                    if ((accessRightsValueAsLong & tmpAccessRight) == tmpAccessRight)
                    {
                        m_accessRightsValue = (AccessRightsEnum)((Int64)m_accessRightsValue | tmpAccessRight);
                    }
                }
            }
        }

        /// <summary>
        /// The access rights value
        /// </summary>
        public AccessRightsEnum AccessRightsValue
        {
            get { return m_accessRightsValue; }
        }

        /// <summary>
        /// Check if has all of the given rights.
        /// </summary>
        public bool HasAllRights(AccessRightsEnum accessRightsValueToCheck)
        {
            return ((m_accessRightsValue & accessRightsValueToCheck) == accessRightsValueToCheck);
        }
    }
}
