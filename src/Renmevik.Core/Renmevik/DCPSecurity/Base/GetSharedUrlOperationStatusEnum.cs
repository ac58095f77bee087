/*
 * Reports the outcome of a shared-URL request: success, missing media, a security token without
 * the needed rights, or 99 for any other failure.
 */
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// GetSharedUrlOperationStatusEnum
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "GetSharedUrlOperationStatusEnum")]
	public enum GetSharedUrlOperationStatusEnum
	{
		[EnumMember]
		Ok = 0,

		[EnumMember]
		MediaDoesNotExist = 1,

		[EnumMember]
		SecurityTokenHasNotRights = 2,

		[EnumMember]
		NotOk = 99
	}
}
