/*
 * Adds a remote image URI to the base drawing and carries it through deep copies and the embedded
 * XML form under the "ir" element. The overrides are base hooks: copy fills a matching target,
 * read claims "ir" when the reader is on it, write emits OriginalString.
 */
using System;
using System.IO;
using System.Xml;

using Renmevik.Library.Base;

namespace Renmevik.Library.Data
{
    /// <summary>
    /// The library's Drawing: the Renmevik.Library.Base Drawing with the remote (server) image URI.
    /// </summary>
    public class Drawing : Renmevik.Library.Base.Drawing
    {
        public Drawing() : this(DocumentFactory.Instance)
        {
        }

        protected internal Drawing(IElementFactory factory) : base(factory)
        {
        }

        #region Element Name Constants
        private const string IMAGEURIREMOTE_ELEMENT_NAME = "ir";
        #endregion

        #region Public Properties

        public Uri ImageUriRemote { get; set; }
        #endregion Public Properties

        #region Overide protected members

        protected override void DerivedDeepCopyTo(Base.Drawing target)
        {
            // A target that is not a Data.Drawing gets nothing copied and raises no error.
            Drawing casted = target as Drawing;
            if (casted != null)
            {
                casted.ImageUriRemote = ImageUriRemote;
            }
        }

        protected override bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
        {
            if (xmlReader.IsStartElement(IMAGEURIREMOTE_ELEMENT_NAME))
            {
                Uri value;
                // If the text does not parse, TryCreate leaves value null, so ImageUriRemote is
                // cleared instead of throwing; the element is still consumed and reported as
                // handled.
                Uri.TryCreate(xmlReader.ReadElementContentAsString(), UriKind.RelativeOrAbsolute, out value);
                ImageUriRemote = value;
                return true;
            }
            return false;
        }

        protected override void DerivedWriteXmlAsEmbedded(XmlWriter writer)
        {
            // Unset values write no element.
            if (ImageUriRemote != null)
                writer.WriteElementString(IMAGEURIREMOTE_ELEMENT_NAME, ImageUriRemote.OriginalString);
        }
        #endregion Overide protected members
    }
}
