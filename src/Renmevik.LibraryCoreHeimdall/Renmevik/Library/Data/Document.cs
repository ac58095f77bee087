using System;
using System.IO;
using System.Xml;

using Renmevik.Library.Base;

namespace Renmevik.Library.Data
{
    /// <summary>
    /// The library's Document: the Renmevik.Library.Base Document with its database id and the
    /// remote (server) copies of its URLs, saved to and read from its own XML file.
    /// </summary>
    public class Document : Renmevik.Library.Base.Document
    {
        /// <summary>
        /// The extension of the document files of the local library.
        /// </summary>
        public const string PersistencyFileExtension = ".dfp";

        #region Element Name Constants
        private const string THUMBNAILREMOTE_ELEMENT_NAME = "tr";
        private const string TRAILERREMOTE_ELEMENT_NAME = "lr";
        private const string MEDIAROOTDIRREMOTE_ELEMENT_NAME = "mr";
        private const string URLOFUPLOADEDINSTANCE_ELEMENT_NAME = "ui";
        #endregion

        public Document() : this(DocumentFactory.Instance)
        {
        }

        protected internal Document(IElementFactory factory) : base(factory)
        {
        }

        #region Public Properties

        /// <summary>
        /// The local database id; 0 until the row is saved.
        /// </summary>
        public long Id
        {
            get { return m_id; }
        }

        public string ThumbnailRemote { get; set; }

        public string TrailerRemote { get; set; }

        public string MediaRootDirRemote { get; set; }

        public string UrlOfUploadedInstance { get; set; }
        #endregion Public Properties

        protected internal void SetId(long id)
        {
            m_id = id;
        }

        /// <summary>
        /// Gives this document another document's identity (its Uuid).
        /// </summary>
        protected void OverrideGuid(Guid uuid)
        {
            Uuid = uuid;
        }

        /// <summary>
        /// Writes the whole document, with this library's values, to the file (replaced if it
        /// exists).
        /// </summary>
        public void SaveToFile(string filePath)
        {
            using (XmlWriter writer = XmlWriter.Create(filePath))
            {
                writer.WriteStartElement(TOP_ELEMENT_NAME);
                FullWriteXmlAsEmbedded(writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads a file written by SaveToFile into this document.
        /// </summary>
        public void ReadFromFile(string filePath)
        {
            using (XmlReader reader = XmlReader.Create(filePath))
            {
                ReadForeignDocumentFromReader(reader);
            }
        }

        /// <summary>
        /// Reads a document element ("ma") from the reader into this document.
        /// </summary>
        public void ReadForeignDocumentFromReader(XmlReader reader)
        {
            reader.MoveToContent();
            reader.ReadStartElement(TOP_ELEMENT_NAME);
            FullReadXmlAsEmbedded(reader);
            reader.ReadEndElement();
        }

        #region Overide protected members

        protected override void DerivedDeepCopyTo(Base.Document target)
        {
            Document casted = target as Document;
            if (casted != null)
            {
                casted.ThumbnailRemote = ThumbnailRemote;
                casted.TrailerRemote = TrailerRemote;
                casted.MediaRootDirRemote = MediaRootDirRemote;
                casted.UrlOfUploadedInstance = UrlOfUploadedInstance;
            }
        }

        protected override bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
        {
            if (xmlReader.IsStartElement(THUMBNAILREMOTE_ELEMENT_NAME))
            {
                ThumbnailRemote = xmlReader.ReadElementContentAsString();
                return true;
            }
            if (xmlReader.IsStartElement(TRAILERREMOTE_ELEMENT_NAME))
            {
                TrailerRemote = xmlReader.ReadElementContentAsString();
                return true;
            }
            if (xmlReader.IsStartElement(MEDIAROOTDIRREMOTE_ELEMENT_NAME))
            {
                MediaRootDirRemote = xmlReader.ReadElementContentAsString();
                return true;
            }
            if (xmlReader.IsStartElement(URLOFUPLOADEDINSTANCE_ELEMENT_NAME))
            {
                UrlOfUploadedInstance = xmlReader.ReadElementContentAsString();
                return true;
            }
            return false;
        }

        protected override void DerivedWriteXmlAsEmbedded(XmlWriter writer)
        {
            // Unset values write no element.
            if (!string.IsNullOrEmpty(ThumbnailRemote))
                writer.WriteElementString(THUMBNAILREMOTE_ELEMENT_NAME, ThumbnailRemote);
            if (!string.IsNullOrEmpty(TrailerRemote))
                writer.WriteElementString(TRAILERREMOTE_ELEMENT_NAME, TrailerRemote);
            if (!string.IsNullOrEmpty(MediaRootDirRemote))
                writer.WriteElementString(MEDIAROOTDIRREMOTE_ELEMENT_NAME, MediaRootDirRemote);
            if (!string.IsNullOrEmpty(UrlOfUploadedInstance))
                writer.WriteElementString(URLOFUPLOADEDINSTANCE_ELEMENT_NAME, UrlOfUploadedInstance);
        }
        #endregion Overide protected members

        private long m_id;
    }
}
