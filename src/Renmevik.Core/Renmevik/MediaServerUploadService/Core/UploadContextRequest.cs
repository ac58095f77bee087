using System;
using System.Xml;

namespace Renmevik.MediaServerUploadService.Core
{
    /// <summary>
    /// UploadContextRequest
    /// Request to setup a new upload context
    /// Identify the rootfolder for the client
    /// </summary>
    public class UploadContextRequest : WebServiceBaseObject
    {
        /// <summary>
        /// Client root folder
        /// </summary>
        private const string ROOT_FOLDER_ELEMENT_NAME = "rf";
        /// <summary>
        /// Written as a 32-digit "N" Guid and read in any Guid format.
        /// </summary>
        private const string DOCUMENTDGUID_ELEMENT_NAME = "dg";
        /// <summary>
        /// UploadContextRequest top element node tag name
        /// </summary>
        private const string REQUEST_ELEMENT_NAME = "rq";
        private const string CLOUD_BUCKET_NAME = "cb";

        /// <summary>
        /// The root folder to ensure
        /// </summary>
        public string RootFolder
        {
            get;
            set;
        }

        public Guid DocumentGuid
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the (existing and reachable) cloud storage bucket to upload to
        /// </summary>
        /// <remarks>
        /// Only written to the request when provided
        /// </remarks>
        public string CloudStorageBucketName
        {
            get;
            set;
        }

        public override void WriteXml( XmlWriter writer )
        {
            writer.WriteStartElement(REQUEST_ELEMENT_NAME);
            writer.WriteStartElement(ROOT_FOLDER_ELEMENT_NAME);
            writer.WriteString(this.RootFolder);
            writer.WriteEndElement();
            writer.WriteStartElement(DOCUMENTDGUID_ELEMENT_NAME);
            writer.WriteValue(this.DocumentGuid.ToString("N"));
            writer.WriteEndElement();

            // An absent bucket element leaves CloudStorageBucketName null on the reading side.
            if (!string.IsNullOrEmpty(CloudStorageBucketName)) 
            {
                writer.WriteElementString(CLOUD_BUCKET_NAME, CloudStorageBucketName);
            }

            writer.WriteEndElement();
            
        }

        /// <summary>
        /// Children in any order; unknown ones are skipped.
        /// </summary>
        public override void ReadXml( XmlReader reader )
        {
            try {
                reader.ReadStartElement(REQUEST_ELEMENT_NAME);
                while ( reader.IsStartElement() ) {
                    if ( reader.IsStartElement(ROOT_FOLDER_ELEMENT_NAME) ) {
                        this.RootFolder = reader.ReadElementContentAsString();
                    }
                    else if ( reader.IsStartElement(DOCUMENTDGUID_ELEMENT_NAME) ) {
                        this.DocumentGuid = new Guid(reader.ReadElementContentAsString());
                    }
                    else if (reader.IsStartElement(CLOUD_BUCKET_NAME))
                    {
                        CloudStorageBucketName = reader.ReadElementContentAsString();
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
    }
}
