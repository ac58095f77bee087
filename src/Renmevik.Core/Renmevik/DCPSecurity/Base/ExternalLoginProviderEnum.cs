/*
 * Names the external login providers. Facebook is fixed at 0 and each later member takes the next
 * number, so reordering the members changes their values.
 */
using System;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// External Login Provider Enum
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "ExternalLoginProviderEnum")]
	public enum ExternalLoginProviderEnum
	{
		[EnumMember]
		facebook = 0,

		[EnumMember]
		twitter,

		[EnumMember]
		google,

		[EnumMember]
		microsoft,

		[EnumMember]
		isis,
	
		[EnumMember]
		apple,
	}
}
