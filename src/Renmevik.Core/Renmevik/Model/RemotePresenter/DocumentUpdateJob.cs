/*
 * Runs the full remote update for one presenter match as a chain of subordinate jobs.
 * DoWorkInternal first deep-copies the match's document into a new library document while it holds
 * the match's second lock. The base class then runs the chain booked in BookSubContractors: image
 * creation, conversion settings retrieval, video conversion, media upload and body upload. The
 * settings retriever's result is handed to the converter when that job completes, and Clear
 * detaches the job from the match.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;

using Renmevik.Library.Base;
using Renmevik.Component.Media;
using Renmevik.Publishing.MediaConversionService;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Renmevik.Publishing.BackgroundTransferService;
using Renmevik.Library.Publishing;
using Renmevik.Model.LibraryExtension;
using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.PresenterCommon;


namespace Renmevik.Model.RemotePresenter
{
	// This class is the first link of the presenter model binded to remote library.
	// It is responsible for bookkeeping and publishing chain for document which belongs to the presenter model.
	public class DocumentUpdateJob : PublishingJobContractor
	{
		/// <summary>
		/// The source document is read from the match once. The remote document starts empty and is
		/// filled only by CopySrcDocument.
		/// </summary>
		public DocumentUpdateJob (PIMatch match, IMediaManager mediaManager, ISessionContext remoteSessionContext) 
		{
			m_match = match;
			m_mediaManager = mediaManager;
			m_remoteSessionContext = remoteSessionContext;
			m_srcDocument = m_match.Document;
			m_remoteDocument = new LibraryDocument(m_mediaManager);
			State = BackgroundWorkerState.Initialized;
		}
		
		/// <summary>
		/// The scheduler uses this to keep one live job per match; it returns null after Clear has
		/// released the match.
		/// </summary>
		public IPresenterItemMatch PresenterItemMatch {get {return m_match;}}
		
		// NOTE: Some android devices can't obtain right document file name once cancelled
		//       without a modification on the document beeing cancelled.
		public override void Cancel ()
		{
			base.Cancel ();
			m_match.ModifiedDate = m_match.ModifiedDate;
		}

		#region protected methods
		protected override void BookSubContractors()
		{
			// Puts a status object on the match that points back to this job; it stays there until
			// ReleasePresenterItem clears it.
			PreparePresenterItem();
			
			// The collection id is the id of the match's parent and the session id that of its
			// grandparent. The session id selects the conversion settings and the collection id
			// the upload target.
			long collectionId = m_match.Parent.Id;
			long sessionId = m_match.Parent.Parent.Id;
			
			LogInfo(string.Format("RemotePresenter.DocumentUpdateJob - Launching update for match {0}", m_match.ContentReference.ToString()));

			m_documentImageCreator = new DocumentImageCreator (m_mediaManager);
			// The WorkLoad values set in this chain are 5 here, 1 for the settings, 20 each for
			// conversion and upload, and 2 for the body.
			m_documentImageCreator.WorkLoad = 5.0f;
			m_documentImageCreator.Document = m_remoteDocument;
			AddSubContractor (m_documentImageCreator);
			
			m_conversionSettingsRetriever = new ConversionSettingsRetriever(sessionId, m_remoteSessionContext.SessionManager);
			m_conversionSettingsRetriever.WorkLoad = 1.0f;
			AddSubContractor (m_conversionSettingsRetriever);
			
			// Converted videos go to one fixed subfolder of the cached media directory, which is
			// created on first use.
			string conversionFolder = Path.Combine(m_mediaManager.CachedMediaDirBasePath, TmpDirectoryName);
			if (!Directory.Exists(conversionFolder)) {
				Directory.CreateDirectory(conversionFolder);
			}
			
			// Indicates that the micro remap of the media has to be done when conversion is done
			m_documentMediaConverter = new DocumentMediaConverter (m_srcDocument, m_remoteDocument, m_mediaManager);
			// Only videos are converted. The converter is not marked as the end of the chain
			// because upload and body update are booked after it.
			m_documentMediaConverter.ConvertVideos = true;
			m_documentMediaConverter.ConvertThumbnails = false;
			m_documentMediaConverter.DestinationFolder = conversionFolder;
			m_documentMediaConverter.IsEndOfChain = false;
			m_documentMediaConverter.WorkLoad = 20.0f;
			AddSubContractor(m_documentMediaConverter);
				
			// Uploads go through the shared AmazonS3UploadManager instance.
			IBackgroundUploadManager backgroundUploadManager = AmazonS3UploadManager.Instance;
			m_documentMediaUploader = new DocumentMediaUploader(m_srcDocument, m_remoteDocument, m_mediaManager, collectionId, m_remoteSessionContext.SessionManager, backgroundUploadManager);
			m_documentMediaUploader.WorkLoad = 20.0f;
			m_documentMediaUploader.RemoteMediaRootDir = m_match.RemoteMediaRootDir;
			AddSubContractor(m_documentMediaUploader);			
			
			// true is passed as directMediaUpload, which DocumentBodyUpdater forwards to the web
			// service together with the serialized body.
			m_documentBodyUpdater = new DocumentBodyUpdater (m_srcDocument, m_remoteDocument, m_remoteSessionContext.SessionManager, true);
			m_documentBodyUpdater.WorkLoad = 2.0f;
			AddSubContractor(m_documentBodyUpdater);
		}
		
		protected override void DoWorkInternal()
		{
			// The copy comes before the chain, so every subordinate job starts from a snapshot
			// taken under the match's lock.
			CopySrcDocument();
			
			CheckUserRequest();
			
			base.DoWorkInternal();
		}
		
		public override void Clear (bool nuke)
		{
			if (m_documentMediaConverter != null) {
				m_documentMediaConverter.Clear(nuke);
			}
			if (m_documentRetrievedWaitHandle != null) {
				m_documentRetrievedWaitHandle.Close ();
				m_documentRetrievedWaitHandle.Dispose ();
				m_documentRetrievedWaitHandle = null;
			}
			base.Clear (nuke);	
			// Runs after base.Clear, so the match keeps its job status until the sub-jobs are
			// cleared; afterwards this job no longer refers to the match.
			ReleasePresenterItem();
		}
	
		protected override void OnSubcontractedJobFailed(IBackgroundWorker job)
		{
			base.OnSubcontractedJobFailed(job);
		}
		
		protected override void OnSubcontractedJobCompleted(IBackgroundWorker job)
		{
			if (job is IConversionSettingsRetriever) {
				// The converter's QueueConversionJobs throws InvalidOperationException when videos
				// are to be converted and no encoding profiles were set, so these values must be
				// passed on before that step.
				m_documentMediaConverter.EncodingProfiles =	(job as IConversionSettingsRetriever).UploaderSettings.EncodingProfiles;
				m_documentMediaConverter.ThumbnailSettings = (job as IConversionSettingsRetriever).UploaderSettings.ThumbnailSettings;
			}
			base.OnSubcontractedJobCompleted(job);
		}
		#endregion
		#region implementation
		private void CopySrcDocument()
		{
			// Once the copy is done, a later run of DoWorkInternal keeps the existing remote
			// document instead of copying again.
			if (m_documentCopied) {
				return;
			}
			// Wait for hold on lock on the presenter item lock2 -> updater locking mechanism
			while (!m_match.TryAcquireLock2()) {
				// Subscribing and resetting under m_lock, which the handler also takes, keeps an
				// unlock notification from being acknowledged before the reset.
				lock(m_lock) {
					m_match.PropertyChanged += OnMatchPropertyChanged;
					ResetAsyncCallResponse();
				}
				WaitAsyncCallResponse(true);
				m_match.PropertyChanged -= OnMatchPropertyChanged;
			}
			// The lock is released right after the deep copy, so the source is held only for the
			// copy itself.
			m_srcDocument.DeepCopyTo(m_remoteDocument);
			m_documentCopied = true;
			m_match.ReleaseLock2();
		}

		private void OnMatchPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Reacts only to an unlock seen before the copy is done, and unsubscribes itself, so
			// each wait is ended by one notification.
			if (BindableObject.IsProperty(sender, e, "IsLocked2") && !m_match.IsLocked2 && !m_documentCopied) {
				lock (m_lock) {
					m_match.PropertyChanged -= OnMatchPropertyChanged;
					AcknowledgeAsyncCallResponse();
				}
			}
		}

		// Backup destination already set
		private bool PreparePresenterItem()
		{
			if (m_match == null) {
				return false;
			}
			var presenterItemStatus = new PublishingJobStatus();
			presenterItemStatus.Job = this;
			m_match.JobStatus = presenterItemStatus;
			return true;
		}
		
		private void ReleasePresenterItem()
		{
			if (m_match == null) {
				return;
			}
			// Unsubscribing here also covers a Clear that happens while CopySrcDocument is still
			// waiting for the lock.
			m_match.PropertyChanged -= OnMatchPropertyChanged;
			m_match.JobStatus = null;
			m_match = null;
		}
		#endregion
		#region Private fields
		private ConversionSettingsRetriever 				m_conversionSettingsRetriever;
		private DocumentMediaConverter						m_documentMediaConverter;
		private DocumentMediaUploader						m_documentMediaUploader;
		private DocumentBodyUpdater							m_documentBodyUpdater;
		private DocumentImageCreator						m_documentImageCreator;
		
		private PIMatch										m_match;
		
		private Document									m_srcDocument;
		private Document									m_remoteDocument;

		private object										m_lock = new object();
		private bool m_documentCopied;
		private EventWaitHandle	m_documentRetrievedWaitHandle;
		
		private IMediaManager								m_mediaManager;
		private ISessionContext								m_remoteSessionContext;
 
		
		private const bool									m_convertThumbnail = false;
		private const bool									m_convertVideos = true;
		#endregion
		#region Publishing file structure utilities
		private const String TmpDirectoryName = "RemoteEditingConversion";
		#endregion
	}
}
