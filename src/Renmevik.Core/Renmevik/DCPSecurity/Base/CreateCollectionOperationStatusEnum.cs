using System;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// Create Collection Operation Status Enum
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "CreateCollectionOperationStatusEnum")]
	public enum CreateCollectionOperationStatusEnum
	{
		/// <summary>
		/// operation success
		/// </summary>
		[EnumMember]
		Ok = 0,

		/// <summary>
		/// The name is already in the personal channel
		/// </summary>
		[EnumMember]
		CollectionNameAlreadyInUse = 1,	

		/// <summary>
		/// Is only checked on server for update (Wcf service)
		/// </summary>
		[EnumMember]
		CollectionNameSyntaxIncorrect = 2,

		/// <summary>
		/// The generic failure code 99 leaves the low numbers free for specific reasons.
		/// </summary>
		[EnumMember]
		NotOk = 99
	}
}
