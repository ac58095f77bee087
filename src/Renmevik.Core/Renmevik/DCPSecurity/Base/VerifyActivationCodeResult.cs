using System;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// What ActivationHelpers.VerifyActivationCode found in an activation code: its status and, once
	/// the signature holds, the period after which the device asks the platform again.
	/// </summary>
	public class VerifyActivationCodeResult
	{
		public VerifyActivationCodeOperationStatusEnum OperationStatus { get; set; }

		public TimeSpan ActivationRefreshPeriod { get; set; }
	}
}
