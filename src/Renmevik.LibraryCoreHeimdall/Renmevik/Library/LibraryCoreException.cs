/*
 * Defines the library's exception type and a static Factory accessor. Error codes carry a class in
 * the bits above 0xFFF and a number in the low 12 bits. A table links each code to a message
 * template and an internal flag. Constructors look the code up in that table to build Message and
 * set IsInternal. The internal constructor folds a library server code into the remote class, and
 * ErrorClass and RemoteErrorCode take it apart again.
 */
using System;

namespace Renmevik.Library
{
    /// <summary>
    /// Exposes the DocumentFactory singleton through its public interface type.
    /// </summary>
    public static class Factory
    {
        public static IDocumentElementFactory Document
        {
            get { return DocumentFactory.Instance; }
        }
    }

    public class LibraryCoreException : Exception
    {
        /// <summary>
        /// Values above 0xFFF encode their class from ErrorClassKind. For example, 4097 = 0x1001 is
        /// number 1 in LINK_ERRORS, and 12289 = 0x3001 is number 1 in LIBSERVER_ERRORS.
        /// </summary>
        public enum ErrorCodes
        {
            ERR_POOL_BAD_ROOT_PATH = 5,
            ERR_LOADING_VERSION_NBR = 9,
            ERR_TYPE_MISMATCH = 16,
            ERR_NOT_FOUND_UPDATE_HINT = 17,
            ERR_DOCUMENT_NOT_FOUND = 18,
            ERR_DOC_HAS_REMOTE_MEDIA = 19,
            ERR_NO_COLLECTION_SPEC = 32,
            ERR_COLLECTION_DOES_NOT_EXIST = 33,
            ERR_DOCUMENT_IS_NOT_LOCAL = 34,
            ERR_UNKNOWN_SNAPSHOPKIND = 35,
            ERR_CROSS_ACCOUNT_COLLECTION = 36,
            ERR_LINK_SYNCH_FOUND_REMID_NULL = 37,
            ERR_ORPHAN_IF_DELETING_COLL = 38,
            ERR_DOCUMENT_DOES_NOT_EXIST = 39,
            ERR_LINK_CANT_CREATE_LINK_ZERO = 4097,
            ERR_LINK_CANT_CREATE_OBJECT_NULL = 4098,
            ERR_OBJECT_IS_ALREADY_LOCKED = 8193,
            ERR_CANNOT_LOCK_ALL = 8194,
            ERR_SERVER_TIMEOUT = 12289,
            ERR_SERVER_CONNECTION_FAULT = 12290,
            ERR_SERVER_COMMUNICATION_EXC = 12291,
            ERR_SERVER_UNKNOWN_ERROR = 12292,
            ERR_SERVER_PROC_LAUNCH_TIMEOUT = 12293,
            ERR_SERVER_PROC_CANNOT_LAUNCH = 12294
        }

        /// <summary>
        /// Each class is a multiple of 0x1000, so it can be ORed onto a code and masked back out by
        /// ErrorClass.
        /// </summary>
        public enum ErrorClassKind
        {
            GENERAL_ERRORS = 0,
            LINK_ERRORS = 0x1000,
            LOCK_ERRORS = 0x2000,
            LIBSERVER_ERRORS = 0x3000,
            LIBSERVER_REMOTE_ERRORS = 0x4000
        }

        private struct ErrorCodesDesc
        {
            public ErrorCodes m_code;
            public bool m_isInternal;
            public string m_msg;

            public ErrorCodesDesc(ErrorCodes errorCode, bool isInternal, string message)
            {
                m_code = errorCode;
                m_isInternal = isInternal;
                m_msg = message;
            }
        }

