using System;
using System.Linq;

using Renmevik.Library.Publishing;
using Renmevik.Library.Base;
using Renmevik.Publishing.MediaConversionService;
using Renmevik.Publishing.BackgroundTransferService;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Renmevik.Common;

namespace Renmevik.Library.Synchronization.RemoteDocumentToUpdate
{
    /// <summary>
    /// Provides a mechanism to encode media into library specific audio/video encoding formats
    /// in preparation for uploading a document to the library, the document is not modified at the remote site.
    /// </summary>
    public class DocumentMediaConverter : DocumentMediaConverterBase
    {
        #region Constructors
        /// <summary>
        /// The conversion manager is optional. Null is passed on to the base class unchanged.
        /// </summary>
        public DocumentMediaConverter(Document localDocument, Document remoteDocument, IMediaManager mediaManager, IMediaConversionManager mediaConversionManager = null)
            : base (mediaManager,mediaConversionManager)
        {
            m_localDocument = localDocument;
            m_remoteDocument = remoteDocument;
            State = BackgroundWorkerState.Ready;
        }
        #endregion

        #region Instance fields and properties
        private Document m_remoteDocument;
        private Document m_localDocument;
        #endregion

        #region Instance methods
        /// <summary>
        /// Two passes run: local paths in the remote document are remapped to converted media, and
        /// remote paths in the local document are remapped in the same way. Both visitors share one
        /// conversion session id, so they look up the same jobs.
        /// </summary>
        protected override void RemapMediaPaths()
        {
            // Remap the paths from the remote media to the local.
            ConversionRemapVisitor remoteToLocalMediaRemapper = new ConversionRemapVisitor(m_mediaConversionManager, m_mediaManager, m_conversionJobSessionId);
            remoteToLocalMediaRemapper.SourcePath = ConversionRemapVisitor.PathType.LocalPath;
            remoteToLocalMediaRemapper.PathToMap = ConversionRemapVisitor.PathType.LocalPath;
            remoteToLocalMediaRemapper.Logger = this.Logger;
            m_remoteDocument.Accept(remoteToLocalMediaRemapper);

            // Remap the paths from the local media to the remote.
            ConversionRemapVisitor localtoRemoteMediaRemapper = new ConversionRemapVisitor(m_mediaConversionManager, m_mediaManager, m_conversionJobSessionId);
            localtoRemoteMediaRemapper.SourcePath = ConversionRemapVisitor.PathType.RemotePath;
            localtoRemoteMediaRemapper.PathToMap = ConversionRemapVisitor.PathType.RemotePath;
            localtoRemoteMediaRemapper.Logger = this.Logger;
            m_localDocument.Accept(localtoRemoteMediaRemapper);
        }

        /// <summary>
        /// Queue the necessary conversions needed to synchronize the document
        /// and register to the events of the queued conversion jobs.
        /// </summary>
        protected override void QueueConversionJobs()
        {
            // Assert prerequisite: ensure configuration has been established
            if (ConvertThumbnails && m_thumbnailSettings == null)
                throw new System.InvalidOperationException("QueueTransferJobs: no thumbnail settings");
            // Only the options that are switched on need their settings, so converting thumbnails
            // alone works without encoding profiles.
            if (ConvertVideos && m_encodingProfiles == null)
                throw new System.InvalidOperationException("QueueTransferJobs: no encoding profiles");

            // Queue all medias that need transcoding
            MediaConversionVisitor conversionVisitor = new MediaConversionVisitor(m_mediaConversionManager, m_mediaManager, m_conversionJobSessionId)
            {
                Logger = this.Logger,
                EncodingProfiles = m_encodingProfiles,
                ThumbnailSettings = m_thumbnailSettings,
                ConvertThumbnails = ConvertThumbnails,
                ConvertVideos = ConvertVideos,
                DestinationFolder = DestinationFolder,
            };
            // Conversions are found by visiting the remote document, not the local one.
            m_remoteDocument.Accept(conversionVisitor);

            // Handlers are attached after queueing, to every job in the session. Jobs already in
            // that session from an earlier call would get a second set of handlers.
            foreach (IMediaConversionJob conversionJob in m_mediaConversionManager.GetJobsInSession(m_conversionJobSessionId))
            {
                conversionJob.ConversionJobModified += OnConversionJobModified;
                conversionJob.ConversionJobFailed += OnConversionJobFailed;
                conversionJob.ConversionJobCompleted += OnConversionJobCompleted;
            }
        }
        #endregion
    }
}
