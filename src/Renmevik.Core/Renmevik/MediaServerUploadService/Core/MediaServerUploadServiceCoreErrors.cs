namespace Renmevik.MediaServerUploadService.Core
{
    /// <summary>
    /// Error codes of the media server's upload services, carried in the "ec" element of every
    /// acknowledgement (WebServiceBaseAckObject).
    /// </summary>
    public static class MediaServerUploadServiceCoreErrors
    {
        public enum ErrorCodes
        {
            ERR_NOTHING = 0,
            ERR_INTERNAL_ERROR,
            ERR_CONTEXTSESSION_EXPIRED
        }
    }
}
