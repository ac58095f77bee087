/*
 * Server reply to an upload-context request, written under an "ack" element with the validated
 * root folder, the session token, an optional symmetric key, the creation time, and then the base
 * error fields. Reading accepts the children in any order, passes ec/em to the base class and
 * skips anything else. Any failure becomes BadXMLFormatException.
 */
using System;
using System.Xml;

namespace Renmevik.MediaServerUploadService.Core
{
    /// <summary>
    /// UploadContextAck
    /// Acknowledge of a UploadContextRequest, validated rootfolder, created timestamp, temporary Guid
    /// to identify the session
    /// </summary>
    public class UploadContextAck : WebServiceBaseAckObject
    {
        /// <summary>
        /// Validated client rootfolder
        /// </summary>
        private const string VALIDATED_FOLDER_ELEMENT_NAME = "vf";
        /// <summary>
        /// SessionTemporaryGuid
        /// </summary>
        private const string TOKEN_ELEMENT_NAME = "tk";
        /// <summary>
        /// Symmetric encryption key element name
        /// </summary>
        private const string SYMETRIC_KEY_ELEMENT_NAME = "sk";

        /// <summary>
        /// Element holding the creation timestamp.
        /// </summary>
        private const string CREATIONTS_ELEMENT_NAME = "ts";
        /// <summary>
        /// UploadContextAck top element node tag name
        /// </summary>
        private const string ACKNOWLEDGE_ELEMENT_NAME = "ack";

        public UploadContextAck()
        {
        }

        public UploadContextAck(MediaServerUploadServiceCoreErrors.ErrorCodes errorCode, string msg)
            : base(errorCode, msg)
        {
        }

        public string ValidatedRootFolder
        {
            get;
            set;
        }

        /// <summary>
        /// The session  token identifying the upload session.
        /// </summary>
        public Guid SessionSecurityToken
        {
            get;
            set;
        }

        /// <summary>
        /// Symmetric encryption key for the current session
        /// </summary>
        public byte[] SymetricEncryptionKey
        {
            get;
            set;
        }

        public DateTime CreationTS
        {
            get;
            set;
        }

        #region ISerializable Members

        /// <summary>
        /// Missing elements leave their defaults: null folder, Guid.Empty token, null key and
        /// DateTime.MinValue for the time.
        /// </summary>
        public override void ReadXml( XmlReader reader )
        {
            try {
                reader.ReadStartElement(ACKNOWLEDGE_ELEMENT_NAME);
                while ( reader.IsStartElement() ) {
                    if ( reader.IsStartElement(VALIDATED_FOLDER_ELEMENT_NAME) ) {
                        this.ValidatedRootFolder = reader.ReadElementContentAsString();
                    }
                    else if ( reader.IsStartElement(TOKEN_ELEMENT_NAME) ) {
                        this.SessionSecurityToken = new Guid(reader.ReadElementContentAsString());
                    }
                    else if ( reader.IsStartElement(SYMETRIC_KEY_ELEMENT_NAME) ) {
                        // The key travels as Base64 text; invalid Base64 becomes
                        // BadXMLFormatException, and an empty element yields an empty array.
                        this.SymetricEncryptionKey = Convert.FromBase64String(reader.ReadElementContentAsString());
                    }
                    else if ( reader.IsStartElement(CREATIONTS_ELEMENT_NAME) ) {
                        // Parses the xs:dateTime text form, which is the form that
                        // WriteValue(DateTime) writes.
                        this.CreationTS = reader.ReadElementContentAsDateTime();
                    }
                    else if ( !this.ParseXml(reader) ) {
                        reader.Skip();
                    }
                }
                reader.ReadEndElement();
            }
            catch ( Exception ) {
                throw new BadXMLFormatException();
            }
        }

        public override void WriteXml( System.Xml.XmlWriter writer )
        {
            writer.WriteStartElement(ACKNOWLEDGE_ELEMENT_NAME);
            writer.WriteStartElement(VALIDATED_FOLDER_ELEMENT_NAME);
            // A null folder writes an empty vf element, which reads back as an empty string.
            writer.WriteString(this.ValidatedRootFolder);
            writer.WriteEndElement();
            writer.WriteStartElement(TOKEN_ELEMENT_NAME);
            writer.WriteValue(this.SessionSecurityToken.ToString("N"));
            writer.WriteEndElement();
            // Only a null key is left out. An empty array is still written as an empty element and
            // reads back as an empty array.
            if ( this.SymetricEncryptionKey != null ) {
                writer.WriteStartElement(SYMETRIC_KEY_ELEMENT_NAME);
                writer.WriteString(Convert.ToBase64String(this.SymetricEncryptionKey));
                writer.WriteEndElement();
            }
            writer.WriteStartElement(CREATIONTS_ELEMENT_NAME);
            writer.WriteValue(this.CreationTS);
            writer.WriteEndElement();
            this.WriteXmlEmbedded(writer);
            writer.WriteEndElement();
        }
        #endregion

    }
}
