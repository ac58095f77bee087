using System;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// The Change Collection Type request data sent by Player to the Platform
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "ChangeCollectionTypeRequest")]
	public class ChangeCollectionTypeRequest
	{
	    /// <summary>
		/// The Collection ID
		/// </summary>
		[DataMember(Name = "cid", IsRequired = true, Order = 1)]
		public Int64 CollectionId { get; set; }

	    /// <summary>
		/// The new Collection access type.
		/// </summary>
		[DataMember(Name = "cat", IsRequired = true, Order = 1)]
		public CollectionAccessTypeEnum CollectionAccessType { get; set; }
	}
}
