using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// This state represents the global state of the channel to authorize upload operations
	/// It is equal to ChannelStatusStateEnum when the enum contains the same value.
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "ChannelUploadStatusStateEnum")]
	public enum ChannelUploadStatusStateEnum
	{
		/// <summary>
		/// These numbers match ChannelStatusStateEnum one for one so that values can be cast
		/// between the two; renumber both or neither.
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
