using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// CreateChannelOperationStatusEnum
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "CreateChannelOperationStatusEnum")]
	public enum CreateChannelOperationStatusEnum
	{
		/// <summary>
		/// Codes 2 and 3 are raised only by the server during an update, so a client creating a
		/// channel should not expect them.
		/// </summary>
		[EnumMember]
		Ok = 0,

		[EnumMember]
		ChannelNameAlreadyInUse = 1,

		/// <summary>
		/// Is only checked on server for update.
		/// </summary>
		[EnumMember]
		ChannelNameSyntaxIncorrect = 2,

		/// <summary>
		/// Is only checked on server for update.
		/// </summary>
		[EnumMember]
		DefaultCollectionNameSyntaxIncorrect = 3,

		/// <summary>
		/// Activation quota for Product has been reached.
		/// </summary>
		[EnumMember]
		ChannelQuotaFromAppReached = 4,

		/// <summary>
		/// 99 is the generic failure, shared with the other operation status enums.
		/// </summary>
		[EnumMember]
		NotOk = 99
	}
}
