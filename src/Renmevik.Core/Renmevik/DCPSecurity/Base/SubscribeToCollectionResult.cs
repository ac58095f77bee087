using System;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// The Subscribe To Collection result data sent by Platform
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "SubscribeToCollectionResult")]
	public class SubscribeToCollectionResult
	{
	    /// <summary>
		/// The operation status (as a Int)
		/// </summary>
		[DataMember(Name = "os", IsRequired = true, Order = 1)]
		public Int32 OperationStatusAsInt { get; set; }

	    /// <summary>
		/// The operation status (OperationStatusEnum value).
		/// </summary>
		public SubscribeToCollectionOperationStatusEnum OperationStatus
		{
			// A status integer that matches no member maps to NotOk, so unknown platform codes
			// read as failures.
			get
			{
				foreach (int value in Enum.GetValues(typeof(SubscribeToCollectionOperationStatusEnum)))
				{
					// The comparison is on the numeric value only, so the order of members in the
					// enum does not matter.
					if (value.Equals(OperationStatusAsInt))
					{
						return (SubscribeToCollectionOperationStatusEnum)value;
					}
				}
				return SubscribeToCollectionOperationStatusEnum.NotOk;
			}
		}
	}
}
