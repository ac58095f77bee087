using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.ComponentModel;

using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using System.ServiceModel;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Library.Publishing;
using Renmevik.Publishing.BackgroundTransferService;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.WebSession;

using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.LocalPresenter;
using PIMatch = Renmevik.Model.LocalPresenter.PIMatch;

namespace Renmevik.Library.Synchronization.RemoteDocumentToCreate
{
    // Job that creates on the server a remote document from a local document
    public partial class RemoteDocumentToCreateSyncJob : SynchronizationJobContractor
    {
        // Parameters/ references
        private DCPReference                m_localReference        = null;
        private IPresenterContext           m_localPresenterContext = null;
        private ISessionContext             m_remoteSessionContext  = null;
        private DocumentImageCreator        m_documentImageCreator  = null;
        private ConversionSettingsRetriever m_conversionSettingsRetriever  = null;
        private DocumentMediaConverter      m_documentMediaConverter= null;
        private DocumentMediaUploader       m_documentMediaUploader = null;
        private DocumentBodyUploader        m_documentBodyUploader  = null;

        // async local variable
        private PIMatch                     m_match                 = null;
        private IDocument                   m_localDocument         = null;
        private Document                    m_remoteDocument        = null;
        private long[]                      m_destinationCollectionIds = null;
        private EventWaitHandle             m_documentRetrievedWaitHandle = null;
        private bool                        m_isMyLock              = false;

        // Constant values
        private const bool m_convertThumbnail   = false;        // No need to send the thumbnail, it is created remotely
        private const bool m_convertVideos      = true;         // The entire document will be created, always convert all videos.
        private const string TmpDirectoryName   = "RemoteToCreateSyncConversion";

        public RemoteDocumentToCreateSyncJob(   DCPReference        localReference,
                                                IPresenterContext   localPresenterContext,
                                                ISessionContext     remoteSessionContext)
        {
            m_localReference            = localReference;
            m_localPresenterContext     = localPresenterContext;
            m_remoteSessionContext      = remoteSessionContext;

            // Override the default state that is Idle
            State = BackgroundWorkerState.Pending;
        }

        #region IPublishingJob members

        public override SynchronizationJobType JobType
        {
            get { return SynchronizationJobType.RemoteDocumentToCreate; }
        }

        public override long LocalId
        {
            get { return m_localReference.MatchId; }
        }

        public override DCPReference LocalReference
        {
            get { return m_localReference; }
        }

        /// <summary>
        /// Order matters: LoadDocument sets the match, lock and documents that
        /// DetectRemoteCollectionOwners and every sub-contractor below rely on. Either step throws
        /// before any sub-contractor is added.
        /// </summary>
        protected override void BookSubContractors()
        {
            // Load the document
            LoadDocument();

            // Detect the first parent collection owner
            DetectRemoteCollectionOwners();

            // Create the thumbnail
            m_documentImageCreator = new DocumentImageCreator(m_localPresenterContext.MediaManager) { WorkLoad = 5f };
            // The image creator only holds this reference; the remote copy is filled from it when
            // that sub-job completes, so it must stay the same object passed to the converter and
            // uploaders below.
            m_documentImageCreator.Document = m_localDocument as Document;
            AddSubContractor(m_documentImageCreator);

            // Create the conversion profile if needed
            long personalChannelId = TxManager.Instance.PersonalChannelId;
            // Encoding profiles and thumbnail settings are copied into the converter when this
            // retriever completes, so it is booked before the converter that uses them.
            m_conversionSettingsRetriever = new ConversionSettingsRetriever(personalChannelId, m_remoteSessionContext.SessionManager);
            m_conversionSettingsRetriever.WorkLoad = 1f;
            AddSubContractor(m_conversionSettingsRetriever);

            // Create the temporary conversion folder
            string SafeTmpDir = System.IO.Path.Combine(Path.GetTempPath(), TmpDirectoryName);
            if (!Directory.Exists(SafeTmpDir))
                Directory.CreateDirectory(SafeTmpDir);

            // Create the media converter
            m_documentMediaConverter = new DocumentMediaConverter(m_localDocument as Document, m_remoteDocument, m_localPresenterContext.MediaManager, null);
            m_documentMediaConverter.ConvertVideos = m_convertVideos;
            m_documentMediaConverter.ConvertThumbnails = m_convertThumbnail;
            m_documentMediaConverter.DestinationFolder = SafeTmpDir;
            // Not end of chain: the converted files in the temp folder are still needed by the
            // media uploader that follows.
            m_documentMediaConverter.IsEndOfChain = false;
            m_documentMediaConverter.WorkLoad = 20f;
            AddSubContractor(m_documentMediaConverter);

            // Get the default upload interface
            IBackgroundUploadManager UploadManager = AmazonS3UploadManager.Instance;

            // Upload the media
            m_documentMediaUploader = new DocumentMediaUploader(m_localDocument as Document, m_remoteDocument, m_localPresenterContext.MediaManager, m_destinationCollectionIds[0], m_remoteSessionContext.SessionManager, UploadManager);
            m_documentMediaUploader.WorkLoad = 20f;
            AddSubContractor(m_documentMediaUploader);

            // Upload the document body
            m_documentBodyUploader = new DocumentBodyUploader(m_remoteDocument, m_destinationCollectionIds, m_remoteSessionContext.SessionManager, true);
            m_documentBodyUploader.WorkLoad = 2f;
            AddSubContractor(m_documentBodyUploader);
        }

