/*
 * Keeps a lock-guarded dictionary of generation jobs keyed by job id and builds thumbnail jobs on
 * request, all sharing one lazily created image creator. CreateJob and CreateJobInSession make the
 * image creator from the video component factory on first need and pass it to each new job.
 * RemoveJob disposes and drops it once the dictionary becomes empty, so the next creation builds a
 * fresh one. Session queries filter the dictionary by each job's SessionId into a new
 * MediaGenerationJobSession, and a static Instance property lazily creates one shared manager.
 */
using System;
using System.Collections.Generic;
using Renmevik.Component.ReporterLib;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;
using Renmevik.Model.Session;
using IMediaManager = Renmevik.Model.Session.IMediaManager;

namespace Renmevik.Publishing.MediaGenerationService
{
	public class MediaGenerationManager
		:IMediaGenerationManager
	{

		IImageCreator m_imageCreator;
		/// <summary>
		/// Defaults to a VideoComponentFactory; setting it to null makes the next image creator
		/// instantiation throw InvalidOperationException.
		/// </summary>
		IVideoComponentFactory m_videoComponentFactory = new VideoComponentFactory();
		IMediaManager m_mediaManager;

		/// <summary>
		/// Every job created here, keyed by its Id; every read and write of it happens under
		/// m_mediaGenerationJobLock.
		/// </summary>
		Dictionary<Guid, IMediaGenerationJob> m_mediaGenerationJobs = new Dictionary<Guid, IMediaGenerationJob>();
		object m_mediaGenerationJobLock = new object();



		public MediaGenerationManager()
		{
		}

		#region IMediaGenerationManager implementation

		public IMediaGenerationJob GetJob(Guid identifier)
		{
			lock (m_mediaGenerationJobLock)
			{
				if (identifier == Guid.Empty)
				{
					throw new System.ArgumentException("Invalid identifier (empty)");
				}
				if (!m_mediaGenerationJobs.ContainsKey(identifier))
				{
					return null;
				}

				return m_mediaGenerationJobs[identifier];
			}
		}

		public void RemoveJob(Guid identifier)
		{
			lock (m_mediaGenerationJobLock)
			{
				// GetJob re-enters the same lock, which Monitor allows on the owning thread; an
				// unknown id returns quietly, while an empty id throws from GetJob.
				if (GetJob(identifier) == null)
				{
					return;
				}
				if (m_mediaGenerationJobs[identifier].IsRunning)
				{
					throw new InvalidOperationException("Cannot remove job while it is running");
				}

				m_mediaGenerationJobs.Remove(identifier);

				// After the last job is removed the shared image creator is disposed, so a later
				// CreateJob builds a new one.
				ConditionalImageCreatorDispose();
			}
		}

		public IMediaGenerationJob CreateJob(MediaGenerationType type)
		{
			// A standalone job gets Guid.Empty as its session id, a value GetJobsInSession
			// rejects, so such jobs can only be reached by their own Id.
			return this.CreateJobInSession(Guid.Empty, type);
		}

		public IMediaGenerationJob CreateJobInSession(Guid sessionId, MediaGenerationType type)
		{
			IMediaGenerationJob newJob = null;

			lock (m_mediaGenerationJobLock)
			{
				switch (type)
				{
					case MediaGenerationType.Thumbnail:

						// Created before the job so it can be passed to the constructor; every
						// thumbnail job receives this same instance.
						ConditionalImageCreatorInstantiate();
						newJob = new ThumbnailGeneratorJob(sessionId, m_imageCreator);
						newJob.Logger = this.Logger;
						break;
					default:
						// Only Thumbnail and its alias ThumbnailCreation are handled; DrawingImage
						// reaches this branch and throws.
						throw new NotSupportedException(string.Format("Job of type {0} is not supported yet", type));
				}

				// Dictionary.Add throws if a job with the same Id is already stored.
				m_mediaGenerationJobs.Add(newJob.Id, newJob);
			}

			return newJob;
		}

		public IMediaGenerationJobSession GetJobsInSession(Guid sessionId)
		{
			lock (m_mediaGenerationJobLock)
			{
				if (sessionId == Guid.Empty)
				{
					throw new System.ArgumentException("Invalid identifier (empty)");
				}

				// A new list is built on each call, so later additions or removals in the manager
				// do not change it.
				MediaGenerationJobSession jobsInSession = new MediaGenerationJobSession();

				foreach (KeyValuePair<Guid,IMediaGenerationJob> keyVal in m_mediaGenerationJobs)
				{
					if (keyVal.Value.SessionId == sessionId)
					{
						jobsInSession.Add(keyVal.Value);
					}
				}

				return jobsInSession;
			}
		}

		public void RemoveJobsOfSession(Guid sessionIdentifier)
		{
			// Loops over the list returned by GetJobsInSession, so removing from the dictionary
			// inside the loop is allowed; a running job makes RemoveJob throw and ends the loop,
			// leaving the jobs after it in place.
			foreach (var job in GetJobsInSession(sessionIdentifier))
			{
				RemoveJob(job.Id);
			}
		}

		static MediaGenerationManager m_singleton;
		/// <summary>
		/// Gets the singleton.
		/// </summary>
		/// <value>The singleton.</value>
		public static IMediaGenerationManager Instance
		{
			get
			{
				// The first access creates a manager with the default factory and no logger.
				if (m_singleton == null)
				{
					m_singleton = new MediaGenerationManager();
				}

				return m_singleton;
			}
		}

		public IComponentLogger Logger
		{
			get;
			set;
		}

		/// <summary>
		/// The factory is read only when no image creator exists yet, so replacing it does not
		/// affect a creator already in use.
		/// </summary>
		public IVideoComponentFactory VideoComponentFactory { set { m_videoComponentFactory = value; } }
		public IMediaManager MediaManager { set { m_mediaManager = value; } }

		#endregion

		void ConditionalImageCreatorInstantiate()
		{
			if (m_imageCreator == null)
			{
				if (m_videoComponentFactory == null)
				{
					throw new System.InvalidOperationException("Please configure videocomponent factory");
				}
				LogHelper.LogInfo(Logger, "MediaGenerationManager: Instantiating IImageCreator");
				m_imageCreator = m_videoComponentFactory.CreateImageCreator();
			}
		}

		void ConditionalImageCreatorDispose()
		{
			// Runs inside RemoveJob's lock, so the count check and the disposal cannot interleave
			// with CreateJobInSession.
			if ((m_imageCreator != null) && (m_mediaGenerationJobs.Count == 0))
			{
				LogHelper.LogInfo(Logger, "MediaGenerationManager: Disposing IImageCreator");

				m_imageCreator.Dispose();
				m_imageCreator = null;
			}
		}

	}
}
