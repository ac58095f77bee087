using System;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// The Subscribe To Collection request data sent by Player to the Platform
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "SubscribeToCollectionRequest")]
	public class SubscribeToCollectionRequest
	{
	    /// <summary>
		/// The Channel ID
		/// </summary>
		[DataMember(Name = "chid", IsRequired = true, Order = 1)]
		public Int64 ChannelId { get; set; }

	    /// <summary>
		/// The Collection ID
		/// </summary>
		[DataMember(Name = "cid", IsRequired = true, Order = 1)]
		public Int64 CollectionId { get; set; }

	    /// <summary>
		/// The email is used to post a message the a subscriber.
		/// </summary>
		[DataMember(Name = "em", IsRequired = true, Order = 1)]
		public string Email { get; set; }

	    /// <summary>
		/// Null means unlimited, Otherwise the value should be a UTC date is the future.
		/// </summary>
		[DataMember(Name = "ued", IsRequired = true, Order = 1)]
		public DateTime? UtcEndDate { get; set; }

	    /// <summary>
		/// Allows our service clients to send the invitation mail in the proper language.
		/// </summary>
		[DataMember(Name = "tll", IsRequired = true, Order = 1)]
		public string TwoLetterLanguage { get; set; }

	    /// <summary>
		/// An optional message that the user add when subscribing for a new member.
		/// </summary>
		[DataMember(Name = "om", IsRequired = true, Order = 1)]
		public string OptionalMessage { get; set; }

		/// <summary>
		/// Download AccessRight option (Not broadcastable only under option in subscribe page)
		/// </summary>
		[DataMember(Name = "hdr", IsRequired = false, Order = 2)]
		public bool HasDownloadRight { get; set; }

		/// <summary>
		/// Starts from the access rights the caller passes in; the download option can only add
		/// CanDownloadInColl and never clears a right.
		/// </summary>
		public AccessRightsEnum GetAccessRights(AccessRightsEnum baseAccessRights)
		{
			var accessRights = baseAccessRights;

			if (HasDownloadRight)
			{
				// OR-ing adds the bit and leaves any bits already set unchanged, including a
				// download right that is already present.
				accessRights = accessRights | AccessRightsEnum.CanDownloadInColl;
			}

			// With HasDownloadRight false the base rights come back unchanged.
			return accessRights;
		}
	}
}
