namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// CreateSecurityTokenOperationStatusEnum
	/// </summary>
	public enum CreateSecurityTokenOperationStatusEnum
	{
		// Public error message (the user can fix by himself by entering the proper info).
		TokenOk = 0,
		/// <summary>
		/// Codes 1 to 7 describe input the user can correct; codes 8 and 9 mean the service is
		/// unavailable.
		/// </summary>
		InvalidUserName = 1,
		InvalidPassword = 2,
		AccountIsLocked = 3,
		InvalidDomain = 4,
		AutomaticLoginFailed = 5,

		ExternalLoginEmailIncorrectSyntax = 6,

		ExternalLoginEmailMissing = 7,

		//for platformV2
		SqlServerNotAccessible = 8,	// Service is down for maintenance
		/// <summary>
		/// Code 99 below also stands for an invalid token, not only for a generic failure.
		/// </summary>
		SqlServerLoginDisabled = 9,	// Service is down for maintenance

		// Other
		TokenInvalid = 99
	}
}
