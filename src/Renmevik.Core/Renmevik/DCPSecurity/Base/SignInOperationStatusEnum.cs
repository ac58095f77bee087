namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Status of the operation Sign in
    /// </summary>
    public enum SignInOperationStatusEnum
    {
        /// <summary>
        /// Sign in operation succeeded
        /// </summary>
        SignInOk,

        /// <summary>
        /// The user name (email in db) this user is signing in with is not valid
        /// </summary>
        InvalidUserName,

        /// <summary>
        /// The password this user is signing in with is not valid
        /// </summary>
        InvalidPassword,

        /// <summary>
        /// The user must set a password first per email
        /// </summary>
        HasNoPassword,

        /// <summary>
        /// The account is locked. There have been too many failed attempts
        /// </summary>
        AccountIsLocked,

        /// <summary>
        /// User name and password acceptable but not email to login ID - Single
        /// Sign On cannot work under those circumstances
        /// In this case, the user must conduct a regular login from the UI, Then this
        /// will work
        /// </summary>
        AutomaticLoginFailed,

        /// <summary>
        /// The email provided through use of an external login is invalid
        /// </summary>
        ExternalLoginEmailIncorrectSyntax,

        /// <summary>
        /// The email provided through use of an external login is missing
        /// </summary>
        ExternalLoginEmailMissing,

        /// <summary>
        /// A connection cannot be established with the configured SQL Server, or database
        /// and service
        /// </summary>
        SqlServerNotAccessible,

        /// <summary>
        /// THe login with the configured sql server for the security database is disabled
        /// </summary>
        SqlServerLoginDisabled,

        /// <summary>
        /// Signing in failed for some reason
        /// </summary>
        SignInFailed = 99
    }
}
