using System;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// Create Activation Operation Status Enum
	/// </summary>
	public enum CreateActivationOperationStatusEnum
	{
		/// <summary>
		/// operation success
		/// </summary>
		CreateActivationOk = 0,

		/// <summary>
		/// Returned when the clock of the platform server is greater than 30 seconds from the client product machine.
		/// Check to see that this device's time and time zone are set properly in device manager/settings.
		/// </summary>
		ClockMismatch = 1,

		/// <summary>
		/// No more activation allowed
		/// </summary>
		ActivationQuotaReached = 2,

		/// <summary>
		/// No licenses exists in the platform for the product being activated. The product version may not be supported in the fail safe scenario
		/// </summary>
		LicenseMissing = 3,

		/// <summary>
		/// Serial number has expired
		/// </summary>
		LicenseExpired = 4,

		/// <summary>
		/// Product not allowed
		/// </summary>
		ProductNotAllowed = 5,

		/// <summary>
		/// Trial quota reached
		/// </summary>
		TrialQuotaReached = 6,

		/// <summary>
		/// Version not authorized in the fail safe scenario
		/// </summary>
		VersionNotAuthorized = 7,

		/// <summary>
		/// Invalide serial number
		/// </summary>
		InvalidProofOfPurchase = 8,

		/// <summary>
		/// The device id is missing from the activation policy request
		/// </summary>
		DeviceIdMissing = 9,

		/// <summary>
		/// Create Activation Operation Status failed.
		/// </summary>
		CreateActivationNotOk = 99
	}
}
