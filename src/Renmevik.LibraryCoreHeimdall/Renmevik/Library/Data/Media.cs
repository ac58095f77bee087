/*
 * Adds three remote URL strings to the base media and carries them through deep copies and the
 * embedded XML form, under the short elements "lr", "pr" and "tr". Each override is a base hook:
 * copy fills a target of this type, read claims one matching element per call, and write emits
 * only the non-empty values.
 */
using System;
using System.IO;
using System.Xml;

using Renmevik.Library.Base;

namespace Renmevik.Library.Data
{
    /// <summary>
    /// The library's Media: the Renmevik.Library.Base Media with the remote (server) copies of its URLs.
    /// </summary>
    public class Media : Renmevik.Library.Base.Media
    {
        public Media() : this(DocumentFactory.Instance)
        {
        }

        protected internal Media(IElementFactory factory) : base(factory)
        {
        }

        #region Element Name Constants
        /// <summary>
        /// Data.Document uses "lr" and "tr" for its own TrailerRemote and ThumbnailRemote.
        /// </summary>
        private const string LOCALURLREMOTE_ELEMENT_NAME = "lr";
        private const string PREVIEWPDURLREMOTE_ELEMENT_NAME = "pr";
        private const string THUMBNAILREMOTE_ELEMENT_NAME = "tr";
        #endregion

        #region Public Properties

        public string LocalURLRemote { get; set; }

        public string PreviewPDURLRemote { get; set; }

        public string ThumbnailRemote { get; set; }
        #endregion Public Properties

        #region Overide protected members

        protected override void DerivedDeepCopyTo(Base.Media target)
        {
            Media casted = target as Media;
            // Targets of any other Media type are left unchanged.
            if (casted != null)
            {
                casted.LocalURLRemote = LocalURLRemote;
                casted.PreviewPDURLRemote = PreviewPDURLRemote;
                casted.ThumbnailRemote = ThumbnailRemote;
            }
        }

        protected override bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // Each check consumes the matching element and returns true; with no match the method
            // returns false having read nothing.
            if (xmlReader.IsStartElement(LOCALURLREMOTE_ELEMENT_NAME))
            {
                // Empty values are never written, so an empty string saved here comes back as an
                // absent element, leaving the property as it was (null on a new object).
                LocalURLRemote = xmlReader.ReadElementContentAsString();
                return true;
            }
            if (xmlReader.IsStartElement(PREVIEWPDURLREMOTE_ELEMENT_NAME))
            {
                PreviewPDURLRemote = xmlReader.ReadElementContentAsString();
                return true;
            }
            if (xmlReader.IsStartElement(THUMBNAILREMOTE_ELEMENT_NAME))
            {
                ThumbnailRemote = xmlReader.ReadElementContentAsString();
                return true;
            }
            return false;
        }

        protected override void DerivedWriteXmlAsEmbedded(XmlWriter writer)
        {
            // Unset values write no element.
            if (!string.IsNullOrEmpty(LocalURLRemote))
                writer.WriteElementString(LOCALURLREMOTE_ELEMENT_NAME, LocalURLRemote);
            if (!string.IsNullOrEmpty(PreviewPDURLRemote))
                writer.WriteElementString(PREVIEWPDURLREMOTE_ELEMENT_NAME, PreviewPDURLRemote);
            if (!string.IsNullOrEmpty(ThumbnailRemote))
                writer.WriteElementString(THUMBNAILREMOTE_ELEMENT_NAME, ThumbnailRemote);
        }
        #endregion Overide protected members
    }
}
