/*
 * Defines a 64-bit flag set of per-user access rights over pools, collections and platform
 * settings. Each right takes one bit, so several rights combine with bitwise OR into one long
 * value. CollectionSubscriberInfo stores such a value as a plain long, and
 * SubscribeToCollectionRequest.GetAccessRights ORs CanDownloadInColl into a base set.
 */
namespace Renmevik.DCPSecurity.Base
{
	using System;

	/// <summary>
	/// AccessRightsEnum
	/// </summary>
	[Flags]
	public enum AccessRightsEnum : long
	{
		/// <summary>
		/// Zero carries no bits, so a mask-equality test against None is true for every value.
		/// </summary>
		None						= 0,
		/// <summary>
		/// Int64.MaxValue sets bits 0 through 62. It therefore contains every right below, and also
		/// bits no member uses yet, but never the sign bit.
		/// </summary>
		AllRights					= Int64.MaxValue,	// 1111 1111 1111 1111 1111 1111 1111 1111

		//allowed rights for external services calls (not player nor player light).
		CanUploadMatchInPool = ((long)1) << 0,	// 0000 0000 0000 0000 0000 0000 0000 0001
		CanDeleteMatchInPool = ((long)1) << 1,	// 0000 0000 0000 0000 0000 0000 0000 0010
		CanBrowseInPool = ((long)1) << 2,	// 0000 0000 0000 0000 0000 0000 0000 0100
		CanCreateCollInPool = ((long)1) << 3,	// 0000 0000 0000 0000 0000 0000 0000 1000
		CanDeleteCollInPool = ((long)1) << 4,	// 0000 0000 0000 0000 0000 0000 0001 0000
		CanRenameCollInPool = ((long)1) << 5,	// 0000 0000 0000 0000 0000 0000 0010 0000  
		CanEditDocumentsAllInColl = ((long)1) << 6,	// 0000 0000 0000 0000 0000 0000 0100 0000 (not used - equivalent to CanRename)
		/// <summary>
		/// CollectionSubscriberInfo.HasDownloadRight tests this bit, and
		/// SubscribeToCollectionRequest.GetAccessRights adds it when HasDownloadRight is set.
		/// </summary>
		CanDownloadInColl = ((long)1) << 7,	// 0000 0000 0000 0000 0000 0000 1000 0000 
		CanUploadInColl = ((long)1) << 8,	// 0000 0000 0000 0000 0000 0001 0000 0000
		CanDeleteInColl = ((long)1) << 9,	// 0000 0000 0000 0000 0000 0010 0000 0000 	
		CanBrowseInColl = ((long)1) << 10,	// 0000 0000 0000 0000 0000 0100 0000 0000
		CanRenameInColl = ((long)1) << 11,	// 0000 0000 0000 0000 0000 1000 0000 0000
		CanEditCommentsMineInColl = ((long)1) << 12,	// 0000 0000 0000 0000 0001 0000 0000 0000
		CanMoveToColl = ((long)1) << 13,	// 0000 0000 0000 0000 0010 0000 0000 0000

		CanModifyKeywordsInColl = ((long)1) << 14,	// 0000 0000 0000 0000 0100 0000 0000 0000
		CanCreatePool = ((long)1) << 15,	// 0000 0000 0000 0000 1000 0000 0000 0000
		CanModifyTemplateInColl = ((long)1) << 16,	// 0000 0000 0000 0001 0000 0000 0000 0000
		CanModifyTemplateInPool = ((long)1) << 17,	// 0000 0000 0000 0010 0000 0000 0000 0000
		CanRenamePool = ((long)1) << 18,	// 0000 0000 0000 0100 0000 0000 0000 0000
		CanModifyUploaderSettingsInPool = ((long)1) << 19,	// 0000 0000 0000 1000 0000 0000 0000 0000
		CanDeletePool = ((long)1) << 20,	// 0000 0000 0001 0000 0000 0000 0000 0000
		CanModifyMiscSettingsInPool = ((long)1) << 21,	// 0000 0000 0010 0000 0000 0000 0000 0000
		CanModifyMediaServerSettingsInPool = ((long)1) << 22,	// 0000 0000 0100 0000 0000 0000 0000 0000
		CanBrowseSettingsInPlatform = ((long)1) << 23,	// 0000 0000 1000 0000 0000 0000 0000 0000
		CanModifySettingsInPlatform = ((long)1) << 24,	// 0000 0001 0000 0000 0000 0000 0000 0000
		CanBrowseSettingsInPool = ((long)1) << 25,	// 0000 0010 0000 0000 0000 0000 0000 0000
		CanCreateLinksToColl = ((long)1) << 26,	// 0000 0100 0000 0000 0000 0000 0000 0000
		CanFreeSubscribeToColl = ((long)1) << 27,	// 0000 1000 0000 0000 0000 0000 0000 0000 (not used - not in courserplayer collection for now)
		CanSubscribeToColl = ((long)1) << 28,	// 0001 0000 0000 0000 0000 0000 0000 0000 (only for a private access in webapp) 
		CanEmbedPlayerFromColl = ((long)1) << 29,	// 0010 0000 0000 0000 0000 0000 0000 0000  
		CanDefineNavigationTreeInPool = ((long)1) << 30,	// 0100 0000 0000 0000 0000 0000 0000 0000 
		/// <summary>
		/// The shift is done on a long. On an int, 1 &lt;&lt; 31 would give a negative int, and a
		/// shift by 33 would wrap to 1 &lt;&lt; 1 and collide with CanDeleteMatchInPool.
		/// </summary>
		CanModifyKeywordOptionInPool = ((long)1) << 31, 	// 1000 0000 0000 0000 0000 0000 0000 0000 
		/// <summary>
		/// Bit 32 is left unassigned, so this right takes bit 33.
		/// </summary>
		CanSynchronizeInPool = ((long)1) << 33,   // 10 0000 0000 0000 0000 0000 0000 0000 0000

		/// <summary>
		/// User authorized to modify a Tagging template
		/// </summary>
		CanModifyTaggingTemplateInPool  = ((long)1) << 34,  // 100 0000 0000 0000 0000 0000 0000 0000 0000 

		/// <summary>
		/// User authorized to view a Tagging template
		/// </summary>
		CanViewTaggingTemplateInPool   = ((long)1) << 35,  // 1000 0000 0000 0000 0000 0000 0000 0000 0000 
	}
}
