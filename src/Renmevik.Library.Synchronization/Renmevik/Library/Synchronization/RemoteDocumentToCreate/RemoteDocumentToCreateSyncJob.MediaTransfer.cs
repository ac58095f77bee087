using System;
using System.Linq;

using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;
using Renmevik.Publishing.MediaConversionService;

namespace Renmevik.Library.Synchronization.RemoteDocumentToCreate
{
    // Second part of the job: the check of the destination collections before the work, and the
    // job's media converter and uploader, which map the local document onto the new remote one.
    public partial class RemoteDocumentToCreateSyncJob
    {
        /// <summary>
        /// The document's collections may have changed, or gone from the cloud library, since the
        /// job was booked: the body goes to the collections the document is in now, all of which
        /// must still exist remotely.
        /// </summary>
        private void CheckDestinationCollection()
        {
            long[] bookedCollectionIds = m_destinationCollectionIds;
            DetectRemoteCollectionOwners();
            if (!bookedCollectionIds.SequenceEqual(m_destinationCollectionIds))
                this.LogInfo(string.Format("RemoteDocumentToCreateSyncJob - destination collections have changed to {0}", string.Join(",", m_destinationCollectionIds)));

            CollectionFullSynchData[] collections = GetRemoteCollectionInfo();
            if (collections == null || collections.Length != m_destinationCollectionIds.Length)
                throw new SynchronizationException(SynchronizationExceptionCode.LocalCollectionDoesNotExist);

            m_documentBodyUploader.CollectionIds = m_destinationCollectionIds;
        }

        /// <summary>
        /// Converts the local document's media for the remote one: the remote document refers to
        /// the converted files, the local document keeps its files and notes the converted ones
        /// as its remote paths.
        /// </summary>
        private class DocumentMediaConverter : DocumentMediaConverterBase
        {
            private Document m_localDocument;
            private Document m_remoteDocument;

            public DocumentMediaConverter(Document localDocument, Document remoteDocument, IMediaManager mediaManager, IMediaConversionManager mediaConversionManager = null)
                : base(mediaManager, mediaConversionManager)
            {
                m_localDocument = localDocument;
                m_remoteDocument = remoteDocument;
                State = Renmevik.Common.BackgroundWorkerState.Pending;
            }

            protected override void QueueConversionJobs()
            {
                if (ConvertThumbnails && m_thumbnailSettings == null)
                    throw new InvalidOperationException("QueueTransferJobs: no thumbnail settings");
                if (ConvertVideos && m_encodingProfiles == null)
                    throw new InvalidOperationException("QueueTransferJobs: no encoding profiles");

                var conversionVisitor = new RemoteDocumentToUpdate.MediaConversionVisitor(m_mediaConversionManager, m_mediaManager, m_conversionJobSessionId)
                {
                    Logger = this.Logger,
                    EncodingProfiles = m_encodingProfiles,
                    ThumbnailSettings = m_thumbnailSettings,
                    ConvertThumbnails = ConvertThumbnails,
                    ConvertVideos = ConvertVideos,
                    DestinationFolder = DestinationFolder,
                };
                m_remoteDocument.Accept(conversionVisitor);

                foreach (IMediaConversionJob conversionJob in m_mediaConversionManager.GetJobsInSession(m_conversionJobSessionId))
                {
                    conversionJob.ConversionJobModified += OnConversionJobModified;
                    conversionJob.ConversionJobFailed += OnConversionJobFailed;
                    conversionJob.ConversionJobCompleted += OnConversionJobCompleted;
                }
            }

            protected override void RemapMediaPaths()
            {
                var remoteRemapper = new ConversionRemapVisitor(m_mediaConversionManager, m_mediaManager, m_conversionJobSessionId) { Logger = this.Logger };
                m_remoteDocument.Accept(remoteRemapper);

                var localRemapper = new ConversionRemapVisitor(m_mediaConversionManager, m_mediaManager, m_conversionJobSessionId) { Logger = this.Logger };
                localRemapper.SourcePath = ConversionRemapVisitor.PathType.RemotePath;
                localRemapper.PathToMap = ConversionRemapVisitor.PathType.RemotePath;
                m_localDocument.Accept(localRemapper);
            }
        }

        /// <summary>
        /// Uploads the remote document's media in a session opened for its first collection; the
        /// remote document then refers to the uploaded files, and so do the local document's
        /// remote paths.
        /// </summary>
        private class DocumentMediaUploader : DocumentMediaUploaderBase
        {
            private Document m_localDocument;

            public DocumentMediaUploader(Document localDocument, Document remoteDocument, IMediaManager mediaManager, long collectionId, ISessionManager sessionManager, IBackgroundUploadManager backgroundUploadManager)
                : base(remoteDocument, mediaManager, collectionId, sessionManager, backgroundUploadManager)
            {
                m_localDocument = localDocument;
            }

            protected override void OpenTransferSession()
            {
                m_backgroundUploadManager.OpenSession(m_transferJobSessionId, m_targetDocument.Uuid, m_targetCollectionId, m_sessionManager.SecurityToken);
            }

            protected override void QueueTransferJobs()
            {
                EnsureThreadUICulture();
                var uploadVisitor = new RemoteDocumentToUpdate.MediaUploadVisitor(m_backgroundUploadManager, m_mediaManager, m_transferJobSessionId) { Logger = this.Logger };
                m_targetDocument.Accept(uploadVisitor);
                RegisterToJobsInSession(m_transferJobSessionId);
            }

            protected override void RemapMediaPaths()
            {
                var remoteRemapper = new UploadRemapVisitor(m_backgroundUploadManager, m_mediaManager, m_transferJobSessionId) { Logger = this.Logger };
                m_targetDocument.Accept(remoteRemapper);

                var localRemapper = new UploadRemapVisitor(m_backgroundUploadManager, m_mediaManager, m_transferJobSessionId) { Logger = this.Logger };
                localRemapper.SourcePath = UploadRemapVisitor.PathType.RemotePath;
                localRemapper.PathToMap = UploadRemapVisitor.PathType.RemotePath;
                m_localDocument.Accept(localRemapper);
            }
        }
    }
}
