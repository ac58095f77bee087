/*
 * Reports the outcome of creating a personal access, with 0 for success and 99 for any failure.
 */
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// CreatePersonalAccessOperationStatusEnum
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "CreatePersonalAccessOperationStatusEnum")]
	public enum CreatePersonalAccessOperationStatusEnum
	{
		[EnumMember]
		Ok = 0,

		[EnumMember]
		NotOk = 99
	}
}
