/*
 * Brings a local document up to date with its remote counterpart by running two subcontracted jobs
 * in turn: a body update, then a media download. BookSubContractors locks the local match item,
 * waits until its document is retrieved and registers both subcontractors. When the body job
 * completes, its updated document is handed to the downloader. After base.DoWorkInternal returns,
 * the updated document is committed, the match is released and files the new document no longer
 * references are deleted. The match lock, its PropertyChanged subscription and a wait handle are
 * shared state torn down by ReleaseMatch, ReleaseSubContractors and Clear.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Publishing;
using Renmevik.Model.LocalPresenter;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Library.Base;

namespace Renmevik.Library.Synchronization.LocalDocumentToUpdate
{
	public class LocalDocumentToUpdateSyncJob : SynchronizationJobContractor
	{
		public LocalDocumentToUpdateSyncJob(DCPReference localReference, DCPReference remoteReference, IPresenterContext localPresenterContext, ISessionContext remoteSessionContext)
		{
			m_localReference = localReference;
			m_remoteReference = remoteReference;
			m_localPresenterContext = localPresenterContext;
			m_remoteSessionContext = remoteSessionContext;
			State = BackgroundWorkerState.Pending;
		}

		public override SynchronizationJobType JobType => SynchronizationJobType.LocalDocumentToUpdate;

		public override long LocalId => m_localReference.MatchId;

		public override DCPReference LocalReference => m_localReference;

		public override long RemoteId => m_remoteReference.MatchId;

		public override DCPReference RemoteReference => m_remoteReference;

		protected override void DoWorkInternal()
		{
			LogHelper.LogInfo(Logger, string.Format("Executing LocalDocumentToUpdateSyncJob - Local reference is {0}, remote counterpart reference is {1}", m_localReference.MatchId, m_remoteReference.MatchId));
			base.DoWorkInternal();
			CommitDocument();

			CheckUserRequest();
			EraseUnreferencedMedias();
			CheckUserRequest();
		}

		/// <summary>
		/// Clear drops the wait handle and releases the match without rollback before the base
		/// clears the rest. ReleaseMatch returns early on a null match, so calling it again after
		/// ReleaseSubContractors has no effect.
		/// </summary>
		public override void Clear(bool nuke)
		{
			if (m_documentRetrievedWaitHandle != null)
			{
				m_documentRetrievedWaitHandle.Close();
				m_documentRetrievedWaitHandle.Dispose();
				m_documentRetrievedWaitHandle = null;
			}
			ReleaseMatch(false);
			base.Clear(nuke);
		}

		protected override void BookSubContractors()
		{
			// Releasing first means a rebooking starts with no lock, subscription or wait handle
			// left from an earlier booking.
			ReleaseSubContractors();

			LoadLocalDocument();

			m_documentBodyUpdater = new DocumentBodyUpdater(m_remoteReference, m_localReference.MatchId, m_localPresenterContext.LibrarySession, m_remoteSessionContext.SessionManager);
			AddSubContractor(m_documentBodyUpdater);

			m_documentMediaDownloader = new DocumentMediaDownloader(m_localPresenterContext.MediaManager);
			// The downloader is marked as the last job of the chain.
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
			ReleaseMatch(false);
			m_documentBodyUpdater = null;
			m_documentMediaDownloader = null;
		}

		protected override void OnSubcontractedJobCompleted(IBackgroundWorker job)
		{
			if (job == m_documentBodyUpdater)
			{
				// This is the only place the downloader receives its document. A body job that
				// completed without an updated document leaves it null, and QueueTransferJobs then
				// throws.
				m_documentMediaDownloader.Document = m_documentBodyUpdater.UpdatedDocument;
			}
			base.OnSubcontractedJobCompleted(job);
		}

		/// <summary>
		/// Returns true or throws. Every failure, including the lock and deletion exceptions, is
		/// rethrown wrapped as "unable to load match".
		/// </summary>
		private bool LoadLocalDocument()
		{
			try
			{
				LogHelper.LogInfo(Logger, "LocalDocumentToUpdateSyncJob - loading match");
				if (m_match == null)
				{
					// The match is looked up and locked only on the first call. A lock held
					// elsewhere aborts with LocalDocumentIsLocked. m_ismyLock ensures ReleaseMatch
					// releases only a lock this job took.
					m_match = (m_localPresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindOrCreatePresenterItem(m_localReference) as PIMatch);
					if (m_match.IsLocked)
					{
						throw new SynchronizationException(SynchronizationExceptionCode.LocalDocumentIsLocked);
					}
					else
					{
						m_match.AquireLock();
						m_ismyLock = true;
					}

					m_match.PropertyChanged += OnMatchPropertyChanged;
				}

				if ((m_match != null) && (m_match.State == PresenterItemStateEnum.Deleted))
				{
					LogHelper.LogWarning(Logger, "LocalDocumentToUpdateSyncJob - match state has state 'Deleted'");
					throw new SynchronizationException(SynchronizationExceptionCode.LocalDocumentHasBeenDeleted, null);
				}

				if (m_documentRetrievedWaitHandle == null)
				{
					// The handle starts signalled if the match is already retrieved, so WaitOne
					// returns at once. Manual reset keeps it signalled once set.
					m_documentRetrievedWaitHandle = new EventWaitHandle(m_match.IsRetrieved, EventResetMode.ManualReset);
				}

				m_document = m_match.Match;
				if (m_document == null)
				{
					// Blocks until OnMatchPropertyChanged sets the handle. Match is then read
					// again.
					m_documentRetrievedWaitHandle.WaitOne();
				}
				m_document = m_match.Match;
				LogHelper.LogInfo(Logger, string.Format("LocalDocumentToUpdateSyncJob - Local reference is {0}, remote counterpart reference is {1}", m_document.Id, m_document.RemoteDBId));

				// JobStatus links the match to this job until ReleaseMatch clears it.
				SynchronizationJobStatus synchronizationJobStatus = new SynchronizationJobStatus();
				synchronizationJobStatus.Job = this;
				m_match.JobStatus = synchronizationJobStatus;
			}
			catch (Exception ex)
			{
				Exception ex2 = new Exception("LocalDocumentToUpdateSyncJob - unable to load match", ex);
				LogHelper.LogException(Logger, ex2);
				throw ex2;
			}
			return true;
		}

		private void OnMatchPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Any IsRetrieved notification sets the handle, whatever its new value. A switch to
			// Deleted cancels the job instead.
			if (BindableObject.IsProperty(sender, e, nameof(PIMatch.IsRetrieved)))
			{
				if (m_documentRetrievedWaitHandle != null)
				{
					m_documentRetrievedWaitHandle.Set();
					return;
				}
			}
			else if (BindableObject.IsProperty(sender, e, nameof(PIMatch.State)) && (m_match != null) && (m_match.State == PresenterItemStateEnum.Deleted))
			{
				LogHelper.LogWarning(Logger, "LocalDocumentToUpdateSyncJob - match state has switched to 'Deleted' --> Cancel job");
				Cancel();
			}
		}

		private void CommitDocument()
		{
			try
			{
				LogHelper.LogInfo(Logger, "LocalDocumentToUpdateSyncJob - committing document");

				// The updated document is written to the path derived from itself.
				// ResetMatch(false) then makes the match drop its cached document.
				m_localPresenterContext.LibrarySession.Commit(m_documentBodyUpdater.UpdatedDocument, m_localPresenterContext.LibrarySession.SerializationFilePathFromDocument(m_documentBodyUpdater.UpdatedDocument));
				m_match.ResetMatch(false);

				var voidDocument = m_match.Match;

				// The lock is released right after the commit, before media cleanup, so other
				// users can take the match.
				ReleaseMatch(false);
			}
			catch (Exception ex)
			{
				Exception ex2 = new Exception("LocalDocumentToUpdateSyncJob - Failed committing document", ex);
				LogHelper.LogException(Logger, ex2);
				throw ex2;
			}
		}

		/// <summary>
		/// Only a rollback calls ResetMatch(true), and every caller here passes false. Failures are
		/// wrapped and rethrown.
		/// </summary>
		private void ReleaseMatch(bool rollback)
		{
			try
			{
				if (m_match == null)
				{
					return;
				}
				if (rollback)
				{
					m_match.ResetMatch(true);
				}
				if (m_ismyLock)
				{
					m_match.ReleaseLock();
					m_ismyLock = false;
				}
				m_match.PropertyChanged -= OnMatchPropertyChanged;
				m_match.JobStatus = null;
				m_match = null;
			}
			catch (Exception ex)
			{
				Exception ex2 = new Exception("LocalDocumentToUpdateSyncJob - Failed releasing document", ex);
				LogHelper.LogException(Logger, ex2);
				throw ex2;
			}
		}

		private void EraseUnreferencedMedias()
		{
			try
			{
				// Names are collected from the updated document, but the folder comes from
				// m_document, the local document loaded before the update.
				MediaListerVisitor mediaListerVisitor = new MediaListerVisitor(m_localPresenterContext.MediaManager);
				(m_documentBodyUpdater.UpdatedDocument as Document).Accept(mediaListerVisitor);

				string destinationFolder = (m_document as Document).MediaRootDir;
				// A relative MediaRootDir is resolved through the media manager before files are
				// listed.
				if (!Path.IsPathRooted(destinationFolder))
				{
					destinationFolder = m_localPresenterContext.MediaManager.GetFullPath(destinationFolder);
				}

				// delete document media not referenced in synchronized document
				foreach (string mediaPath in Directory.EnumerateFiles(destinationFolder))
				{
					string fileName = Path.GetFileName(mediaPath);
					// Only file names are compared. For example, a file ending in a.png is deleted
					// unless "a.png" is in MediaList.
					if (!mediaListerVisitor.MediaList.Contains(fileName))
					{
						File.Delete(mediaPath);
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are logged but not rethrown, so a cleanup failure does not fail the job
				// after the commit.
				Exception ex2 = new Exception("LocalDocumentToUpdateSyncJob - Failed to erase unreferenced media", ex);
				LogHelper.LogException(Logger, ex2);
			}
		}

		private PIMatch m_match;
		private IDocument m_document;
		private DCPReference m_remoteReference;
		private DCPReference m_localReference;
		private IPresenterContext m_localPresenterContext;
		private ISessionContext m_remoteSessionContext;
		private DocumentBodyUpdater m_documentBodyUpdater;
		private DocumentMediaDownloader m_documentMediaDownloader;
		private bool m_ismyLock = false;
		private EventWaitHandle m_documentRetrievedWaitHandle;
	}
}
