using System;
using System.ComponentModel;
using System.Threading;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Model.LocalPresenter;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;

namespace Renmevik.Library.Synchronization.LocalDocumentToCreate
{
	/// <summary>
	/// Local document to create job.
	/// </summary>
	/// <remarks>
	/// Synchronization occurs considering collection's hierarchy
	/// </remarks>
	public class LocalDocumentToCreateSyncJob : SynchronizationJobContractor
	{
		/// <summary>
		/// Creates a local copy of a remote document inside the local collection that maps to the
		/// remote collection id.
		/// </summary>
		public LocalDocumentToCreateSyncJob(DCPReference remoteReference, IPresenterContext localPresenterContext, ISessionContext remoteSessionContext)
		{
			m_remoteReference = remoteReference;
			m_localPresenterContext = localPresenterContext;
			m_remoteSessionContext = remoteSessionContext;

			//Init  the job state
			State = BackgroundWorkerState.Pending;
		}

		public override SynchronizationJobType JobType
		{
			get { return SynchronizationJobType.LocalDocumentToCreate; }
		}

		public override long RemoteId
		{
			get {return m_remoteReference.MatchId;}
		}

		public override DCPReference RemoteReference
		{
			get { return m_remoteReference; }
		}

		protected override void DoWorkInternal()
		{
			LogHelper.LogInfo(Logger, string.Format("Executing LocalDocumentToCreateSyncJob - Remote reference is {0} in {1}", m_remoteReference.MatchId, m_remoteReference.CollectionId));

			// Run the subcontractors in a consecutive manner
			base.DoWorkInternal();

			// When we are OK, flush the local copy of the document onto the filesystem and the match DB
			CommitDocument();

			CheckUserRequest();
		}


		public override void Clear(bool nuke)
		{
			if (m_documentRetrievedWaitHandle != null)
			{
				m_documentRetrievedWaitHandle.Close();
				m_documentRetrievedWaitHandle.Dispose();
				m_documentRetrievedWaitHandle = null;
			}
			DiscardMatch(nuke);
			base.Clear(nuke);
		}

		#region Subcontractor job initialization / cleanup implementation

		/// <summary>
		/// Booking can run again on a retry, so earlier resources are released first. This runs
		/// before the body downloader is built because the downloader needs m_document.
		/// </summary>
		protected override void BookSubContractors()
		{
			// Clean up any previously booked resource
			ReleaseSubContractors();

			// Create the document match
			CreateMatch();

			// Job 1: start by downloading the document body
			m_documentBodyDownloader = new DocumentBodyDownloader(m_remoteReference, m_document, m_localPresenterContext.LibrarySession, m_remoteSessionContext.SessionManager);
			AddSubContractor(m_documentBodyDownloader);

			// Job 2: resolve the remote references and queue the downloads
			m_documentMediaDownloader = new DocumentMediaDownloader(m_document as Library.Base.Document, m_localPresenterContext.MediaManager);
			// The media downloader is the last job in the chain.
			m_documentMediaDownloader.IsEndOfChain = true;

			AddSubContractor(m_documentMediaDownloader);
		}

		protected override void ReleaseSubContractors()
		{
			base.ReleaseSubContractors();
			if (m_documentRetrievedWaitHandle != null)
			{
				m_documentRetrievedWaitHandle.Close();
				m_documentRetrievedWaitHandle.Dispose();
				m_documentRetrievedWaitHandle = null;
			}

			DiscardMatch(false);
			m_documentBodyDownloader = null;
			m_documentMediaDownloader = null;
		}
		#endregion

		#region Private methods

