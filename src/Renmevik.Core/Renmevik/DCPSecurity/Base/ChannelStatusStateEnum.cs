using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// Messages are used by Player and WebApp to display the proper notification depending on the current state.
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "ChannelStatusStateEnum")]
	public enum ChannelStatusStateEnum
	{
		/// <summary>
		/// Zero is the normal state, so a status that was never set reads as ChannelIsOk.
		/// </summary>
		[EnumMember]
		ChannelIsOk = 0,

		[EnumMember]
		QuotaHasBeenReached = 1,

		[EnumMember]
		ChannelValidityHasExpired = 2,

		[EnumMember]
		ChannelTemporaryLockedForMaintenance = 3,
	}
}
