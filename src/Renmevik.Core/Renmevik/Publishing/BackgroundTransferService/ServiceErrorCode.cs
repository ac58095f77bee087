namespace Renmevik.Publishing.BackgroundTransferService
{
    /// <summary>
    /// Error codes the upload services send as the message of a FaultException; the transfer
    /// managers never retry a call that failed with one of these. 31 is the code
    /// BackgroundDownloadManager.IsNetworkException names (the session is broken); the other only
    /// has to differ from it.
    /// </summary>
    public enum ServiceErrorCode
    {
        NotProcessUnavailable = 30,
        MediaFileTokenError = 31
    }
}
