/*
 * Start-of-upload request naming the file and its total size, serialized as an "fureq" element
 * with "fn" and "fs" children. StartFileUploadAsync in the adapter serializes it and encodes it
 * with the session key. Reading accepts the children in any order and skips unknown ones, and any
 * failure becomes a BadXMLFormatException.
 */
using System;
using System.IO;
using System.Xml;

namespace Renmevik.MediaServerUploadService.Core
{
    /// <summary>
    /// FileUploadRequest
    /// Setup of a request to add a file to the FilePath (cf UploadContext)
    /// </summary>
    public class FileUploadRequest : WebServiceBaseObject
    {
        /// <summary>
        /// A backing field lets the setter strip directory parts while ReadXml stores the received
        /// name as it is.
        /// </summary>
        private string m_filename;

        private const string FILEUPLOADRQEQUEST_ELEMENT_NAME = "fureq";
        /// <summary>
        /// Client filename of the file
        /// </summary>
        private const string FILENAME_ELEMENT_NAME = "fn";
        /// <summary>
        /// Element tag name for FileSizeInBytes member
        /// </summary>
        private const string FILESIZE_ELEMENT_NAME = "fs";

        public string FileName
        {
            get { return m_filename; }
            // Path.GetFileName keeps only the text after the last directory separator of the
            // running platform, so "photos/a.jpg" becomes "a.jpg"; null stays null.
            set { this.m_filename = Path.GetFileName(value); }
        }

        /// <summary>
        /// Total file size in bytes to transfer
        /// </summary>
        public long FileSizeInBytes
        {
            get;
            set;
        }

        public override void ReadXml( XmlReader reader )
        {
            try {
                reader.ReadStartElement(FILEUPLOADRQEQUEST_ELEMENT_NAME);
                while ( reader.IsStartElement() ) {
                    if ( reader.IsStartElement(FILENAME_ELEMENT_NAME) ) {
                        // Assigns the field directly instead of using the setter, so a received
                        // name keeps any directory parts it contains.
                        m_filename = reader.ReadElementContentAsString();
                    }
                    else if ( reader.IsStartElement(FILESIZE_ELEMENT_NAME) ) {
                        this.FileSizeInBytes = reader.ReadElementContentAsLong();
                    }
                    else {
                        reader.Skip();
                    }
                }
                reader.ReadEndElement();
            }
            catch ( Exception ) {
                throw new BadXMLFormatException();
            }
        }

        public override void WriteXml( XmlWriter writer )
        {
            writer.WriteStartElement(FILEUPLOADRQEQUEST_ELEMENT_NAME);
            
            writer.WriteStartElement(FILENAME_ELEMENT_NAME);
            // XmlWriter.WriteString writes nothing for null, so a null FileName produces an empty
            // fn element, which reads back as an empty string.
            writer.WriteString(this.FileName);
            writer.WriteEndElement();

            writer.WriteStartElement(FILESIZE_ELEMENT_NAME);
            writer.WriteValue(this.FileSizeInBytes);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}
