using System;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// Collection Subscriber Information
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "CollectionSubscriberInfo")]
	public class CollectionSubscriberInfo
	{
	    /// <summary>
		/// The Member ID
		/// </summary>
		[DataMember(Name = "mid", IsRequired = true, Order = 1)]
		public Int32 MemberId { get; set; }

	    /// <summary>
		/// The Account ID
		/// </summary>
		[DataMember(Name = "aid", IsRequired = true, Order = 1)]
		public Int32 AccountId { get; set; }

	    /// <summary>
		/// The Account User Name
		/// </summary>
		[DataMember(Name = "aun", IsRequired = true, Order = 1)]
		public string AccountUserName { get; set; }

	    /// <summary>
		/// The Account Avatar Url
		/// </summary>
		[DataMember(Name = "aau", IsRequired = true, Order = 1)]
		public string AccountAvatarUrl { get; set; }

	    /// <summary>
		/// The Member Full Name
		/// </summary>
		[DataMember(Name = "mfn", IsRequired = true, Order = 1)]
		public string MemberFullName { get; set; }

	    /// <summary>
		/// The Member Email
		/// </summary>
		[DataMember(Name = "me", IsRequired = true, Order = 1)]
		public string MemberEmail { get; set; }

	    /// <summary>
		/// The AdminRights Value
		/// </summary>
		[DataMember(Name = "adrv", IsRequired = true, Order = 1)]
		public Int64 AdminRightsValueAsLong { get; set; }

	    /// <summary>
		/// The AccessRights Value
		/// </summary>
		[DataMember(Name = "acrv", IsRequired = true, Order = 1)]
		public Int64 AccessRightsValueAsLong { get; set; }

	    /// <summary>
		/// The EndDate value.
		/// </summary>
		/// <remarks>HasUnlimitedValidity = EndDate == Setting.NULL_DATETIME;</remarks>
		[DataMember(Name = "ed", IsRequired = true, Order = 1)]
		public DateTime EndDate { get; set; }

	    /// <summary>
		/// Is a personal collection (private mode).
		/// </summary>
		[DataMember(Name = "ip", IsRequired = true, Order = 1)]
		public bool IsPersonal { get; set; }

	    /// <summary>
		/// The fee based status
		/// </summary>
		[DataMember(Name = "ifb", IsRequired = true, Order = 1)]
		public bool IsFeeBased { get; set; }

	    /// <summary>
		/// The MyRenmevik Content state
		/// </summary>
		[DataMember(Name = "imdc", IsRequired = true, Order = 1)]
		public bool IsMyRenmevikContent { get; set; }

	    /// <summary>
		/// The status of the fee based transaction (Not final, Final).
		/// </summary>
		[DataMember(Name = "if", IsRequired = true, Order = 1)]
		public bool IsFinalized { get; set; }

	    /// <summary>
		/// Has the account a default avatar
		/// </summary>
		[DataMember(Name = "hdaa", IsRequired = true, Order = 1)]
		public bool HasDefaultAccountAvatar { get; set; }


	    /// <summary>
		/// Helper property
		/// </summary>
		public bool IsMemberLinkedToAccount
		{
			get
			{
				// An account id of zero or below means the member exists without an account; only
				// a positive id counts as linked.
				return AccountId > 0;
			}
		}

		/// <summary>
		/// Helper property
		/// </summary>
		public string DisplayName
		{
			get
			{
				// An empty full name falls back to the email, so the result is null only when both
				// fields are null or the name is empty and the email null.
				if (String.IsNullOrEmpty(MemberFullName))
				{
					return MemberEmail;
				}
				return MemberFullName;
			}
		}

		/// <summary>
		/// Helper property
		/// </summary>
		public AdminRightsEnum AdminRightsValue
		{
			get
			{
				// Each read rebuilds the rights object from the raw long; setting
				// AdminRightsValueAsLong takes effect on the next read with no cached copy.
				var admAccess = new AdminRights(AdminRightsValueAsLong);
				return admAccess.AdminRightsValue;
			}
		}

		/// <summary>
		/// Helper property
		/// </summary>
		public AccessRightsEnum AccessRightsValue
		{
			get
			{
				// The false argument is passed the same way for every access-rights read in this
				// class.
				var accessRights = new AccessRights(AccessRightsValueAsLong, false);
				return accessRights.AccessRightsValue;
			}
		}

		/// <summary>
		/// Download right value.
		/// </summary>
		public bool HasDownloadRight
		{
			get
			{
				var accessRights = new AccessRights(AccessRightsValueAsLong, false);
				// HasAllRights is called with the single download flag, so any other bits in the
				// stored value do not affect the result.
				return accessRights.HasAllRights(AccessRightsEnum.CanDownloadInColl);
			}
		}

		/// <summary>
		/// Has unlimited validity.
		/// </summary>
		public bool HasUnlimitedValidity
		{
			get
			{
				// Unlimited validity is encoded by the sentinel date alone; any other EndDate,
				// even far in the future, is a limited validity.
				return EndDate == Setting.NULL_DATETIME;
			}
		}

		/// <summary>
		/// Has expired.
		/// </summary>
		public bool HasExpired
		{
			get
			{
				// Unlimited validity never expires; otherwise EndDate is compared with UTC now, so
				// it has to be sent as UTC for the comparison to hold.
				return !HasUnlimitedValidity && EndDate < DateTime.UtcNow;
			}
		}

		/// <summary>
		/// Is active fee-based collection.
		/// </summary>
		public bool IsActivFeeBased
		{
			get
			{
				// A fee-based subscription counts as active only after the transaction is
				// finalized and until it expires.
				return IsFeeBased && IsFinalized && !HasExpired;
			}
		}

		/// <summary>
		/// Can be deleted.
		/// </summary>
		public bool CanBeDeleted
		{
			get
			{
				// Active paid subscriptions, personal collections and MyRenmevik content all block
				// deletion; any one of them is enough.
				return !IsActivFeeBased && !IsPersonal && !IsMyRenmevikContent;
			}
		}

		public AvatarInfo GetAvatarInfo()
		{
			// Name, background colour and initial all come from DisplayName, so a missing full
			// name gives an avatar built from the email.
			return new AvatarInfo
			{
				AccountId = this.AccountId,
				AvatarUrl = this.AccountAvatarUrl,
				UserName = this.DisplayName,
				BackgroundColor = AccountInfo.GetDefaultAvatarBackgroundColor(this.DisplayName),
				Initial = AccountInfo.GetAvatarInitial(this.DisplayName),
				ShowInitialInsteadOfAvatar = this.HasDefaultAccountAvatar
			};
		}
	}
}
