using System;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// CollectionSubscriberList Operation Status Enum
	/// </summary>
	public enum CollectionSubscriberListOperationStatusEnum
	{
		/// <summary>
		/// operation success
		/// </summary>
		Ok = 0, 

		/// <summary>
		/// CollectionSubscriberList Operation Status failed.
		/// </summary>
		NotOk = 99
	}
}