		/// <summary>
		/// Add the new document's virtual container to the user's library.
		/// </summary>
		/// <returns>false if it has failed</returns>
		private bool CreateMatch()
		{
			if (m_match == null)
			{
				// A remote collection with no local counterpart ends the job with
				// LocalCollectionDoesNotExist.
				var remoteToLocalCollIdMap = PICollection.GetRemoteCollIdsToLocalMap(new[] { m_remoteReference.CollectionId });
				if ((remoteToLocalCollIdMap == null) || (!remoteToLocalCollIdMap.ContainsKey(m_remoteReference.CollectionId)))
				{
					var ex = new Exception("LocalDocumentToCreateSyncJob - Invalid remote to local collection id mapping. Probably the collection has been erased");
					LogError(ex);
					throw new SynchronizationException(ex, SynchronizationExceptionCode.LocalCollectionDoesNotExist);
				}

				var localCollId = remoteToLocalCollIdMap[m_remoteReference.CollectionId];
				LogHelper.LogInfo(Logger, string.Format("LocalDocumentToCreateSyncJob - Creating match in local collection {0}", localCollId));
				m_match = m_localPresenterContext.GlobalCacheManager.PresenterItemFactory.CreateTempMatch(true, DateTime.UtcNow, localCollId) as PIMatch;
				// The name is only a placeholder; the real one arrives when the document body is
				// copied in.
				m_match.Name = DateTime.UtcNow.TimeOfDay.ToString();
				m_match.PropertyChanged += OnMatchPropertyChanged;
			}
			// Create  a wait handle which will be signaled when	the document is retrieved
			if (m_documentRetrievedWaitHandle == null)
			{
				// The handle starts signalled if the match is already retrieved, so the wait below
				// does not block when the event has fired before subscription.
				m_documentRetrievedWaitHandle = new EventWaitHandle(m_match.IsRetrieved, EventResetMode.ManualReset);
			}

			// Document is already retrieved or we need to wait for it
			m_document = m_match.Match;
			if (m_document == null)
			{
				// Blocks the job's thread until IsRetrieved changes. The event handler is attached
				// before this point, so the signal cannot be lost.
				m_documentRetrievedWaitHandle.WaitOne();
			}
			LogVerbose("LocalDocumentToCreateSyncJob - document has been retrieved");

			// Set the JobStatus property on the match
			var jobStatus = new SynchronizationJobStatus();
			jobStatus.Job = this;
			m_match.JobStatus = jobStatus;

			// Eventually update the document field
			m_document = m_match.Match;

			return true;
		}

		private void OnMatchPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "IsRetrieved"))
			{
				if (m_documentRetrievedWaitHandle != null)
				{
					m_documentRetrievedWaitHandle.Set();
				}
			}
		}

		/// <summary>
		/// Flushes the document's  local copy onto the filesystem and the match DB.
		/// </summary>
		private void CommitDocument()
		{
			try
			{
				LogHelper.LogInfo(Logger, "LocalDocumentToCreateSyncJob - committing document");

				// Update the MediaAreLocal property
				m_match.MediaAreLocal = true;
				// Flushes the document tree onto the filesystem
				m_match.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.AddPresenterItem(m_match, false);

				// Fill the DB model items and write the Match into the DB
				m_match.AquireLock();
				// Set right after the lock is taken so that DiscardMatch releases the lock even if
				// the commit fails.
				m_ismyLock = true;
				m_match.CreateFromLibraryDocument(m_match.Match);
				m_match.UpdateDB(PresenterItemPropertyEnum.MatchAll);
				// The match is released without deleting it, so the committed document stays in
				// the database.
				DiscardMatch(false);
			}
			catch (Exception e)
			{
				var exception = new Exception("LocalDocumentToCreateSyncJob - Failed committing document", e);
				LogHelper.LogException(Logger, exception);
				throw exception;
			}
		}

		private void DiscardMatch(bool deletefromDB)
		{
			try
			{
				// Returns early when the match was never created or has already been discarded, so
				// calling this more than once does nothing.
				if (m_match == null)
				{
					return;
				}

				m_match.PropertyChanged -= OnMatchPropertyChanged;

				// The lock is released only when the match has a database id, is locked, and the
				// lock was taken by this job.
				if (m_match.Id != -1 && m_match.IsLocked && m_ismyLock)
				{
					m_match.ReleaseLock();
					m_ismyLock = false;
				}
				m_match.JobStatus = null;
				// A true value removes the partially created document; Clear passes its nuke flag,
				// and ReleaseSubContractors passes false.
				if (deletefromDB)
				{
					m_match.DeleteMatch();
				}
				m_match = null;
			}
			catch (Exception e)
			{
				var exception = new Exception("LocalDocumentToCreateSyncJob - Failed releasing document", e);
				LogHelper.LogException(Logger, exception);
				throw exception;
			}
		}
		#endregion

		#region Private members

		private IPresenterContext m_localPresenterContext;
		private ISessionContext m_remoteSessionContext;

		private DCPReference m_remoteReference;

		// Document body (re)transfer
		private DocumentBodyDownloader m_documentBodyDownloader;

		// Document media (re)transfer + remap
		private DocumentMediaDownloader m_documentMediaDownloader;

		// Document DB related objects + temporary document
		private PIMatch m_match;
		private IDocument m_document;
		private EventWaitHandle m_documentRetrievedWaitHandle;

		private bool m_ismyLock;
		#endregion
	}
}
