using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// The CollectionSubscriberList result data sent by Platform
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "CollectionSubscriberListResult")]
	public class CollectionSubscriberListResult
	{
	    /// <summary>
		/// The operation status (as a Int)
		/// </summary>
		[DataMember(Name = "os", IsRequired = true, Order = 1)]
		public Int32 OperationStatusAsInt { get; set; }

	    /// <summary>
		/// The list of collection subscribers.
		/// </summary>
		[DataMember(Name = "sl", IsRequired = true, Order = 1)]
		public List<CollectionSubscriberInfo> SubscriberList { get; set; }

	    /// <summary>
		/// If startindex is 6 and endindex is 9, we asked for 4 subscribers, getting back 2 will indicates only 2 subscribers still to be retrieved at index 8 and 9.
		/// </summary>
		[DataMember(Name = "tsc", IsRequired = false, Order = 1)]
		public Int32 TotalSubscriberCount { get; set; }


	    /// <summary>
		/// The operation status (OperationStatusEnum value).
		/// </summary>
		public CollectionSubscriberListOperationStatusEnum OperationStatus
		{
			// Unknown status integers fall back to NotOk, as in the other result contracts.
			get
			{
				foreach (int value in Enum.GetValues(typeof(CollectionSubscriberListOperationStatusEnum)))
				{
					if (value.Equals(OperationStatusAsInt))
					{
						// Even with Ok, SubscriberList may still be null or shorter than the range
						// asked for, so callers check it before indexing.
						return (CollectionSubscriberListOperationStatusEnum)value;
					}
				}
				// Status values the client does not know are treated as failures.
				return CollectionSubscriberListOperationStatusEnum.NotOk;
			}
		}
	}
}
