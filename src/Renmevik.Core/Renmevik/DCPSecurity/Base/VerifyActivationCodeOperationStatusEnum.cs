namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// The status of the operation:
    /// VerifyActivationCode
    /// </summary>
    public enum VerifyActivationCodeOperationStatusEnum
    {
        /// <summary>
        /// Successfull
        /// </summary>
        VerifyActivationCodeOk,

        /// <summary>
        /// The signature check has failed. The activation is not valid
        /// </summary>
        SignatureCheckFailed,

        /// <summary>
        /// The offline usage period of this activation has expired. The activation cannot be refreshed
        /// anymore. Instead, use the ActivateLicense operation to get a new code
        /// </summary>
        ActivationExpired,

        /// <summary>
        /// The refresh period of this activation is incorrect
        /// </summary>
        RefreshPeriodIncorrect,

        /// <summary>
        /// There are not features in the activation - the activation cannot be verified
        /// </summary>
        FeaturesMissing,

        /// <summary>
        /// Verification failed
        /// </summary>
        VerifyActivationCodeNotOk = 99,
    }
}