        // Synchronization job
        protected override void DoWorkInternal()
        {
            // Logging
            this.LogInfo(string.Format("Executing RemoteDocumentToCreateSyncJob -  Document  localId: {0}", m_localReference.MatchId));

            // Check if destination collection id have changed
            CheckDestinationCollection();

            // Do the job
            base.DoWorkInternal();

            // Update the underlying document
            UpdateDocument();

            // Terminating work process
            this.CheckUserRequest();

            // Done
        }

        /// <summary>
        /// Converter temp files are cleared before the base clear; the lock and property
        /// subscription are released after it, and the wait handle last, so a late IsRetrieved
        /// event finds it null rather than disposed.
        /// </summary>
        public override void Clear(bool nuke)
        {
            // Have the media converter clean its temp files
            if (m_documentMediaConverter != null)
                m_documentMediaConverter.Clear(nuke);

            // Clear the job
            base.Clear(nuke);

            // Release the document
            ReleaseDocument();
            // Release the handle
            if (m_documentRetrievedWaitHandle != null)
            {
                m_documentRetrievedWaitHandle.Dispose();
                m_documentRetrievedWaitHandle = null;
            }
        }

        #endregion

        #region Override of PublishingJobContractor

        /// <summary>
        /// On a thumbnail failure the match is marked dirty so its upload state is written to the
        /// database before the base failure handling runs.
        /// </summary>
        protected override void OnSubcontractedJobFailed(IBackgroundWorker job)
        {
            // Document image creator job failed
            if (job is DocumentImageCreator)
            {
                // Set the status to failed
                TxManager.Instance.IsDirty(m_match, DBChange.SetMatchThumbnail);
                m_match.UpdateDB(PresenterItemPropertyEnum.MatchAll);
            }

            // Do the mother's stuff
            base.OnSubcontractedJobFailed(job);
        }

        /// <summary>
        /// Once the thumbnail exists, the local document is deep-copied into the remote one and
        /// stamped with the session snapshot time, replacing the stamp set at load.
        /// </summary>
        protected override void OnSubcontractedJobCompleted(IBackgroundWorker job)
        {
            // Document image creator job completed
            if (job is DocumentImageCreator)
            {
            	// Document image creator job completed
				// Build the remote version of the media based document object. With the thumbnail, create the remote object.
                TxManager.Instance.IsDirty(m_match, DBChange.SetMatchThumbnail);
                m_match.UpdateDB(PresenterItemPropertyEnum.MatchAll);

                // copy the local document into a new remote document
                (m_localDocument as Document).DeepCopyTo(m_remoteDocument);
                m_remoteDocument.ModifiedDate = m_localPresenterContext.LibrarySession.DocumentSnapshotTimestamp.UtcDateTime;
                        
                var vis = new RemoteDocumentToUpdate.CopyLocalToRemoteVisitor(m_localPresenterContext.MediaManager);
                (m_localDocument as Document).Accept(vis);
            }
            else if (job is IConversionSettingsRetriever)
            {
                // Get info from the pushed jobs
                m_documentMediaConverter.EncodingProfiles = (job as IConversionSettingsRetriever).UploaderSettings.EncodingProfiles;
                m_documentMediaConverter.ThumbnailSettings = (job as IConversionSettingsRetriever).UploaderSettings.ThumbnailSettings;
            }

            // Do the mother stuff
            base.OnSubcontractedJobCompleted(job);
        }

