namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Status of the operation subscribe to Collection
    /// </summary>
    public enum SubscribeToCollectionOperationStatusEnum
    {
        /// <summary>
        /// Operation succeeded
        /// </summary>
        Ok,

        /// <summary>
        /// The fee based subscription opertaion cannot be performed since you do have
        /// already another fee based subscription pending or existing
        /// </summary>
        FeeBasedSubscriptionExistsAlready,

        /// <summary>
        /// Sending the invitation to subscribe to the selected collection failed
        /// </summary>
        SendingInvitationFailed,

        /// <summary>
        /// Operation failed generally
        /// </summary>
        NotOk = 99,
    }
}
