/*
 * Exception carrying an UploadExceptionDetail and, optionally, the permitted and actual file
 * sizes. Both constructors pass null to the SessionModelException base, so callers read Detail and
 * the sizes rather than the message.
 */
namespace Renmevik.Model.Session
{
    /// <summary>
    /// This exception is meant to be thrown when the SessionModelsManager 
    /// encounters a special case that the presenter needs to know about when 
    /// attempting an upload.
    /// </summary>
    public class UploadException : SessionModelException
    {
        private UploadExceptionDetail m_detail;
        private long m_maxFileSize;
        private long m_fileSize;
        
        /// <summary>
        /// This single-argument form leaves MaxFileSize and FileSize at their default of 0.
        /// </summary>
        public UploadException(
            UploadExceptionDetail detail
            )
            : base(null)
        {
            this.Detail = detail;
        }

        /// <summary>
        /// Sets all three properties; for example, (detail, 1000, 1500) gives MaxFileSize 1000 and
        /// FileSize 1500.
        /// </summary>
        public UploadException(
            UploadExceptionDetail detail,
            long maxFileSize,
            long fileSize
            )
            : base(null)
        {
            Detail = detail;
            MaxFileSize = maxFileSize;
            FileSize = fileSize;
        }

        /// <summary>
        /// Public setters let code change these values after the exception is created.
        /// </summary>
        public UploadExceptionDetail Detail
        {
            set
            {
                m_detail = value;
            }
            get
            {
                return m_detail;
            }
        }

        public long MaxFileSize
        {
            set
            {
                m_maxFileSize = value;
            }
            get
            {
                return m_maxFileSize;
            }
        }

        public long FileSize
        {
            set
            {
                m_fileSize = value;
            }
            get
            {
                return m_fileSize;
            }
        }
    }
}
