using System;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// Get subscription type
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "ChannelTypeEnum")]
	public enum ChannelTypeEnum
	{
		/// <summary>
		/// Undefined
		/// </summary>
		[EnumMember]
		Undefined = 0,

		/// <summary>
		/// Premium (Paid)
		/// </summary>
		[EnumMember]
		Premium = 1,

		/// <summary>
		/// Standard (gotten from license activation)
		/// </summary>
		[EnumMember]
		Standard = 2,

		/// <summary>
		/// Free
		/// </summary>
		[EnumMember]
		[Obsolete("Free channels no longer exist", true)]
		Free = 3,

		/// <summary>
		/// Licenses (a collection space; broadcasters, collections and analyses are not private)
		/// </summary>
		[EnumMember]
		Licenses = 4
	}
}