        /// <summary>
        /// Lookups scan this array in order and stop at the first match. A code with no entry, such
        /// as ERR_OBJECT_IS_ALREADY_LOCKED, gets an empty message and IsInternal true. Templates
        /// with {0} or {1} are filled in by the substitution constructors.
        /// </summary>
        private static readonly ErrorCodesDesc[] ERROR_MSG = new ErrorCodesDesc[]{
            new ErrorCodesDesc(ErrorCodes.ERR_POOL_BAD_ROOT_PATH, false, "Bad root path set for pool (read-only, does not exist or privilege error" ),
            new ErrorCodesDesc(ErrorCodes.ERR_LOADING_VERSION_NBR, false, "Cannot load instance because provided version number is too high" ),
            new ErrorCodesDesc(ErrorCodes.ERR_TYPE_MISMATCH, false, "Type mismatch when trying to copy or assign polymorphic types"),
            new ErrorCodesDesc(ErrorCodes.ERR_NOT_FOUND_UPDATE_HINT, false, "Object referenced by FastUpdateHint locator cannot be found."),
            new ErrorCodesDesc(ErrorCodes.ERR_DOCUMENT_NOT_FOUND, false, "Document id not found in the database"),
            new ErrorCodesDesc(ErrorCodes.ERR_DOC_HAS_REMOTE_MEDIA, false, "Provided document has already (some) remote medias"),
            new ErrorCodesDesc(ErrorCodes.ERR_NO_COLLECTION_SPEC, false, "No collection specified for a synchronized document."),
            new ErrorCodesDesc(ErrorCodes.ERR_COLLECTION_DOES_NOT_EXIST, false, "Some provided collections do not exist."),
            new ErrorCodesDesc(ErrorCodes.ERR_DOCUMENT_IS_NOT_LOCAL, false, "Document (id = {0}) is not a local document."),
            new ErrorCodesDesc(ErrorCodes.ERR_UNKNOWN_SNAPSHOPKIND, false, "Unknown snapshot kind: enum kind value = {0}."),
            new ErrorCodesDesc(ErrorCodes.ERR_CROSS_ACCOUNT_COLLECTION, false, "Mixing collections from different accounts is forbidden."),
            new ErrorCodesDesc(ErrorCodes.ERR_LINK_SYNCH_FOUND_REMID_NULL, false, "Found some remote id's not set (= null) during doc<->coll link evaluation process"),
            new ErrorCodesDesc(ErrorCodes.ERR_ORPHAN_IF_DELETING_COLL, false, "Trying to delete a synchronized collection (local id = {0}) would create {1} orphan documents"),
            new ErrorCodesDesc(ErrorCodes.ERR_DOCUMENT_DOES_NOT_EXIST, false, "Local document (local id = {0}) does not exist."),
            new ErrorCodesDesc(ErrorCodes.ERR_LINK_CANT_CREATE_LINK_ZERO, false, "Cannot create a reference/link to the provided object because some objects in the path cannot be referenced (id = 0)" ),
            new ErrorCodesDesc(ErrorCodes.ERR_LINK_CANT_CREATE_OBJECT_NULL, false, "Cannot create a reference/link to the provided object because some objects in the path are null. Path is invalid and link cannot be created."),
            new ErrorCodesDesc(ErrorCodes.ERR_CANNOT_LOCK_ALL, false, "Cannot lock 'All' object." ),
            new ErrorCodesDesc(ErrorCodes.ERR_SERVER_TIMEOUT, false, "Timeout occured when invoking library server method."),
            new ErrorCodesDesc(ErrorCodes.ERR_SERVER_CONNECTION_FAULT, false, "Connection Fault error occured when invoking library server method."),
            new ErrorCodesDesc(ErrorCodes.ERR_SERVER_COMMUNICATION_EXC, false, "Communication Exception occured when invoking library server method."),
            new ErrorCodesDesc(ErrorCodes.ERR_SERVER_UNKNOWN_ERROR, false, "Unknown Exception occured when invoking library server method."),
            new ErrorCodesDesc(ErrorCodes.ERR_SERVER_PROC_LAUNCH_TIMEOUT, false, "Timeout occured when trying launching the library server process."),
            new ErrorCodesDesc(ErrorCodes.ERR_SERVER_PROC_CANNOT_LAUNCH, false, "Cannot launch the library server process (file not found or other errors). Message = \"{0}\"")
        };

        private ErrorCodes m_errorCode;
        /// <summary>
        /// The initializer value true is what remains after the server-code constructor, which does
        /// not assign this field.
        /// </summary>
        private bool m_isInternal = true;

        public LibraryCoreException(ErrorCodes errorCode) : base(ErrorToString(errorCode))
        {
            m_errorCode = errorCode;
            m_isInternal = ErrorToInternal(errorCode);
        }

