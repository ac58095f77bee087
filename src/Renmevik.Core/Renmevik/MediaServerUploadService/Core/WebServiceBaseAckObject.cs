/*
 * Base of every acknowledgement, holding an error code that defaults to ERR_NOTHING and an
 * optional message. Subclasses call ParseXml for each child element they do not handle themselves,
 * and call WriteXmlEmbedded just before closing their own element. The adapter treats any code
 * other than ERR_NOTHING as a failure and turns it into an UploadServiceException.
 */
using System.Xml;

namespace Renmevik.MediaServerUploadService.Core
{
    public abstract class WebServiceBaseAckObject : WebServiceBaseObject
    {
        private const string ERROR_CODE_ELEMENT_NAME = "ec";
        private MediaServerUploadServiceCoreErrors.ErrorCodes m_errorCode;
        private const string ERROR_MSG_ELEMENT_NAME = "em";
        private string m_errorMsg;

        public MediaServerUploadServiceCoreErrors.ErrorCodes ErrorCode
        {
            get { return m_errorCode; }
            // The setters are private, so the code and message are set only by the constructors
            // and by ParseXml.
            private set { m_errorCode = value; }
        }

        public string ErrorMsg
        {
            get { return m_errorMsg; }
            private set { m_errorMsg = value; }
        }

        public WebServiceBaseAckObject()
        {
            m_errorCode = MediaServerUploadServiceCoreErrors.ErrorCodes.ERR_NOTHING;
        }

        public WebServiceBaseAckObject(MediaServerUploadServiceCoreErrors.ErrorCodes errorCode, string msg)
        {
            this.m_errorCode = errorCode;
            this.m_errorMsg = msg;
        }

        /// <summary>
        /// Returns true after consuming an ec or em element. Otherwise it returns false without
        /// moving the reader, which tells the caller to skip the element.
        /// </summary>
        public bool ParseXml( XmlReader reader )
        {
            if ( reader.IsStartElement(ERROR_CODE_ELEMENT_NAME) ) {
                // The integer is cast to the enum as it is, so a value with no named member is
                // still accepted. Non-integer content throws, and the calling ReadXml turns that
                // into BadXMLFormatException.
                this.m_errorCode = ( MediaServerUploadServiceCoreErrors.ErrorCodes ) reader.ReadElementContentAsInt();
            }
            else if ( reader.IsStartElement(ERROR_MSG_ELEMENT_NAME) ) {
                this.m_errorMsg = reader.ReadElementContentAsString();
            }
            else {
                return false;
            }
            return true;
        }


        public void WriteXmlEmbedded( XmlWriter writer )
        {
            writer.WriteStartElement(ERROR_CODE_ELEMENT_NAME);
            // The code is always written as its integer value. The message is written only when
            // non-empty, so an empty message reads back as null.
            writer.WriteValue((int)this.ErrorCode);
            writer.WriteEndElement();
            if ( !string.IsNullOrEmpty(this.ErrorMsg) ) {
                writer.WriteStartElement(ERROR_MSG_ELEMENT_NAME);
                writer.WriteValue(this.ErrorMsg);
                writer.WriteEndElement();
            }
        }
    }
}
