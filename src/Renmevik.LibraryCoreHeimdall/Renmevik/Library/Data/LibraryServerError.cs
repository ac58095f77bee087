namespace Renmevik.Library.Data
{
    /// <summary>
    /// The error codes of the library server. LibraryCoreException carries one in its low 12 bits,
    /// under the class LIBSERVER_REMOTE_ERRORS.
    /// </summary>
    public class LibraryServerError
    {
        public enum ErrorCodes
        {
            ERR_INTERNAL_ERROR = 1,
            ERR_INTERNAL_UNKNOWN = 2,
            ERR_SQLERROR = 3,
            ERR_IO_LOW_ERROR = 4,
            ERR_POOL_BAD_ROOT_PATH = 5,
            ERR_UNSUPPORTED_POS_IN_SEARCH = 6
        }
    }
}
