using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Threading;
using System.IO;

using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.Component.Media;
using Renmevik.Publishing.BackgroundTransferService;
using Renmevik.Publishing.MediaConversionService;

namespace Renmevik.Library.Synchronization.RemoteDocumentToUpdate
{

	/// <summary>
	/// SynchronizationJobContractor to update a remote document
	/// </summary>
	public class RemoteDocumentToUpdateSyncJob : SynchronizationJobContractor
	{
		#region Public Constructors

		/// <summary>
		/// Initialize a new instance of the job.
		/// </summary>
		/// <param name="localReference">Local reference.</param>
		/// <param name="remoteReference">Remote reference.</param>
		/// <param name="localPresenterContext">Local presenter context.</param>
		/// <param name="remoteSessionContext">Remote session context.</param>
		public RemoteDocumentToUpdateSyncJob(
			DCPReference localReference,
			DCPReference remoteReference,
			Renmevik.Model.Presenter.IPresenterContext localPresenterContext,
			Renmevik.Model.Session.ISessionContext remoteSessionContext)
		{
			// Keep track of local Ids
			m_localReference = localReference;
			// The remote reference is only stored and exposed through RemoteId and
			// RemoteReference; the remote document itself is built in LoadDocument.
			m_remoteReference = remoteReference;
			m_localPresenterContext = localPresenterContext;
			m_remoteSessionContext = remoteSessionContext;

			// Block execution until started from parent
			this.State = BackgroundWorkerState.Pending;
		}

		#endregion

		#region Public members
		/// <summary>
		/// Gets the job type.
		/// </summary>
		/// <value>The type of the job.</value>
		public override SynchronizationJobType JobType
		{
			get
			{
				return SynchronizationJobType.RemoteDocumentToUpdate;
			}
		}
		/// <summary>
		/// Gets the local ID from the list.
		/// </summary>
		/// <value>The local match identifier.</value>
		public override long LocalId
		{
			get
			{
				return m_localReference.MatchId;
			}
		}
		/// <summary>
		/// Gets the local reference.
		/// </summary>
		/// <value>The local reference.</value>
		public override Library.Base.DCPReference LocalReference
		{
			get
			{
				return m_localReference;
			}
		}
		/// <summary>
		/// Gets the remote ID from the list.
		/// </summary>
		/// <value>The remote match identifier.</value>
		public override long RemoteId
		{
			get
			{
				return m_remoteReference.MatchId;
			}
		}
		/// <summary>
		/// Gets the remote reference.
		/// </summary>
		/// <value>The remote reference.</value>
		public override Library.Base.DCPReference RemoteReference
		{
			get
			{
				return m_remoteReference;
			}
		}
		#endregion
		#region Protected Methods

