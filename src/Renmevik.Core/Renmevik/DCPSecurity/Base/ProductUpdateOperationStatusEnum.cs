using System;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// Product Update Operation Status Enum
	/// </summary>
	public enum ProductUpdateOperationStatusEnum
	{
		/// <summary>
		/// operation success
		/// </summary>
		Ok = 0, 

		/// <summary>
		/// Used when the device is already correctly updated (reponse != 200 when response was never parsed).
		/// </summary>
		NoProductUpdate = 1,

		/// <summary>
		/// Product update operation status failed.
		/// </summary>
		NotOk = 99
	}
}
