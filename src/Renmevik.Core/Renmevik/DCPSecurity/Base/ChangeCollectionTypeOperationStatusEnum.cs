using System;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// Change Collection Type Operation Status Enum
	/// </summary>
	public enum ChangeCollectionTypeOperationStatusEnum
	{
		/// <summary>
		/// operation success
		/// </summary>
		Ok = 0, 

		/// <summary>
		/// Change Collection Type Operation Status failed.
		/// </summary>
		NotOk = 99
	}
}
