using System;
using System.Xml;
using System.IO;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Renmevik.Model.LibraryExtension;

namespace Renmevik.Library.Publishing
{
    /// <summary>
    /// Parses the downloaded document XML and copies it into the target document kept for the whole
    /// download.
    /// </summary>
    internal class DocumentBodyDownloader : DocumentBodyDownloaderBase
    {
        #region Member Vars
        
        // We need to keep this document till the very end 
        private Document m_targetDocument;

        // Need to hold onto a media manager here so we can deserialize and deal with the url 
        // correctly
        private IMediaManager m_mediaManager;
        #endregion

        public DocumentBodyDownloader(Renmevik.Library.Base.DCPReference srcReference, Document targetDocument, ISessionManager sessionManager, IMediaManager mediaManager)
            :base(srcReference, sessionManager)
        {
            // Init the target
            m_targetDocument = targetDocument;

            m_mediaManager = mediaManager;
        }

        protected override void ProcessSerializedDocument(string serializedDocument)
        {
            try
            {
                // Make sure that the current mediaroot dir is not reset by the reader
                var rootDirTmp = m_targetDocument.MediaRootDir;
 
                var documentDeserializer = new Renmevik.Model.LibraryExtension.DocumentDeserializer(m_mediaManager);
                using(StringReader textReader = new StringReader(serializedDocument))
                {
                    using(XmlReader reader = XmlReader.Create(textReader))
                    {
                        documentDeserializer.ReadXml(reader);
                    }
                }
                documentDeserializer.DeepCopyTo(m_targetDocument);
                (m_targetDocument as IDocument).DisassociateFromRemote();

                // Re-build a clean media root dir
                m_targetDocument.MediaRootDir = rootDirTmp;
            }
            catch (Exception ex)
            {
                // Any parse or copy failure is logged and rethrown wrapped, keeping the original
                // as inner exception.
                var wrapperEx = new Exception("DocumentBodyDownloader: Document deserialization has failed", ex);
                LogHelper.LogException(Logger, wrapperEx);
                throw wrapperEx;
            }
        }
    }
}
