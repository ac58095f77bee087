using System;
using System.Diagnostics;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// Represents and system exception in the Library.
    /// </summary>
    public class LibraryCoreBaseException : Exception
    {
        /// <summary>
        /// Pairs each error code with its message and with whether the error is internal or may be
        /// shown to the user.
        /// </summary>
        private struct ErrorCodesDesc
        {
            /// <summary>
            /// Error Code
            /// </summary>
            public ErrorCodes m_code;
            /// <summary>
            /// Either the error is visible to the application user or not.
            /// </summary>
            public bool m_isInternal;
            /// <summary>
            /// Text description of the error
            /// </summary>
            public string m_msg;
            /// <summary>
            /// Initializes a new instance of the <see cref="ErrorCodesDesc"/> struct.
            /// </summary>
            /// <param name="errorCode">The error code.</param>
            /// <param name="isInternal">if set to <c>true</c> [is internal].</param>
            /// <param name="message">The message.</param>
            public ErrorCodesDesc(ErrorCodes errorCode, bool isInternal, string message)
            {
                m_code = errorCode;
                m_isInternal = isInternal;
                m_msg = message;
            }
        }

        /// <summary>
        /// Error codes and their description
        /// </summary>
        private static readonly ErrorCodesDesc[] ERROR_MSG =
        {
            new ErrorCodesDesc(ErrorCodes.ERR_FACTORY_NOT_SET, true, "Internal Assertion Failure: element factory is not set (= null)"),
            new ErrorCodesDesc(ErrorCodes.ERR_INSTANCE_ALREADY_OWNED, false, "Instance is already owned, it cannot have 2 parents at the same time."),
            new ErrorCodesDesc(ErrorCodes.ERR_CANNOT_FIND_SCENE, false, "Cannot find the requested scene instance in the linked document."),
            new ErrorCodesDesc(ErrorCodes.ERR_CANNOT_FIND_MEDIA, false, "Cannot find the requested media instance in the linked document."),
            new ErrorCodesDesc(ErrorCodes.ERR_BAD_B64_FORMAT, false, "Format error when decoding base64 binary: too many data, count is exceeded."),
            new ErrorCodesDesc(ErrorCodes.ERR_UNSUPPORTED_TYPE, false, "the provided type is unsupported with the current implementation."),
            new ErrorCodesDesc(ErrorCodes.ERR_TYPE_MISMATCH, false, "Type for provided value does not match ValueTypeName"),
            new ErrorCodesDesc(ErrorCodes.ERR_INTERNAL_ASS_FAIL, true, "Internal assertion failure"),
            new ErrorCodesDesc(ErrorCodes.ERR_COLL_TYPE_MISMATCH, false, "Type for provided value is inconsistent with type in the collection"),
            new ErrorCodesDesc(ErrorCodes.ERR_EMPTY_KEYWORD, false, "Provided keywords is empty"),
            new ErrorCodesDesc(ErrorCodes.ERR_EMPTY_VALUE, false, "Provided string value is empty"),
            new ErrorCodesDesc(ErrorCodes.ERR_MEDIA_NOT_LINKED, false, "Cannot attached the requested instance to a document because it refers medias not attached to the document."),
            new ErrorCodesDesc(ErrorCodes.ERR_MEDIA_IS_REFERENCED, false, "Cannot detached the Media from the document because it is referenced by some scenes."),
            new ErrorCodesDesc(ErrorCodes.ERR_CANNOT_CHANGE_PARENT, false, "Cannot directly change the parent of a list with ownership.")
        };
        /// <summary>
        /// Error Code enumerator
        /// </summary>
        public enum ErrorCodes
        {
            /// <summary>
            /// Indicates that an element instance has been created with no factory being provided
            /// </summary>
            ERR_FACTORY_NOT_SET = 1,
            /// <summary>
            /// Indicates that an element instance has been added to an collection of instances while it was still owned by another collection.
            /// </summary>
            /// <remarks>The instance needs to be removed from its current collection before being added to another collection.</remarks>
            ERR_INSTANCE_ALREADY_OWNED = 2,
            /// <summary>
            /// Indicates that a scene instance could not be found in a document or resource file.
            /// </summary>
            ERR_CANNOT_FIND_SCENE = 3,
            /// <summary>
            /// Indicates that a media instance could not be found in a document or resource file.
            /// </summary>
            ERR_CANNOT_FIND_MEDIA = 4,
            /// <summary>
            /// Indicates that a base64 binary format is erroneous.
            /// </summary>
            ERR_BAD_B64_FORMAT = 5,
            /// <summary>
            /// Indicates that a type cannot be used or converted for a given function.
            /// </summary>
            ERR_UNSUPPORTED_TYPE = 6,
            /// <summary>
            /// Indicates that a value does not corresponds to the expected type.
            /// </summary>
            ERR_TYPE_MISMATCH = 7,
            /// <summary>
            /// Internal assertion failure
            /// </summary>
            ERR_INTERNAL_ASS_FAIL = 8,
            /// <summary>
            /// Indicates that a value does not corresponds to the collection type.
            /// </summary>
            ERR_COLL_TYPE_MISMATCH = 9,
            /// <summary>
            /// Indicates the keyword is either empty, or contains only some white space
            /// </summary>
            ERR_EMPTY_KEYWORD = 10,
            /// <summary>
            /// Indicates that a value that have been read from XML is empty
            /// </summary>
            ERR_EMPTY_VALUE = 11,
            /// <summary>
            /// Indicates the media is not linked to a document
            /// </summary>
            ERR_MEDIA_NOT_LINKED = 12,
            /// <summary>
            /// Media is referenced
            /// </summary>
            ERR_MEDIA_IS_REFERENCED = 13,
            /// <summary>
            /// Cannot change the parent of a collection with ownership
            /// </summary>
            ERR_CANNOT_CHANGE_PARENT = 14
        }

        /// <summary>
        /// Error code for this exception instance
        /// </summary>
        private ErrorCodes m_errorCode;
        /// <summary>
        /// Stores the internal state for the error represented by the instance
        /// </summary>
        private bool m_isInternal = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="LibraryCoreBaseException"/> class.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        public LibraryCoreBaseException(ErrorCodes errorCode)
            : base(ErrorToString(errorCode))
        {
            // The error code and internal flag are set after the base message has already been
            // chosen by ErrorToString in the initializer.
            m_errorCode = errorCode;
            // The internal flag always comes from the ERROR_MSG table and never from the caller. A
            // code with no entry counts as internal.
            m_isInternal = ErrorToInternal(errorCode);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="LibraryCoreBaseException"/> class.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="message">The message.</param>
        public LibraryCoreBaseException(ErrorCodes errorCode, string message)
            : base(message)
        {
            // With a custom message, the code still decides the internal flag through the same
            // table lookup.
            m_errorCode = errorCode;
            m_isInternal = ErrorToInternal(errorCode);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="LibraryCoreBaseException"/> class.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public LibraryCoreBaseException(ErrorCodes errorCode, string message, Exception innerException)
            : base(message, innerException)
        {
            m_errorCode = errorCode;
            m_isInternal = ErrorToInternal(errorCode);
        }
        /// <summary>
        /// Gets the error code.
        /// </summary>
        /// <value>The error code.</value>
        public ErrorCodes ErrorCode
        {
            get { return m_errorCode; }
        }
        /// <summary>
        /// Gets a value indicating whether this instance is internal.
        /// </summary>
        /// <value><c>true</c> if this instance is internal; otherwise, <c>false</c>.</value>
        public bool IsInternal
        {
            get { return m_isInternal; }
        }
        /// <summary>
        /// Provides string description of the exception given its error code
        /// </summary>
        /// <param name="err">The err.</param>
        /// <returns></returns>
        static private string ErrorToString(ErrorCodes err)
        {
            // A linear search over ERROR_MSG. Each code needs exactly one entry, because a code
            // added to the enum but not to this table asserts in debug builds and gives an empty
            // message.
            foreach (ErrorCodesDesc code in ERROR_MSG)
            {
                if (code.m_code == err)
                {
                    return code.m_msg;
                }
            }
            // not found
            Debug.Assert(false);
            // In release builds an unknown code is not an error here and just gives an empty
            // message.
            return string.Empty;
        }
        /// <summary>
        /// Provide the internal state of the error given its error code.
        /// </summary>
        /// <param name="err">The err.</param>
        /// <returns></returns>
        static private bool ErrorToInternal(ErrorCodes err)
        {
            // Uses the same lookup as ErrorToString, so the message and the internal flag come
            // from the same table row.
            foreach (ErrorCodesDesc code in ERROR_MSG)
            {
                if (code.m_code == err)
                {
                    return code.m_isInternal;
                }
            }
            // not found
            Debug.Assert(false);
            // defaults to "internal"
            return true;
        }
    };
}
