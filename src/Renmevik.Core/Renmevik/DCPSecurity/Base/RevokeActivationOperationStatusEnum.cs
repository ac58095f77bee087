namespace Renmevik.DCPSecurity.Base
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The status of the operation revokeactivation
    /// </summary>
    [DataContract(Namespace="http://services.example/2013/PlatformServices2013", 
                   Name="RevokeActivationOperationStatusEnum")]
    public enum RevokeActivationOperationStatusEnum
    {
        /// <summary>
        /// The activation has been revoked successfully
        /// </summary>
        [EnumMember]
        RevokeActivationOk,

        /// <summary>
        /// The user has no valid license for this client device
        /// </summary>
        [EnumMember]
        LicenseMissing,

        /// <summary>
        /// There was no activation for this client device found
        /// </summary>
        [EnumMember]
        ActivationMissing,

        /// <summary>
        /// The activation of the client device could not be revoked. 
        /// Something went wrong
        /// </summary>
        [EnumMember]
        RevokeActivationNotOk = 99,
    }
}