        /// <summary>
        /// Runs only when a document was loaded; the lock is released only if this job took it, so
        /// a lock held by another job is left alone.
        /// </summary>
        protected override void HandleAsyncException(Exception ex)
        {
            // The job failed, rollback to an empty local match since it
            // was "converted" from a remote document to a local one
            // before starting the actual upload.
            // check matches / Local matches
            if (m_localDocument != null)
            {
                this.LogWarning("Error in RemoteDocumentToCreateSyncJob -  rolling back local match");

                // Release before the reset so the match is not left locked after it is emptied.
                if (m_isMyLock && m_match.IsLocked)
                {
                    m_match.ReleaseLock();
                    m_isMyLock = false;
                }

                m_match.ResetMatch(true);
            }

            // Handle automatic retry through events
            base.HandleAsyncException(ex);
        }

        #endregion

        #region Private methods

        // Determine the remote collections that will own the document
        private void DetectRemoteCollectionOwners()
        {
            // Get possible mapping
            var mapping = m_localPresenterContext.LibrarySession.GetCollectionIdMappingForDocument(m_match.Match.Id);
            // A document with no parent collection mapping cannot be placed remotely, so the job
            // fails before any sub-contractor is booked.
            if (mapping == null || mapping.Count == 0)
            {
                Exception ex = new Exception("RemoteDocumentToCreateSyncJob - Unable to find local parent collection Ids of document");
                this.LogError(ex);
                throw ex;
            }

            // Check validity of each entry
            Dictionary<long, long> cleanMappings = new Dictionary<long, long>(mapping);
            foreach (var kvp in mapping)
            {
                if (kvp.Value<=0)
                {
                    Exception ex = new Exception(string.Format("RemoteDocumentToCreateSyncJob job: one of the remote collection ID is invalid ({0}). Filtering out.", kvp.Value));
                    this.LogError(ex);
                    cleanMappings.Remove(kvp.Key);
                }
            }

            // E.g. mapping {5:12, 6:0} keeps [12]; {6:0} alone leaves nothing and throws.
            if (cleanMappings.Count == 0)
            {
                Exception ex = new Exception("RemoteDocumentToCreateSyncJob - No more valid remote collection id left");
                this.LogError(ex);
                throw ex;
            }

            // Keep the valid remote collection ids
            m_destinationCollectionIds = new long[cleanMappings.Count];
            cleanMappings.Values.CopyTo(m_destinationCollectionIds, 0);
            this.LogInfo(string.Format("RemoteDocumentToCreateSyncJob -  Document  will be created in remote collection {0}", m_destinationCollectionIds[0]));
        }

        /// <summary>
        /// Blocks the calling thread until the async web call completes; errors raised in the
        /// callback are rethrown here on the caller's thread.
        /// </summary>
        protected CollectionFullSynchData[] GetRemoteCollectionInfo()
        {
            Exception asyncException = null;
            CollectionFullSynchData[] collectionSyncData = null;

            // Create a webservice client
            var webServicesClient = WebServiceClient.Create();

            webServicesClient.GetCollectionForSynchronizationCompleted += (object sender, AsyncCompletedEventArgs<CollectionFullSynchData[]> e) =>
            {
                // A result with no error is kept; an error wins over any result; a null result
                // without error is treated as a failure too.
                if (e.Error == null && e.Result != null)
                    collectionSyncData = e.Result;
                else if (e.Error != null)
                {
                    // Extract a more meaningfull exception if needed
                    asyncException = WebServiceClientResultException.EnsureExceptionWithMessage(e.Error);

                    // Log that failure
                    LogHelper.LogException(Logger, "RemoteDocumentToCreate job has failed.", asyncException, 0);
                }
                else if (e.Result == null)
                {
                    Exception ex = new Exception("The service has returned a null synchronization data result");
                    LogHelper.LogException(Logger, "RemoteDocumentToCreate job has failed.", ex, 0);
                    asyncException = ex;
                }

                // Acknowledge processing completion
                AcknowledgeAsyncCallResponse();
            };

            // Reset the response event
            ResetAsyncCallResponse();

            // Make the call
            webServicesClient.GetCollectionForSynchronizationAsync(m_destinationCollectionIds, m_remoteSessionContext.SessionManager.SecurityToken);

            // Wait for notification
            WaitAsyncCallResponse(true);

            // Check if an exception was caught
            if (asyncException != null)
                throw asyncException;

            return collectionSyncData;
        }

