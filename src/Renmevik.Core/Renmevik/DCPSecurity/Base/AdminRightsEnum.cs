/*
 * Defines a 64-bit flag set of administrative rights, combined by bitwise OR into one long value
 * such as CollectionSubscriberInfo.AdminRightsValueAsLong. Bits 0 to 3 hold system-wide rights,
 * and bits from 4 up hold rights inside a channel.
 */
namespace Renmevik.DCPSecurity.Base
{
	using System;

	/// <summary>
	/// AdminRightsEnum
	/// </summary>
	[Flags]
	public enum AdminRightsEnum : long
	{
		None = 0,
		/// <summary>
		/// Int64.MaxValue sets bits 0 through 62, so it covers every right below but never the sign
		/// bit.
		/// </summary>
		AllRights = Int64.MaxValue,	//...1111

		//in the system
		CanAdminPlatform = ((long)1) << 0,	//0001
		CanAdminChannel = ((long)1) << 1,	//0010
		CanViewPlatformStats = ((long)1) << 2,	//0100
		CanViewChannelStats = ((long)1) << 3,	//1000

		//in a channel
		CanManageCollections = ((long)1) << 4,	// 0000 0000 0000 0000 0000 0000 0001 0000
		CanManageMembers = ((long)1) << 5,	// 0000 0000 0000 0000 0000 0000 0010 0000
		CanViewAdvancedChannelStats = ((long)1) << 6,	// 0000 0000 0000 0000 0000 0000 0100 0000
		CanManageCollectionAccesses = ((long)1) << 7,	// 0000 0000 0000 0000 0000 0000 1000 0000
		CanViewLicenses = ((long)1) << 8,	// 0000 0000 0000 0000 0000 0001 0000 0000
		/// <summary>
		/// Bit 9 is left unassigned, so this right takes bit 10.
		/// </summary>
		CanManageAccounts = ((long)1) << 10,	// 0000 0000 0000 0000 0000 0100 0000 0000
		CanManageCredits = ((long)1) << 11,	// 0000 0000 0000 0000 0000 1000 0000 0000
		CanManageTests = ((long)1) << 12,	// 0000 0000 0000 0000 0001 0000 0000 0000
		CanManageMediaServers = ((long)1) << 13,	// 0000 0000 0000 0000 0010 0000 0000 0000
		CanAccessCbsMaintenance = ((long)1) << 14,	// 0000 0000 0000 0000 0100 0000 0000 0000
		CanCreatePersonalAccess = ((long)1) << 15,	// 0000 0000 0000 0000 1000 0000 0000 0000

		CanManageLicenses = ((long)1) << 16,//allow to add licences for the platform (increase license quantity for one or multiple products).

	}
}
