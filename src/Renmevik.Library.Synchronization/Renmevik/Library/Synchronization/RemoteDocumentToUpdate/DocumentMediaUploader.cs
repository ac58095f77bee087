using System.Collections.Generic;
using System.ServiceModel;

using Renmevik.Component.ReporterLib;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;
using Renmevik.Common;
using Renmevik.Library.Publishing;
using Renmevik.Publishing.MediaConversionService;

namespace Renmevik.Library.Synchronization.RemoteDocumentToUpdate
{
    /// <summary>
    /// Provides a mechanism to queue media transfer jobs to the library, and to wait until all 
    /// transfer jobs have completed or have been failed before including the queued media at completion.
    /// </summary>
    public class DocumentMediaUploader : DocumentMediaUploaderBase
    {
        #region Constructors
        /// <summary>
        /// Assigns a targetDocument whose media is to be transferred to the library, and a target library collectionId
        /// which is the destinationFolder at the library where the media is to be stored.
        /// </summary>
        public DocumentMediaUploader(Document srcDocument, Document targetDocument, IMediaManager mediaManager, long collectionId, ISessionManager sessionManager, IBackgroundUploadManager backgroundUploadManager) 
            : base(targetDocument, mediaManager, collectionId, sessionManager, backgroundUploadManager)
        {
            // This one has a special source document from which to build our media file list from.
            m_sourceDocument = srcDocument;
        }
        #endregion

        #region Instance fields and properties
        Document m_sourceDocument;
        #endregion

        #region Instance methods
        /// <summary>
        /// Open a new background transfer session to begin queueing media transfer jobs. 
        /// </summary>
        protected override void OpenTransferSession()
        {

            // Local document's media path is modified to the remote media path.
            string localWorkarea = (m_sourceDocument as IDocument).MediaRootDirRemote;           

            // The work area passed to the session is the source document's remote media root, not
            // the target's. The cast to IDocument gives null for a source that is not an
            // IDocument, and the property access then throws.
            m_backgroundUploadManager.OpenSession(m_transferJobSessionId, m_targetDocument.Uuid, m_targetCollectionId, m_sessionManager.SecurityToken, localWorkarea);
        }

        /// <summary>
        /// Queue the necessary transfers needed to synchronize the document
        /// assumes that RemoteDocumentInfoInitialized has been called to properly initialize dependant members 
        /// </summary>
        protected override void QueueTransferJobs()
        {
            // Ensure proper locale setting for web service method calls to properly convert any double values sent to the web service.
            EnsureThreadUICulture();

            // Visit document and queue a transfer for each media that doesn't exist yet
            MediaUploadVisitor uploadVisitor = new MediaUploadVisitor(m_backgroundUploadManager, m_mediaManager, m_transferJobSessionId) { Logger = this.Logger };
            // Uploads are queued from the target document, while the work area comes from the
            // source document.
            m_targetDocument.Accept(uploadVisitor);

            // Register queued jobs
            RegisterToJobsInSession(m_transferJobSessionId);
        }

        /// <summary>
        /// Override this method to remap media paths based on media transfer mechanisms
        /// </summary>
        protected override void RemapMediaPaths()
        {
            // Remap the paths from the local media to the remote.
            UploadRemapVisitor localToRemoteMediaRemapper = new UploadRemapVisitor(m_backgroundUploadManager, m_mediaManager, m_transferJobSessionId);
            localToRemoteMediaRemapper.SourcePath = UploadRemapVisitor.PathType.LocalPath;
            localToRemoteMediaRemapper.PathToMap = UploadRemapVisitor.PathType.LocalPath;
            localToRemoteMediaRemapper.Logger = this.Logger;
            // The order matters. Local paths in the target are remapped first, then the copy
            // spreads each set remote path over the local one, and only then is the source's
            // remote side remapped.
            m_targetDocument.Accept(localToRemoteMediaRemapper);           

            CopyRemoteToLocalVisitor copyRemoteToLocalVisitor = new CopyRemoteToLocalVisitor(m_mediaManager);
            m_targetDocument.Accept(copyRemoteToLocalVisitor);

            UploadRemapVisitor remoteToLocalMediaRemapper = new UploadRemapVisitor(m_backgroundUploadManager, m_mediaManager, m_transferJobSessionId);
            remoteToLocalMediaRemapper.SourcePath = UploadRemapVisitor.PathType.RemotePath;
            remoteToLocalMediaRemapper.PathToMap = UploadRemapVisitor.PathType.RemotePath;
            remoteToLocalMediaRemapper.Logger = this.Logger;
            m_sourceDocument.Accept(remoteToLocalMediaRemapper);
        }
        #endregion
    }
    
}
