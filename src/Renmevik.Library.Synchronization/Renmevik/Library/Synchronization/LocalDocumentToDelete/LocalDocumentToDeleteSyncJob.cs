/*
 * Deletes a local document's match. The constructor looks up or creates the PIMatch for the local
 * reference in the global presenter cache. DoWorkInternal refuses to work on a match that is
 * already locked; otherwise it takes the lock, records that it owns it, and deletes the match.
 * Clear releases the lock only if this job took it, detaches the job status, and drops the match.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.Model.LocalPresenter;
using Renmevik.Model.Presenter;

namespace Renmevik.Library.Synchronization.LocalDocumentToDelete
{
	public class LocalDocumentToDeleteSyncJob : PublishingJobImp, ISynchronizationJob
	{
		private IPresenterContext m_localPresenterContext;
		private DCPReference m_localReference;
		private PIMatch m_match;
		private bool m_ismyLock;

		public LocalDocumentToDeleteSyncJob(DCPReference localReference, IPresenterContext localPresenterContext)
		{
			m_localReference = localReference;
			m_localPresenterContext = localPresenterContext;

			LoadMatch();

			//Init  the job state
			State = BackgroundWorkerState.Pending;
		}

		public SynchronizationJobType JobType
		{
			get { return SynchronizationJobType.LocalDocumentToDelete; }
		}

		public virtual long LocalId
		{
			get { return m_localReference.MatchId; }
		}

		/// <summary>
		/// Always -1, and RemoteReference below is a new default DCPReference, because this job has
		/// no remote counterpart.
		/// </summary>
		public virtual long RemoteId
		{
			get { return -1L; }
		}

		public virtual DCPReference LocalReference
		{
			get { return m_localReference; }
		}

		public virtual DCPReference RemoteReference
		{
			get { return new DCPReference(); }
		}

		#region Publishing job implementation

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		protected override void DoWorkInternal()
		{
			LogInfo(string.Format("Executing LocalDocumentToDeleteSyncJob -  Document  localId: {0}, remoteId: {1}", m_match.Id, m_match.RemoteDBId));
			// A lock held elsewhere makes the job fail with LocalDocumentIsLocked instead of
			// waiting for the lock.
			if (m_match.IsLocked)
			{
				throw new SynchronizationException(SynchronizationExceptionCode.LocalDocumentIsLocked);
			}
			m_match.AquireLock();
			// Setting this flag marks the lock as owned by this job, so ReleaseMatch releases it;
			// a lock held by anyone else is never released here.
			m_ismyLock = true;
			m_match.DeleteMatch();
		}

		public override void Clear(bool nuke)
		{
			ReleaseMatch();
			base.Clear(nuke);
		}
		#endregion

		#region Private methods

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private bool LoadMatch()
		{
			try
			{
				LogHelper.LogInfo(Logger, "LocalDocumentToDeleteSyncJob: loading match");
				if (m_match == null)
				{
					// The lookup runs only while m_match is null, so calling this again keeps the
					// match that was already loaded.
					m_match = m_localPresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindOrCreatePresenterItem(m_localReference) as PIMatch;
				}

			}
			catch (Exception ex)
			{
				var exception = new Exception("LocalDocumentToDeleteSyncJob: unable to load match", ex);
				// The failure is logged and not rethrown, so the constructor goes on with m_match
				// still null. The method returns true in every case.
				LogHelper.LogException(Logger, exception);
			}

			return true;
		}

		private void ReleaseMatch()
		{
			// Returning early makes repeated Clear calls harmless once the match has been dropped.
			if (m_match == null)
			{
				return;
			}

			if (m_ismyLock)
			{
				m_match.ReleaseLock();
				m_ismyLock = false;
			}

			m_match.JobStatus = null;
			m_match = null;
		}
		#endregion
	}
}
