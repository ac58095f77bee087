/*
 * Lists the access types a collection can have, and ChangeCollectionTypeRequest carries one of
 * them as the new type.
 */
using System;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// Collection Access Type enum
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "CollectionAccessTypeEnum")]
	public enum CollectionAccessTypeEnum
	{
		[EnumMember]
		Public = 0,

		[EnumMember]
		Limited = 1,

		[EnumMember]
		Private = 2
	}
}
