using System;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// The Collection Subscriber List request data sent by Player to the Platform
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "CollectionSubscriberListRequest")]
	public class CollectionSubscriberListRequest
	{
	    /// <summary>
		/// The Collection ID
		/// </summary>
		[DataMember(Name = "cid", IsRequired = true, Order = 1)]
		public Int64 CollectionId { get; set; }

	    /// <summary>
		/// The index of the first subscriber to return in the list.
		/// </summary>
		[DataMember(Name = "si", IsRequired = true, Order = 1)]
		public Int32 StartIndex { get; set; }

	    /// <summary>
		/// The index of the last subscriber to return in the list.
		/// </summary>
		[DataMember(Name = "ei", IsRequired = true, Order = 1)]
		public Int32 EndIndex { get; set; }
	}
}