		/// <summary>
		/// The order of sub-contractors matters: thumbnail, then conversion settings, then
		/// conversion, then upload, then body update. The completion handlers below fill in the
		/// remote copy and the converter settings before later steps use them.
		/// </summary>
		protected override void BookSubContractors()
		{
			// Load the actual document
			LoadDocument();

			// Find consolidated user collection id for doc
			var collectionIdMap = this.m_localPresenterContext.LibrarySession.GetCollectionIdMappingForDocument(m_match.Match.Id);

			// Without a parent collection the uploader and updater have no target, so the job
			// fails before any sub-contractor is added.
			if (null == collectionIdMap ||
				0 == collectionIdMap.Count)
			{
				var ex = new Exception("RemoteDocumentToUpdateSyncJob - Unable to find parent collection Ids of document");
				LogError(ex);
				throw ex;
			}

			// The map values are copied into an array; only the first collection id is used for
			// uploads, while the body updater receives all of them.
			var collectionIdArray = new long[collectionIdMap.Count];
			collectionIdMap.Values.CopyTo(collectionIdArray, 0);
			LogInfo(string.Format("RemoteDocumentToUpdateSyncJob -  Document  will be updated in remote collection {0}", collectionIdArray[0]));

			// Create the image thumbnail for the current document
			m_documentImageCreator = new DocumentImageCreator(m_localPresenterContext.MediaManager);
			// The WorkLoad values weigh progress: 5 + 1 + 20 + 20 + 2 = 48 units in total, so
			// conversion and upload account for about 83% of it.
			m_documentImageCreator.WorkLoad = 5f;
			m_documentImageCreator.Document = m_localDocument as Document;
			AddSubContractor(m_documentImageCreator);

			// Retrieve the conversion settings of the user
			long userId = Model.LocalPresenter.TxManager.Instance.PersonalChannelId;
			m_conversionSettingsRetriever = new ConversionSettingsRetriever(userId, m_remoteSessionContext.SessionManager);
			m_conversionSettingsRetriever.WorkLoad = 1f;
			AddSubContractor(m_conversionSettingsRetriever);
			// Setup media file converter
			string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), TmpDirectoryName);
			// The shared temp folder is reused across jobs and created only if it is missing.
			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);

			m_documentMediaConverter =
				new DocumentMediaConverter(
				m_localDocument as Document,
				m_remoteDocument as Document,
				m_localPresenterContext.MediaManager,
				null);
			// With these constants videos are converted but thumbnails are not.
			m_documentMediaConverter.ConvertVideos = s_convertVideos;
			m_documentMediaConverter.ConvertThumbnails = s_convertThumbnail;
			m_documentMediaConverter.DestinationFolder = dir;
			m_documentMediaConverter.IsEndOfChain = false;
			m_documentMediaConverter.WorkLoad = 20f;
			AddSubContractor(m_documentMediaConverter);

			// Setup media file uploader
			var transferManager = AmazonS3UploadManager.Instance;
			m_documentMediaUploader = new DocumentMediaUploader(
				m_localDocument as Document,
				m_remoteDocument as Document,
				m_localPresenterContext.MediaManager,
				collectionIdArray[0],
				m_remoteSessionContext.SessionManager,
				transferManager);
			m_documentMediaUploader.WorkLoad = 20f;
			AddSubContractor(m_documentMediaUploader);

			// Setup routine to update remote DB once media relative has been updated
			m_documentBodyUpdater = new DocumentBodyUpdater(
				m_remoteDocument as Document,
				collectionIdArray,
				m_remoteSessionContext.SessionManager,
				true);
			m_documentBodyUpdater.WorkLoad = 2f;
			AddSubContractor(m_documentBodyUpdater);
		}

		protected override void DoWorkInternal()
		{
			LogInfo(
				string.Format("Executing RemoteDocumentToUpdateSyncJob -  Document  localId: {0}",
				m_localReference.MatchId));
			// Call execution routine which will in turn call into DerivedFinalized()
			base.DoWorkInternal();
			// Update the local document with the sync data
			UpdateDocument();

			// Runs after the local document has taken the sync data, so that step is never skipped
			// by this check.
			CheckUserRequest();
		}

		/// <summary>
		/// Clear any allocated resources
		/// </summary>
		/// <param name="nuke"></param>
		public override void Clear(bool nuke)
		{
			// Call subcontractor(s) clear
			if (null != m_documentMediaConverter)
			{
				// Only the converter is cleared explicitly, presumably for its temporary files;
				// the base clear is run before the document lock is released.
				m_documentMediaConverter.Clear(nuke);
			}
			// Clear local state
			if (null != m_documentRetrievedWaitHandle)
			{
				m_documentRetrievedWaitHandle.Close();
				m_documentRetrievedWaitHandle.Dispose();
				m_documentRetrievedWaitHandle = null;
			}
			base.Clear(nuke);

			ReleaseDocument();
		}

		/// <summary>
		/// Called when a portion of this job (sub-contractor) has failed
		/// </summary>
		/// <param name="job"></param>
		protected override void OnSubcontractedJobFailed(IBackgroundWorker job)
		{
			// Handle specific subcontractor type
			if (job is DocumentImageCreator)
			{
				// Even when thumbnail creation fails, the match is flagged dirty and saved so its
				// status and properties are persisted.
				Model.LocalPresenter.TxManager.Instance.IsDirty(m_match, Renmevik.Model.LocalPresenter.DBChange.SetMatchThumbnail);
				m_match.UpdateDB(Renmevik.Model.Presenter.PresenterItemPropertyEnum.MatchAll);
			}
			// Call base
			base.OnSubcontractedJobFailed(job);
		}

		/// <summary>
		/// Called when a portion of this job (sub-contractor) has completed
		/// </summary>
		/// <param name="job"></param>
		protected override void OnSubcontractedJobCompleted(IBackgroundWorker job)
		{
			// Handle specific subcontractor type
			if (job is DocumentImageCreator)
			{
				// Write the thumbnail image in local match...
				Model.LocalPresenter.TxManager.Instance.IsDirty(m_match, Renmevik.Model.LocalPresenter.DBChange.SetMatchThumbnail);
				m_match.UpdateDB(Renmevik.Model.Presenter.PresenterItemPropertyEnum.MatchAll);
				// Create a deep copy from local, 
				(m_localDocument as Document).DeepCopyTo(m_remoteDocument as Document);
				// And use a visitor to copy locale stuff into remote
				var copyVisitor = new CopyLocalToRemoteVisitor(m_localPresenterContext.MediaManager);
				(m_localDocument as Document).Accept(copyVisitor);
			}
			else if (job is IConversionSettingsRetriever)
			{
				// Profiles and thumbnail settings come from the user's server settings and must
				// arrive before the converter runs, which booking order ensures.
				m_documentMediaConverter.EncodingProfiles = (job as IConversionSettingsRetriever).UploaderSettings.EncodingProfiles;
				m_documentMediaConverter.ThumbnailSettings = (job as IConversionSettingsRetriever).UploaderSettings.ThumbnailSettings;
			}
			
			// Call base
			base.OnSubcontractedJobCompleted(job);
		}

		/// <summary>
		/// On failure the lock is released only if this job took it, and the local match is reset;
		/// errors during rollback are logged, not rethrown, so the original exception still reaches
		/// the base class.
		/// </summary>
		protected override void HandleAsyncException(Exception ex)
		{
			// Rollback (or clean up) if we have match instance
			if (null != m_localDocument)
			{
				LogWarning("Error in RemoteDocumentToUpdateSyncJob -  rolling back local match");

				try
				{
					if (m_isMyLock &&
						m_match.IsLocked)
					{
						m_match.ReleaseLock();
						m_isMyLock = false;
					}

					// Reset the match
					m_match.ResetMatch(true);
				}
				catch (Exception lockEx)
				{
					LogError(new Exception(string.Format("{0}: Exception attempting to reset or rollback (WPF) the match", this.GetType()), lockEx));
				}
			}

			// Call base
			base.HandleAsyncException(ex);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Retrieves and locks the local match and prepares the remote document
		/// </summary>
		/// <returns></returns>
		private bool LoadDocument()
		{
			try
			{
				Renmevik.Component.ReporterLib.LogHelper.LogInfo(this.Logger, "RemoteDocumentToUpdateSyncJob - loading match");

				// Obtain the document (and try to lock it) only once per job instance!!!
				if (null == m_match)
				{
					// The match is fetched and locked at most once per job instance; a match that
					// is already locked aborts the job instead of waiting.
					m_match = m_localPresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindOrCreatePresenterItem(m_localReference) as Model.LocalPresenter.PIMatch;
					if (m_match.IsLocked)
					{
						// Document is being edited by another user
						throw new SynchronizationException(SynchronizationExceptionCode.LocalDocumentIsLocked);
					}
					else
					{
						// Lock the document
						m_match.AquireLock();
						// Remembers lock ownership so that cleanup and rollback never release a
						// lock held by someone else.
						m_isMyLock = true;

						// Respond to relevant property changes
						m_match.PropertyChanged += OnMatchPropertyChanged;
					}
				}
				if (null != m_match &&
					m_match.State == Renmevik.Model.Presenter.PresenterItemStateEnum.Deleted)
				{
					Renmevik.Component.ReporterLib.LogHelper.LogWarning(this.Logger, "RemoteDocumentToUpdateSyncJob - match state has state 'Deleted'");
					throw new SynchronizationException(SynchronizationExceptionCode.LocalDocumentHasBeenDeleted, null);
				}
				
				// Create the matching wait handler
				if (m_documentRetrievedWaitHandle == null)
				{
					// The handle starts signalled if the match is already retrieved, so WaitOne
					// below returns at once; otherwise OnMatchPropertyChanged sets it.
					m_documentRetrievedWaitHandle = new EventWaitHandle(m_match.IsRetrieved, EventResetMode.ManualReset);
				}


				m_localDocument = m_match.Match;
				if (m_localDocument == null)
				{
					// We wait until the match is fully loaded...
					m_documentRetrievedWaitHandle.WaitOne();
				}

				// Obtain the match.
				m_localDocument = m_match.Match;
				// The remote document starts empty; it is filled from the local one only after the
				// thumbnail job completes.
				m_remoteDocument = m_localPresenterContext.LibrarySession.Factory.CreateDocument();

				// Set the date of the remote document to the snapshot date!!!!
				m_remoteDocument.ModifiedDate = m_localPresenterContext.LibrarySession.DocumentSnapshotTimestamp.UtcDateTime;

				// Assign the job status...
				SynchronizationJobStatus jobStatus = new SynchronizationJobStatus();
				jobStatus.Job = this;
				// Links the match to this job so its status can be shown; ReleaseDocument clears
				// the link again.
				m_match.JobStatus = jobStatus; // Association job / match...

			}
			catch (Exception e)
			{
				var ex = new Exception("RemoteDocumentToUpdateSyncJob - unable to load match", e);
				Renmevik.Component.ReporterLib.LogHelper.LogException(this.Logger, ex);
				throw ex;
			}
			return true;
		}

		private void UpdateDocument()
		{
			// This method applies the sync data of the body update to the local document
			try
			{
				// A missing sync result counts as a failure of the whole job, even though every
				// sub-contractor has finished.
				if (null == m_documentBodyUpdater.UpdateSyncData)
				{
					throw new Exception("RemoteDocumentToUpdateSyncJob - Invalid update data received from document body updater");
				}
				m_localPresenterContext.LibrarySession.UpdateDocumentWithSynchData(m_localDocument, m_documentBodyUpdater.UpdateSyncData);
			}
			catch (Exception ex)
			{
				var x = new Exception("RemoteDocumentToUpdateSyncJob -  Failed updating local document", ex);
				LogError(x);
				throw x;
			}
		}

		#endregion

		#region Private Event Handlers

		/// <summary>
		/// Respond to relevant match property changes.
		/// </summary>
		private void OnMatchPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "IsRetrieved"))
			{
				if (null != m_documentRetrievedWaitHandle)
				{
					// Unblock as soon as the media is retrieved
					m_documentRetrievedWaitHandle.Set();
				}
			}
			else if (BindableObject.IsProperty(sender, e, "State"))
			{
				if (null != m_match &&
					m_match.State == Renmevik.Model.Presenter.PresenterItemStateEnum.Deleted)
				{
					Renmevik.Component.ReporterLib.LogHelper.LogWarning(this.Logger, "RemoteDocumentToUpdateSyncJob - match state has switched to 'Deleted' --> Cancel job");


					// Cancel the job if the match got removed...
					this.Cancel();
				}
			}
		}

		#endregion

		#region Private Cleanup

		private void ReleaseDocument()
		{
			// Safe to call more than once: after the first call m_match is null and nothing else
			// happens.
			if (null == m_match)
				return;

			if (m_isMyLock &&
				m_match.IsLocked)
			{
				m_match.ReleaseLock();
				m_isMyLock = false;
			}

			// Unsubscribing keeps a cached match from holding this job alive and calling into it
			// after cleanup.
			m_match.PropertyChanged -= OnMatchPropertyChanged;
			m_match.JobStatus = null;
			m_match = null;
		}


		#endregion

		#region Private members


		// State variables
		DCPReference m_localReference;
		DCPReference m_remoteReference;
		Renmevik.Model.Presenter.IPresenterContext m_localPresenterContext;
		Renmevik.Model.Session.ISessionContext m_remoteSessionContext;

		// Conversion settings listener
		ConversionSettingsRetriever m_conversionSettingsRetriever;
		// Job to handle media conversion
		DocumentMediaConverter m_documentMediaConverter;
		// Job to handle media uploads to the cloud service
		DocumentMediaUploader m_documentMediaUploader;
		// Job to handle the document upload to the cloud service
		DocumentBodyUpdater m_documentBodyUpdater;
		// Job to create the document thumbnail image
		DocumentImageCreator m_documentImageCreator;

		// Various job helpers
		Model.LocalPresenter.PIMatch m_match;
		IDocument m_localDocument;
		IDocument m_remoteDocument;
		EventWaitHandle m_documentRetrievedWaitHandle;

		// Conversion settings
		const bool s_convertThumbnail = false;
		const bool s_convertVideos = true;

		// Temporary state...
		bool m_isMyLock = false;

		/// <summary>
		/// Temp folder name inside the system temp path where converted media for this job is
		/// written.
		/// </summary>
		const string TmpDirectoryName = "RemoteToCreateSyncConversion";

		#endregion
	}
}
