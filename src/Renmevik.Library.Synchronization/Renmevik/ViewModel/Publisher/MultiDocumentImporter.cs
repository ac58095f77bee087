/*
 * Imports several documents as one background job by booking a DocumentImporter per source
 * reference and running them in turn. Before each importer starts, a temporary match is created
 * from the presenter item factory and the job waits until its document has been retrieved, then
 * passes that document and the match's media manager to the importer. When an importer completes,
 * the match is stored in the global cache and database, added to Documents and, if a destination
 * collection is set, reported to the synchronization scheduler. The job reports Ready only once a
 * session manager with a non-empty security token and a source list are both present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Renmevik.Common;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.Model.LocalPresenter;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Session;
using Renmevik.Model.SessionCommon;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Synchronization;

namespace Renmevik.ViewModel.Publisher
{
	public class MultiDocumentImporter : PublishingJobContractor
	{
		private IPresenterItemFactory m_presenterItemFactory;
		private Renmevik.Model.LocalPresenter.PIMatch m_currentMatch;
		private List<IPresenterItemMatch> m_documents = new List<IPresenterItemMatch>();
		
		public MultiDocumentImporter(IPresenterItemFactory presenterItemFactory)
		{
			m_presenterItemFactory = Guard.ArgumentNull(	"PresenterItemFactory", presenterItemFactory);

			// -1 means no destination collection; CommitCurrentMatch skips the scheduler
			// notification for it.
			DestinationCollection = -1;			
		}
        #region IPublishingJobContractor Membres

        private List<DCPReference>	m_sourceReferences;
		public DCPReference[]	Sources
		{
			get 
			{ 
				return m_sourceReferences.ToArray(); 
			}

			set 
			{ 
				if (value == null)
				{
					// Clearing the sources releases booked importers and leaves the job Undefined,
					// since there is nothing left to import.
					ReleaseSubContractors();
					
					m_sourceReferences = null;
					State = BackgroundWorkerState.Undefined;
				}
				else
				{
					m_sourceReferences = new List<DCPReference>(value);
					TryPrepare();
				}
			}
		}
		public long DestinationCollection{get;set;}

		private ISessionManager	m_sessionManager;
		public ISessionManager SessionManager
		{
			get 
			{ 
				return m_sessionManager; 
			}

			set
			{
				// Only importers not yet running receive the new session manager; ones already in
				// progress keep the one they started with.
				foreach(IPublishingJob job in m_subcontractors)
				{
					if(!job.IsAlive)
						(job as DocumentImporter).SessionManager = value;
				}
					
				m_sessionManager = value;
				TryPrepare();  	
			}
		}

		private IMediaManager m_mediaManager;
		public IMediaManager MediaManager
		{
			set
			{
				//only allow to modify jobs if we are not doing it yet
				if (IsAlive)
					throw new InvalidOperationException("Cannot modify job properties in current state: " + State);

				m_mediaManager = value;
				TryPrepare();  
			}
			protected get 
			{ 
				return m_mediaManager; 
			}
		}
		public override void Clear(bool nuke)
		{
			// The pending match is dropped first; with nuke set it is also deleted from the
			// database.
			DiscardCurrentMatch(nuke);
			base.Clear (nuke);

		}
		protected override void BookSubContractors()
		{
			// One importer per source, in source order, each sharing this job's logger, media
			// manager and session manager.
			foreach(DCPReference source in m_sourceReferences)
			{
				DocumentImporter importer = new DocumentImporter();
				importer.Source = source;
				importer.Logger = this.Logger;
				importer.MediaManager = this.MediaManager;
				importer.SessionManager = SessionManager;
				AddSubContractor(importer);
			}
		}

		/// <summary>
		/// Recomputes readiness after any input changes, but never while the job runs, so a running
		/// job's state is not overwritten.
		/// </summary>
		protected void TryPrepare()
		{
			//we cannot set properties while the job is executing in background
			if (IsAlive)
				return;

			if (m_sessionManager != null && 
				!string.IsNullOrEmpty(m_sessionManager.SecurityToken) && 
				m_sourceReferences != null)
			{
				State = BackgroundWorkerState.Ready;
			}
			else
			{
				State = BackgroundWorkerState.Undefined;
			}
		}

		private void ConfigureNextJob()
		{
			DocumentImporter importer = GetNextJobToConfigure() as DocumentImporter;
			if(importer == null)
				return;

			// A match left over from an earlier attempt is reused instead of creating another.
			if(m_currentMatch == null)
			{
				m_currentMatch = m_presenterItemFactory.CreateTempMatch(true, DateTime.Now, DestinationCollection) as Renmevik.Model.LocalPresenter.PIMatch;
				m_currentMatch.Name = "download";
				m_currentMatch.PropertyChanged += OnCurrentMatchPropertyChanged;
			}
			IDocument doc = m_currentMatch.Match;
			// If the document is not there yet, block until OnCurrentMatchPropertyChanged
			// acknowledges the response on an IsRetrieved change; the match is then read again.
			if(doc == null)
				WaitAsyncCallResponse(true);

			doc = m_currentMatch.Match;
			// The handler is only needed for this wait, so it is removed before the importer runs.
			m_currentMatch.PropertyChanged -= OnCurrentMatchPropertyChanged;

			importer.Document = doc as Document;
			importer.MediaManager = m_currentMatch.PresenterContext.MediaManager;
		}
		private void CommitCurrentMatch(string webUrl)
		{
            // Order matters: the match is cached and built from the downloaded document before its
            // URL and local-media flag are written to the database.
            m_currentMatch.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.AddPresenterItem(m_currentMatch, false);
			m_currentMatch.CreateFromDownloadedDocument(m_currentMatch.Match);
			
            m_currentMatch.WebUrl = webUrl;

            m_currentMatch.MediaAreLocal = true;
            m_currentMatch.UpdateDB(PresenterItemPropertyEnum.MediaLocal);

			m_documents.Add(m_currentMatch);
			if (DestinationCollection != -1)
			{
				SynchronizationScheduler.Instance.DocumentCreated(m_currentMatch);
			}

			// Passing false keeps the committed row in the database while releasing the reference
			// for the next importer.
			DiscardCurrentMatch(false);
		}

		
		private void DiscardCurrentMatch(bool deletefromDB)
		{
			try 
			{
				if(m_currentMatch == null)
					return;

				m_currentMatch.PropertyChanged -= OnCurrentMatchPropertyChanged;
				if(deletefromDB)
					m_currentMatch.DeleteMatch();
			
				m_currentMatch = null;
			}
			catch (Exception e)
			{
				// Failures while unhooking or deleting are logged, not rethrown, so clearing and
				// committing can go on.
				LogHelper.LogException(Logger, "Failed committing downloaded document", e);
			}
		}

		private IPublishingJob GetNextJobToConfigure()
		{
			// Returns the first importer that is neither Completed nor Canceled, which is the one
			// about to start.
			foreach(IPublishingJob job in m_subcontractors)
			{
				if(job.State != BackgroundWorkerState.Completed && 
					job.State != BackgroundWorkerState.Canceled )
					return job;
			}

			return null;
		}

		public List<IPresenterItemMatch> Documents
		{
			get
			{
				return m_documents;
			}
		}
        #endregion
        protected override bool StartNextJob()
		{
			// Reset before configuring so the wait in ConfigureNextJob starts from a fresh
			// response.
			ResetAsyncCallResponse();
			ConfigureNextJob();
			return base.StartNextJob ();
		}
		private void OnCurrentMatchPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "IsRetrieved"))
			{
				AcknowledgeAsyncCallResponse();
			}
		}
		
		protected override void OnSubcontractedJobCompleted (IBackgroundWorker job)
		{
			IDocumentImporter importer = job as IDocumentImporter;
			// The source URL is only known for IDocumentImporter jobs; otherwise the match is
			// committed with a null URL.
			string webUrl = importer != null ? importer.SourceUrl : null;
			CommitCurrentMatch(webUrl);//kick it to the database now, a standard publisher will mark it as publish, a importer won't
			base.OnSubcontractedJobCompleted (job);
		}

	}
}
