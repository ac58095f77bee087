/*
 * Request sent when an upload ends or is aborted, carrying the total file size and an optional MD5
 * hash of the file in an "fueoar" element. The adapter serializes it and encodes it with the
 * session key before calling the proxy's end or abort operation. It has no error fields because it
 * derives from WebServiceBaseObject rather than from the acknowledgement base.
 */
using System;
using System.Xml;

namespace Renmevik.MediaServerUploadService.Core
{
    public class FileUploadEndOrAbortRequest : WebServiceBaseObject
    {
        /// <summary>
        /// FileUploadEndOrAbortRequest top element node tag name
        /// </summary>
        private const string TOP_ELEMENT_NAME = "fueoar";
        /// <summary>
        /// Element tag name for FileSizeInBytes member
        /// </summary>
        private const string FILESIZE_ELEMENT_NAME = "fs";
        /// <summary>
        /// Element tag name for MD5Hash member
        /// </summary>
        private const string MDR5HASH_ELEMENT_NAME = "md";

        /// <summary>
        /// Constructor
        /// </summary>
        public FileUploadEndOrAbortRequest()
        {
        }

        /// <summary>
        /// Raw hash bytes, carried as Base64 text. Because WriteXml omits the element for an empty
        /// array, an empty array reads back as null.
        /// </summary>
        public byte[] MD5Hash
        {
            get;
            set;
        }

        public long FileSizeInBytes
        {
            get;
            set;
        }

        /// <summary>
        /// Children may appear in any order, and every unknown child is skipped. Invalid Base64 or
        /// a non-numeric size becomes BadXMLFormatException, and a missing size leaves
        /// FileSizeInBytes at 0.
        /// </summary>
        public override void ReadXml( XmlReader reader )
        {
            try {
                reader.ReadStartElement(TOP_ELEMENT_NAME);
                while ( reader.IsStartElement() ) {
                    if ( reader.IsStartElement(FILESIZE_ELEMENT_NAME) ) {
                        this.FileSizeInBytes = reader.ReadElementContentAsLong();
                    }
                    else if ( reader.IsStartElement(MDR5HASH_ELEMENT_NAME) ) {
                        this.MD5Hash = Convert.FromBase64String(reader.ReadElementContentAsString());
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
            writer.WriteStartElement(TOP_ELEMENT_NAME);

            writer.WriteStartElement(FILESIZE_ELEMENT_NAME);
            writer.WriteValue(this.FileSizeInBytes);
            writer.WriteEndElement();
            // A null hash and an empty hash are treated alike: in both cases the md element is
            // left out.
            if (( this.MD5Hash != null ) && ( this.MD5Hash.Length > 0 )) {
                writer.WriteStartElement(MDR5HASH_ELEMENT_NAME);
                writer.WriteString(Convert.ToBase64String(this.MD5Hash));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

    }
}
