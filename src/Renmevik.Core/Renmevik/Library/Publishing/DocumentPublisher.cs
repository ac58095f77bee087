/*
 * Publishes a document by chaining sub-jobs: fetching non-local media, creating the document
 * image, optionally fetching conversion settings from a web service and converting media,
 * uploading, and then removing the downloaded files. Each input setter calls TryPrepare, which
 * rebuilds the chain and marks the job Pending once every required input is present, or Idle
 * otherwise. Jobs hand results on through OnSubcontractedJobCompleted: the image creator's
 * completion copies the source document into a freshly created published document, and the
 * settings retriever's completion passes encoding profiles and thumbnail settings to the
 * converter. A separate enumerator lazily builds a static list of three MP4 encoding profiles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Renmevik.Publishing.BackgroundTransferService;
using Renmevik.Publishing.MediaConversionService;

namespace Renmevik.Library.Publishing
{
    /// <summary>
    /// Inputs can only change while the job is not alive, because every setter ends in TryPrepare,
    /// which throws InvalidOperationException on a running job.
    /// </summary>
    public class DocumentPublisher : PublishingJobContractor, IDocumentPublisher
    {
        #region Member Vars

        /// <summary>
        /// References to the booked sub-jobs are kept so that completion callbacks can route data
        /// between them and ReleaseSubContractors can read the uploader's result.
        /// </summary>
        private LocalMediaDownloader m_localMediaDownloader = null;
        private LocalMediaRemover m_localMediaRemover = null;
        private DocumentImageCreator m_documentImageCreator = null;
        private IDocumentUploader m_documentUploader = null;
        private IDocumentMediaConverter m_documentConverter = null;
        private IConversionSettingsRetriever m_settingsRetriever = null;

        /// <summary>
        /// The source document is what the caller edits; the published document is a fresh instance
        /// made by the library factory in TryPrepare, and the converter and uploader work on it.
        /// </summary>
        private Document m_sourceDocument;
        private IDocument m_publishedDocument = null;

        /// <summary>
        /// -1 marks an unset id, and TryPrepare treats it as a missing input.
        /// </summary>
        private long m_targetChannelId = -1;
        private long m_targetCollectionId = -1;

        private ISessionManager m_sessionManager = null;
        private IMediaManager m_mediaManager = null;
        private ILibrarySession m_librarySession = null;

        /// <summary>
        /// Subfolder of the system temp path where the converter writes its output; every publisher
        /// uses the same folder.
        /// </summary>
        private const string TmpDirectoryName = "Conversion";

        private bool m_convertThumbnails = true;
        private bool m_convertVideos = true;

        #endregion

        /// <summary>
        /// Both backing fields already start true, so these setters return early and TryPrepare is
        /// not run from the constructor.
        /// </summary>
        public DocumentPublisher()
        {
            ConvertThumbnails = true;
            ConvertVideos = true;
        }

        #region Document Properties

        public Document Document
        {
            get
            {
                return m_sourceDocument;
            }
            set
            {
                // Re-assigning the same document returns early and does not rebuild the job chain;
                // the job's Name follows the new document's name.
                if (m_sourceDocument == value) return;
                m_sourceDocument = value;
                Name = m_sourceDocument.Name;
                TryPrepare();
            }
        }
        public IMediaManager MediaManager
        {
            get
            {
                return m_mediaManager;
            }
            set
            {
                if (m_mediaManager == value) return;
                m_mediaManager = value;
                TryPrepare();
            }
        }
        public ILibrarySession LibrarySession
        {
            get
            {
                return m_librarySession;
            }
            set
            {
                if (m_librarySession == value) return;
                m_librarySession = value;
                TryPrepare();
            }
        }
        /// <summary>
        /// Has no TryPrepare call; it is read only when BookSubContractors builds the uploader, so
        /// it must be set before the last input that completes preparation.
        /// </summary>
        public IBackgroundUploadManager BackgroundUploadManager
        {
            get;
            set;
        }

        #endregion

        #region Special Document  Properties


        /// <summary>
        /// When this or ConvertVideos is true, a ChannelId is required and the settings retriever
        /// and converter are booked.
        /// </summary>
        public Boolean ConvertThumbnails
        {
            get
            {
                return m_convertThumbnails;
            }
            set
            {
                if (m_convertThumbnails == value) return;
                m_convertThumbnails = value;
                TryPrepare();
            }
        }
        public Boolean ConvertVideos
        {
            get
            {
                return m_convertVideos;
            }
            set
            {
                if (m_convertVideos == value) return;
                m_convertVideos = value;
                TryPrepare();
            }
        }


        /// <summary>
        /// Filled from the uploader in ReleaseSubContractors, so it holds the URL of the last
        /// uploader that was released.
        /// </summary>
        public string RemoteDocumentURL
        {
            get; 
            private set; 
        }
        #endregion

        #region Target Properties
        public long TargetCollection
        {
            get
            {
                return m_targetCollectionId;
            }
            set
            {
                if (m_targetCollectionId == value) return;
                m_targetCollectionId = value;
                TryPrepare();
            }
        }


        public ISessionManager SessionManager
        {
            get
            {
                return m_sessionManager;
            }
            set
            {
                if (m_sessionManager == value) return;
                m_sessionManager = value;
                TryPrepare();
            }
        }

        /// <summary>
        /// Needed only when thumbnails or videos are converted; otherwise -1 is accepted.
        /// </summary>
        public long ChannelId
        {
            get
            {
                return m_targetChannelId;
            }
            set
            {
                if (m_targetChannelId == value) return;
                m_targetChannelId = value;
                TryPrepare();
            }
        }



        #endregion

        #region Overrides for Sub-Contracted Jobs

        public override void Resume()
        {
            base.Resume();
        }

        /// <summary>
        /// Builds the chain in this order: optional downloader, image creator, optional settings
        /// retriever and converter, uploader, optional remover. Workload values are 5, 5, 1, 20, 20
        /// and 0.5, so all six jobs sum to 51.5, while a local document with no conversion books
        /// only 5 + 20 = 25.
        /// </summary>
        protected override void BookSubContractors()
        {
            // Clear first
            ReleaseSubContractors();

            // We need to download if the document media are not local
            var needsDownloading = (m_sourceDocument is IDocument) && (m_sourceDocument as IDocument).MediaAreLocal == false;
            // Downloading applies only when the source is an IDocument whose media are not local;
            // the same flag later adds the remover, so the fetched files are removed after the
            // upload.
            if (needsDownloading)
            {
                // Create the downloader
                m_localMediaDownloader = new LocalMediaDownloader(m_sourceDocument, MediaManager);
                // And set its workload
                m_localMediaDownloader.WorkLoad = 5; /* 5% */
                // And add it to the queue
                AddSubContractor(m_localMediaDownloader); 

            }

            // Create doc image creator job
            m_documentImageCreator = new DocumentImageCreator(MediaManager);
            // The image creator works on the source document; its result reaches the published
            // document only through the copy made when it completes.
            m_documentImageCreator.Document = m_sourceDocument;
            m_documentImageCreator.WorkLoad = 5; /* 5% */
            AddSubContractor(m_documentImageCreator);

            // Create the conversion settings retriever if needed, i.e. we are required to convert
            if (ConvertVideos || ConvertThumbnails)
            {
                // Each property setter on the retriever calls its TrySwitchToPending, so it
                // becomes Pending once the channel and a session with a token are set.
                m_settingsRetriever = new ConversionSettingsRetriever();
                m_settingsRetriever.SessionManager = m_sessionManager;
                m_settingsRetriever.ChannelId = ChannelId;
                m_settingsRetriever.WorkLoad = 1; /* 1% for the web service call */
                AddSubContractor(m_settingsRetriever);

                // Then the converter
                m_documentConverter = new DocumentMediaConverter(m_publishedDocument as Document, MediaManager, null);
                m_documentConverter.ConvertThumbnails = ConvertThumbnails;
                m_documentConverter.ConvertVideos = ConvertVideos;
                m_documentConverter.WorkLoad = 20; /* 20% */

                // Put all the created stuff into a temporary folder
                String targetFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), TmpDirectoryName);

                // The folder is created on demand because the system temp path does not
                // necessarily contain it.
                if (!System.IO.Directory.Exists(targetFolder))
                    System.IO.Directory.CreateDirectory(targetFolder);

                m_documentConverter.DestinationFolder = targetFolder;
                m_documentConverter.IsEndOfChain = false;
                AddSubContractor(m_documentConverter);
            }


            // Create document  uploader
            m_documentUploader = new DocumentUploader()
            {
                SessionManager = m_sessionManager,
                Document = m_publishedDocument as Renmevik.Library.Base.Document,
                MediaManager = MediaManager,
                TargetCollection = TargetCollection,
                BackgroundUploadManager = BackgroundUploadManager,
                WorkLoad = 20 /* 20% */
            };

            // The uploader is booked after the converter and also targets the published document.
            AddSubContractor(m_documentUploader);

            // If needed, create the local files remover
            if (needsDownloading)
            {
                // The remover gets the source document, the one the downloader filled.
                m_localMediaRemover = new LocalMediaRemover(m_sourceDocument as IDocument, MediaManager);
                m_localMediaRemover.WorkLoad = 0.5f; /* 0.5% */
                AddSubContractor(m_localMediaRemover);
            }

            // TryPrepare switches the state to Pending right after this returns.
            State = BackgroundWorkerState.Idle;
        }

        /// <summary>
        /// Reads RemoteDocumentURL before the uploader reference is dropped. This runs at the start
        /// of every rebuild and whenever inputs become incomplete.
        /// </summary>
        protected override void ReleaseSubContractors()
        {
            // Before the sub contractors are released, store the uploaded file properties

            if (m_documentUploader != null)
            {
                RemoteDocumentURL = m_documentUploader.RemoteDocumentURL;
            }

            base.ReleaseSubContractors();
            m_settingsRetriever = null;
            m_documentConverter = null;
            m_documentUploader = null;
        }

        /// <summary>
        /// The converter is cleared with nuke set to true whatever argument is passed, and this
        /// happens before the base clear.
        /// </summary>
        public override void Clear(bool nuke)
        {
            if (m_documentConverter != null)
            {
                m_documentConverter.Clear(true);
            }
            base.Clear(nuke);
        }

        protected override void OnSubcontractedJobCompleted(IBackgroundWorker job)
        {
            // Once the image exists, the whole source document, including its updated thumbnail
            // URL, is deep-copied into the published document used by the converter and uploader.
            if (job is DocumentImageCreator)
            {
                // patch the source doc with an updated thumbnail URL
                m_sourceDocument.DeepCopyTo(m_publishedDocument as Document);
            }
            // retrieve the conversion settings
            else if (job is IConversionSettingsRetriever)
            {
                // Hands the service's encoding profiles and thumbnail settings to the converter
                // booked later in the chain.
                m_documentConverter.EncodingProfiles = (job as IConversionSettingsRetriever).UploaderSettings.EncodingProfiles;
                m_documentConverter.ThumbnailSettings = (job as IConversionSettingsRetriever).UploaderSettings.ThumbnailSettings;
            }
            base.OnSubcontractedJobCompleted(job);
        }

        /// <summary>
        /// Drops the source document after the base conclusion, so the Document getter returns null
        /// from then on.
        /// </summary>
        protected override void ConcludeWork()
        {
            base.ConcludeWork();

            // Get rid of the source doc during garbage collection
            m_sourceDocument = null;
        }
        #endregion

        /// <summary>
        /// Becomes Pending only when every input is set and the session has a security token; a
        /// channel is required only when thumbnails or videos are converted.
        /// </summary>
        private void TryPrepare()
        {
            // Reconfiguring a running job is rejected.
            if (IsAlive)
            {
                throw new InvalidOperationException();
            }

            // suppress any previous errors
            Error = null;

            // For example, TargetCollection 12, ChannelId -1 and both conversions off passes the
            // channel test; turning ConvertVideos on with ChannelId still -1 makes it fail, and
            // the job goes Idle.
            if (TargetCollection != -1 && (ChannelId != -1 || !(ConvertThumbnails || ConvertVideos))
                && Document != null 
                && MediaManager != null 
                && LibrarySession != null 
                && SessionManager != null && !String.IsNullOrEmpty(SessionManager.SecurityToken))
            {
                // Get a clean document to publish
                m_publishedDocument = LibrarySession.Factory.CreateDocument(); 
                // Must run after the published document is created, because the converter and
                // uploader capture that instance when they are built.
                BookSubContractors();
                State = BackgroundWorkerState.Pending;
            }
            else
            {
                State = BackgroundWorkerState.Idle;
                // Incomplete inputs tear down any chain booked earlier.
                ReleaseSubContractors();
            }
        }
        
    }

    /// <summary>
    /// The profile list is static, so every instance shares one list, built on the first read of
    /// EncodingProfiles.
    /// </summary>
    public class PublishEncodingProfileEnumerator : Renmevik.Component.Media.IEncodingProfileEnumerator
    {
        private static List<Renmevik.Component.Media.IEncodingProfile> m_encodingProfiles;

        public PublishEncodingProfileEnumerator()
        {

        }

        #region IEncodingProfileEnumerator Members

        public List<Renmevik.Component.Media.IEncodingProfile> EncodingProfiles
        {
            get 
            {
                if (m_encodingProfiles == null)
                {
                    CreateEncodingProfileList();
                }
                return m_encodingProfiles;
            }
        }

        #endregion

        #region Private methods

        private void CreateEncodingProfileList()
        {
            m_encodingProfiles = new List<Renmevik.Component.Media.IEncodingProfile>();

            // Three MP4 profiles are added in the order Medium, Low, High. Each gets a new GUID
            // string as its identifier, generated once per process because the list is static.
            m_encodingProfiles.Add(new Renmevik.Component.Media.VideoAudioEncodingProfile(
                System.Guid.NewGuid().ToString(),
                "Medium Quality",
                Renmevik.Component.Media.MediaContainerType.MP4,
                0, 0,
                1500, 64,
                30
                ));
            m_encodingProfiles.Add(new Renmevik.Component.Media.VideoAudioEncodingProfile(
                System.Guid.NewGuid().ToString(),
                "Low Quality",
                Renmevik.Component.Media.MediaContainerType.MP4,
                0, 0,
                500, 64,
                30
                ));
            m_encodingProfiles.Add(new Renmevik.Component.Media.VideoAudioEncodingProfile(
                System.Guid.NewGuid().ToString(),
                "High Quality",
                Renmevik.Component.Media.MediaContainerType.MP4,
                0, 0,
                2000, 64,
                30
                ));
        }

        #endregion
    }



    /// <summary>
    /// A single-step job that fetches uploader settings for a channel from the web service, ready
    /// to run only when it has a channel id other than -1 and a session with a non-empty security
    /// token.
    /// </summary>
    public class ConversionSettingsRetriever : PublishingJobImp, IConversionSettingsRetriever
    {
        private ISessionManager m_sessionManager;
        private WebServiceClient m_cbsService = null;
        private long m_channelId = -1;

        #region Construction

        public ConversionSettingsRetriever()
        {
            State = BackgroundWorkerState.Idle;
            Name = Resources.LibraryPublishingStrings.IDS_JOBNAME_UPLOADSETTINGSRET;
            Description = Name;
        }

        /// <summary>
        /// Setting both inputs here lets the instance go straight to Pending.
        /// </summary>
        public ConversionSettingsRetriever(long channelId, ISessionManager sessionManager) : this()
        {
            m_sessionManager = sessionManager;
            m_channelId = channelId;
            TrySwitchToPending();
        }

        #endregion


        #region IBackgroundWorker Members

        /// <summary>
        /// Reports only 0 or 1, because the single web call gives no partial progress.
        /// </summary>
        public override double Progress
        {
            get
            {
                if (State == BackgroundWorkerState.Completed)
                    return 1.0;
                else
                    return 0.0;
            }
        }
        #endregion

        public long ChannelId
        {
            get
            {
                return m_channelId;
            }
            set
            {
                m_channelId = value;
                TrySwitchToPending();
            }
        }

        public ISessionManager SessionManager
        {
            get
            {
                return m_sessionManager;
            }
            set
            {
                m_sessionManager = value;
                TrySwitchToPending();
            }
        }

        public Renmevik.LibraryCore.WebServices.UploaderSettings UploaderSettings { get; private set; }


        #region Work management

        /// <summary>
        /// The response state is reset before the asynchronous request is issued, and the wait ends
        /// only after the completion handler calls AcknowledgeAsyncCallResponse; the service is
        /// then closed, which detaches the handler.
        /// </summary>
        protected override void DoWorkInternal()
        {
            OpenService();

            CheckUserRequest();

            ResetAsyncCallResponse();

            RetrieveConversionSettings();

            WaitAsyncCallResponse(true);

            CheckUserRequest();

            CloseService();
        }



        /// <summary>
        /// Closing after the base clear detaches the completion handler from the client.
        /// </summary>
        public override void Clear(bool nuke)
        {
            base.Clear(nuke);
            CloseService();
        }

        #endregion

        #region Service  management

        private void OpenService()
        {
            // Creating the client only once keeps the completion handler from being subscribed
            // twice.
            if (m_cbsService == null)
            {
                // Create the web service client
                m_cbsService = WebServiceClient.Create();
                m_cbsService.GetUploaderSettingsCompleted += OnUploaderSettingsRetrieved;
            }
        }

        private void CloseService()
        {
            if (m_cbsService != null)
            {
                // The handler is detached before the reference is dropped, so a late completion
                // from this client no longer reaches the job.
                m_cbsService.GetUploaderSettingsCompleted -= OnUploaderSettingsRetrieved;
                m_cbsService = null;
            }
        }

        private void RetrieveConversionSettings()
        {
            // Uses the channel id and the token as they are when the call is made.
            m_cbsService.GetUploaderSettingsAsync(ChannelId, m_sessionManager.SecurityToken);
        }

        #endregion

        private void TrySwitchToPending()
        {
            if (IsAlive)
            {
                throw new InvalidOperationException();
            }

            // suppress any previous errors
            Error = null;

            // Pending needs a channel id other than -1 and a non-empty security token; anything
            // else leaves the job Idle.
            if (m_channelId != -1 && m_sessionManager != null && !String.IsNullOrEmpty(m_sessionManager.SecurityToken))
            {
                State = BackgroundWorkerState.Pending;
            }
            else
            {
                State = BackgroundWorkerState.Idle;
            }
        }

        private void OnUploaderSettingsRetrieved(object sender, AsyncCompletedEventArgs<Renmevik.LibraryCore.WebServices.UploaderSettings> e)
        {
            // Extract exception from the result, if any
            var resultException = ErrorHelper.GetWCFClientResultException(e);

            // A returned exception takes precedence; a null result without an exception becomes
            // its own error, so UploaderSettings is set only on success.
            if (resultException == null && e.Result != null)
            {
                // Store the settings
                UploaderSettings = e.Result;
            }
            else if (resultException != null)
            {
                Error = resultException;
                LogHelper.LogException(Logger, "ConversionSettingsRetriever job has failed. Service has returned an error", Error);
            }
            else if (e.Result == null)
            {
                Error = new Exception("Service has returned an empty/null result");
                LogHelper.LogException(Logger, "ConversionSettingsRetriever job has failed", Error);
            }

            // Clear the wait handle
            AcknowledgeAsyncCallResponse();
        }
    }
}
