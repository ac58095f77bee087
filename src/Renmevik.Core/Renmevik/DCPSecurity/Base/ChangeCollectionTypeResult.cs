using System;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// The Change Collection Type result data sent by Platform
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "ChangeCollectionTypeResult")]
	public class ChangeCollectionTypeResult
	{
	    /// <summary>
		/// The operation status (as a Int)
		/// </summary>
		[DataMember(Name = "os", IsRequired = true, Order = 1)]
		public Int32 OperationStatusAsInt { get; set; }

	    /// <summary>
		/// The operation status (OperationStatusEnum value).
		/// </summary>
		public ChangeCollectionTypeOperationStatusEnum OperationStatus
		{
			// Any integer that matches no defined member, including a status added to the platform
			// later, reads as NotOk rather than as an undefined enum value.
			get
			{
				foreach (int value in Enum.GetValues(typeof(ChangeCollectionTypeOperationStatusEnum)))
				{
					// Both sides are boxed ints, so Equals compares the numbers; the declared
					// order of members does not matter.
					if (value.Equals(OperationStatusAsInt))
					{
						return (ChangeCollectionTypeOperationStatusEnum)value;
					}
				}
				return ChangeCollectionTypeOperationStatusEnum.NotOk;
			}
		}
	}
}
