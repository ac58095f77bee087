/*
 * Extends a collection access record with the collection's name and whether the member has an
 * account, and derives the access type from these and inherited flags. The type stays Undefined
 * until the record is finalized; after that, user-created takes priority, then the member-account
 * and personal flags decide. A filter enum with name conversion helpers lets callers pass filters
 * as strings.
 */
using System;

namespace Renmevik.DCPSecurity.Base
{
	public class CollectionAccessInfoSearchedByMember : CollectionAccessInfo
	{
        #region Public Enumerations

        public enum FilterEnum
        {
            Undefined,
            Expired,
            NotExpired,
            Accepted,
            NotAccepted,
            Personal,
            NotPersonal,
            FeeBased,
            NotFeeBased,
            CreatedByUser,
            NotCreatedByUser,
        }

        #endregion Public Enumerations    
		
        #region Public Properties

		/// <summary>
		/// When this class is used on a Collection search, we populate this property.
		/// </summary>
		public string CollectionName { get; set; }

		public bool HasMemberAccount { get; set; }

        public override CollectionAccessInfo.TypeEnum Type
        {
            get
            {
                if(IsFinalized)
                {
                    if(IsCreatedByUser)
                    {
                        return TypeEnum.ByUser;
                    }
                    // For example, a record that is finalized and not user-created, with no member
                    // account, gives IndividualPending even if IsPersonal is set.
                    if(HasMemberAccount)
                    {
                        if(IsPersonal)
                        {
                            return TypeEnum.Personal;
                        }
                        return TypeEnum.IndividualAccepted;
                    }
                    return TypeEnum.IndividualPending;
                }
                return TypeEnum.Undefined;
            }
        }
  
        #endregion Public Properties        
   
        #region Public Methods

        public static String GetStringFromEnum(FilterEnum filter)
        {
            // Returns null for a value that is not one of the declared members.
            return Enum.GetName(typeof(FilterEnum), filter);
        }

        public static FilterEnum GetEnumFromString(String filter)
        {
            if(String.IsNullOrEmpty(filter))
            {
                return FilterEnum.Undefined;
            }        
            // Matching is case-sensitive, so "expired" throws ArgumentException instead of mapping
            // to Expired; numeric strings such as "3" also parse.
            return (FilterEnum)Enum.Parse(typeof(FilterEnum), filter, false);
        }

		#endregion Public Methods
		
	}
}