        /// <summary>
        /// The message fills {0} of the table template. For a template without placeholders, the
        /// argument is dropped and the template text alone becomes Message.
        /// </summary>
        public LibraryCoreException(ErrorCodes errorCode, string message) : base(ErrorToStringWithOverloadOrSubstitution(errorCode, message, null))
        {
            m_errorCode = errorCode;
            m_isInternal = ErrorToInternal(errorCode);
        }
        public LibraryCoreException(ErrorCodes errorCode, string msg1, string msg2) : base(ErrorToStringWithOverloadOrSubstitution(errorCode, msg1, msg2))
        {
            m_errorCode = errorCode;
            m_isInternal = ErrorToInternal(errorCode);
        }

        public LibraryCoreException(ErrorCodes errorCode, Exception innerException) : base(ErrorToString(errorCode), innerException)
        {
            m_errorCode = errorCode;
            m_isInternal = ErrorToInternal(errorCode);
        }

        /// <summary>
        /// The message is used verbatim; the table is consulted only for IsInternal.
        /// </summary>
        public LibraryCoreException(ErrorCodes errorCode, string message, Exception innerException) : base(message, innerException) 
        {
            m_errorCode = errorCode;
            m_isInternal = ErrorToInternal(errorCode);
        }
		
		/// <summary>
		/// For example, server code 5 becomes 5 | 0x4000 = 0x4005. That value usually has no named
		/// member in ErrorCodes, so ErrorCode then shows a bare number. IsInternal stays true.
		/// </summary>
		internal LibraryCoreException(Library.Data.LibraryServerError.ErrorCodes errorCode, string message) : base(message)
        {
            m_errorCode = (LibraryCoreException.ErrorCodes)((int)errorCode | (int)ErrorClassKind.LIBSERVER_REMOTE_ERRORS);
        }

        public ErrorCodes ErrorCode
        {
            get { return m_errorCode; }
        }

        public ErrorClassKind ErrorClass
        {
            // The mask keeps bits 12 to 19. For example, 0x3001 gives 0x3000 (LIBSERVER_ERRORS),
            // and any code below 0x1000 gives 0 (GENERAL_ERRORS).
            get { return (ErrorClassKind)((int)m_errorCode & 0xFF000); }
        }

		public Library.Data.LibraryServerError.ErrorCodes RemoteErrorCode
        {
            get 
            {
                if (this.ErrorClass == ErrorClassKind.LIBSERVER_REMOTE_ERRORS) 
                { 
                    // The low 12 bits give back the server code, so 0x4005 yields 5. Exceptions of
                    // any other class report 0.
                    return (Library.Data.LibraryServerError.ErrorCodes)((int)m_errorCode & 0xFFF);
                } 
                else 
                {
					return (Library.Data.LibraryServerError.ErrorCodes)0;
                }
            }
        }

        public bool IsInternal
        {
            get { return m_isInternal; }
        }

        private static string ErrorToString(ErrorCodes err)
        {
            foreach (ErrorCodesDesc desc in ERROR_MSG)
            {
                if (desc.m_code == err)
                {
                    return desc.m_msg;
                }
            }
            return String.Empty;
        }

        private static string ErrorToStringWithOverloadOrSubstitution(ErrorCodes err, string msg1, string msg2)
        {
            foreach (ErrorCodesDesc desc in ERROR_MSG)
            {
                if (desc.m_code == err)
                {
                    // Null arguments become empty strings, and arguments the template does not use
                    // are ignored. For example, ERR_ORPHAN_IF_DELETING_COLL with "12" and "3"
                    // reads "...(local id = 12) would create 3 orphan documents".
                    return string.Format(desc.m_msg, (msg1 == null ? string.Empty : msg1), (msg2 == null ? string.Empty : msg2));
                }
            }
            return String.Empty;
        }

        private static bool ErrorToInternal(ErrorCodes err)
        {
            foreach (ErrorCodesDesc desc in ERROR_MSG)
            {
                if (desc.m_code == err)
                {
                    return desc.m_isInternal;
                }
            }
            // Codes absent from the table count as internal.
            return true;
        }

    }
}
