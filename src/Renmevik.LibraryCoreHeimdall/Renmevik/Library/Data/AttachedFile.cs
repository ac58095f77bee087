/*
 * Adds a remote download URL to the file description item and keeps it through deep copies and
 * embedded XML. The three overrides hold only the part of copying, reading and writing that
 * belongs to this type. The URL is stored in the "dr" element. Both null and empty values are
 * never written, so after a write and read they come back as null.
 */
using System.Xml;

using Renmevik.Library.Base;


namespace Renmevik.Library.Data
{
    /// <summary>
    /// Additional File Information class
    /// </summary>
    public class AttachedFile : FileDescriptionItem
    {
        public AttachedFile() : this(DocumentFactory.Instance)
        {
        }
        protected internal AttachedFile(IElementFactory factory) : base(factory)
        {
        }

        #region Element Name Constants
        // was "du"
        private const string DOWNLOADURLREMOTE_ELEMENT_NAME = "dr";
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the remote download URL.
        /// </summary>
        public string DownloadURLRemote { get; set; }
        #endregion Public Properties

        #region Overide protected members

        protected override void DerivedDeepCopyTo(FileDescriptionItem target)
        {
            // If the target is any other FileDescriptionItem type, nothing is copied and no error
            // is raised.
            AttachedFile attachedFileInfoCasted = target as AttachedFile;
            if (attachedFileInfoCasted != null)
            {
                attachedFileInfoCasted.DownloadURLRemote = DownloadURLRemote;
            }
        }

        protected override bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // Returns true only when it consumed the "dr" element. Any other element is left
            // unread and false is returned.
            if (xmlReader.IsStartElement(AttachedFile.DOWNLOADURLREMOTE_ELEMENT_NAME))
            {
                this.DownloadURLRemote = xmlReader.ReadElementContentAsString();
                return true;
            }

            return false;
        }

        protected override void DerivedWriteXmlAsEmbedded(XmlWriter writer)
        {
            // The IsNullOrEmpty test means an empty URL produces no element at all, unlike
            // DeviceTrackProperty, which writes empty strings.
            if (!string.IsNullOrEmpty(this.DownloadURLRemote))
            {
                writer.WriteElementString(AttachedFile.DOWNLOADURLREMOTE_ELEMENT_NAME, this.DownloadURLRemote);
            }
        }
        #endregion Overide protected members
    }
}