        /// <summary>
        /// Only the first call looks up and locks the match; later calls reuse it. Every failure is
        /// wrapped and rethrown, so the true return is reached only on success.
        /// </summary>
        private bool LoadDocument()
        {
            try
            {
                // Logging
                LogHelper.LogInfo(Logger, "RemoteDocumentToCreateSyncJob - loading match", 0);

                // Load the match if not already there
                if (m_match == null)
                {
                    m_match = m_localPresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindOrCreatePresenterItem(m_localReference) as PIMatch;

                    // Try locking the match
                    if(m_match.IsLocked)
                        throw new SynchronizationException(SynchronizationExceptionCode.LocalDocumentIsLocked);

                    // we got the lock on it
                    m_match.AquireLock();
                    // Remembers ownership so rollback and release never free a lock taken
                    // elsewhere.
                    m_isMyLock = true;

                    // Subscribe to property update
                    m_match.PropertyChanged += OnMatchPropertyChanged;
                }

                // Check the match has not been deleted
                if (m_match != null && m_match.State == PresenterItemStateEnum.Deleted)
                {
                    LogHelper.LogWarning(Logger, "RemoteDocumentToCreateSyncJob - match state has state 'Deleted'", 0);
                    throw new SynchronizationException(SynchronizationExceptionCode.LocalDocumentHasBeenDeleted, null);
                }

                // Create the retrieval wait handle
                if (m_documentRetrievedWaitHandle == null)
                    m_documentRetrievedWaitHandle = new EventWaitHandle(m_match.IsRetrieved, EventResetMode.AutoReset);

                m_localDocument = m_match.Match;

                // Wait on the document retrieve event to be loaded. if no update, timeout at 30s.
                if (m_localDocument == null)
                    m_documentRetrievedWaitHandle.WaitOne(30000);
                m_localDocument = m_match.Match;

                if (m_localDocument == null)
                {
                    LogHelper.LogWarning(Logger, "RemoteDocumentToCreateSyncJob - Can not retrieving underlying document. Probably corrupted.", 0);
                    throw new Exception("RemoteDocumentToCreateSyncJob - The original document could not be retrieved");
                }

                // Create the remote document
                m_remoteDocument = m_localPresenterContext.LibrarySession.Factory.CreateDocument() as Document;
                m_remoteDocument.ModifiedDate = m_localPresenterContext.LibrarySession.DocumentSnapshotTimestamp.UtcDateTime;

                // Set the document updater task
                var myUpdate = new SynchronizationJobStatus { Job = this };
                m_match.JobStatus = myUpdate;
            }
            catch (Exception ex)
            {
                var myException = new Exception("RemoteDocumentToCreateSyncJob - unable to load match", ex);
                LogHelper.LogException(Logger, myException, 0);
                throw myException;
            }

            // Done
            return true;
        }

        /// <summary>
        /// A null UpdateSyncData after a completed run is treated as a failure and wrapped like any
        /// other error.
        /// </summary>
        private void UpdateDocument()
        {
            try
            {
                // Try updating
                if (m_documentBodyUploader.UpdateSyncData == null)
                    throw new Exception("RemoteDocumentToCreateSyncJob - Invalid update data received from document body uploader");

                // Simple, just update the library session
                m_localPresenterContext.LibrarySession.UpdateDocumentWithSynchData(m_localDocument, m_documentBodyUploader.UpdateSyncData);
            }
            catch (Exception ex)
            {
                var exc = new Exception("RemoteDocumentToCreateSyncJob -  Failed updating local document", ex);
                this.LogError(exc);
                throw exc;
            }
        }

        /// <summary>
        /// Raised on the match's notifying thread; it only signals the loader or cancels, with no
        /// other work here.
        /// </summary>
        private void OnMatchPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "IsRetrieved")) // wake up retrieve thread
            {
                if (m_documentRetrievedWaitHandle != null)
                    m_documentRetrievedWaitHandle.Set();
            }
            else if (BindableObject.IsProperty(sender, e, "State")) // Cancel the job if the match was deleted
            {
                if(m_match != null && m_match.State == PresenterItemStateEnum.Deleted)
                {
                    LogHelper.LogWarning(Logger, "RemoteDocumentToCreateSyncJob - match state has switched to 'Deleted' --> Cancel job", 0);
                    this.Cancel();
                }
            }
        }

        /// <summary>
        /// Safe to call more than once: it returns early once the match reference is cleared.
        /// </summary>
        private void ReleaseDocument()
        {
            if (m_match == null)
                return;

            // Release the lock
            if (m_isMyLock && m_match.IsLocked)
            {
                m_match.ReleaseLock();
                m_isMyLock = false;
            }

            // Unsubscribe from property events
            m_match.PropertyChanged -= OnMatchPropertyChanged;

            m_match.JobStatus = null;
            m_match = null;
        }

        #endregion
    }
}
