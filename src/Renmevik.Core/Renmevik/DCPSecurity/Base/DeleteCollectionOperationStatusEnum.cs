/*
 * Reports the outcome of deleting a collection: 0 for success, 1 when the collection is not in the
 * personal channel, and 99 otherwise.
 */
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// DeleteCollectionOperationStatusEnum
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "DeleteCollectionOperationStatusEnum")]
	public enum DeleteCollectionOperationStatusEnum
	{
		[EnumMember]
		Ok = 0,

		[EnumMember]
		CollectionNotInPersonalChannel = 1,

		[EnumMember]
		NotOk = 99
	}
}
