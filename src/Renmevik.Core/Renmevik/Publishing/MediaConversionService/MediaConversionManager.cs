using System;
using System.Collections.Generic;
using Renmevik.Component.Media;

namespace Renmevik.Publishing.MediaConversionService
{
	/// <summary>
	/// Implementation of IMediaConversionManager interface. Singelton class
	/// </summary>
    public class MediaConversionManager : IMediaConversionManager
    {
        public MediaConversionManager()
        {
        }

		/// <summary>
		/// Return the singleton instance
		/// </summary>
        public static IMediaConversionManager Instance
        {
            get
            {
                // The instance is created on first access. The constructor is public, so instances
                // built directly are separate, each with its own job table.
                if (m_singleton == null)
                {
                    m_singleton = new MediaConversionManager();
                }
                return m_singleton;
            }
        }

		/// <summary>
		/// VideoComponentFactory setter
		/// </summary>
        public IVideoComponentFactory VideoComponentFactory
        {
            set
            {
                // This must be set before any job is created, because every converter comes from
                // this factory.
                m_videoComponentFactory = value;
            }
        }

		#region IMediaConversionManager Interface Implementation

		/// <summary>
		/// Create a new job in no session
		/// </summary>
		/// <param name="mediaType"></param>
		/// <returns></returns>
        public IMediaConversionJob CreateJob(MediaType mediaType)
        {
            // Guid.Empty means "no session". Such jobs cannot be listed through GetJobsInSession,
            // which rejects the empty id.
            return CreateJobInSession(Guid.Empty, mediaType);
        }

		/// <summary>
		/// Gets a job with the specified identifier
		/// </summary>
		/// <param name="identifier"></param>
		/// <returns></returns>
		public IMediaConversionJob GetJob(Guid identifier)
        {
            // Monitor locks are reentrant, so RemoveJob and RemoveJobsOfSession can call back in
            // here while already holding this lock.
            lock (m_conversionJobLock)
            {
                // Do not allow an empty guid
                if (identifier == Guid.Empty)
                {
                    throw new ArgumentException("Invalid identifier (empty)");
                }

                if (!m_mediaConversionJobs.ContainsKey(identifier))
                {
                    return null;
                }
                return m_mediaConversionJobs[identifier];
            }
        }

		/// <summary>
		/// Removes the job with the specified id
		/// </summary>
		/// <param name="identifier"></param>
		public void RemoveJob(Guid identifier)
        {
            lock (m_conversionJobLock)
            {
                IMediaConversionJob job = GetJob(identifier);
                if (job == null)
                {
                    // Nothing to do
                    return;
                }

                // The manager owns its jobs. The job, and through it its converter, is disposed
                // before it leaves the table.
                job.Dispose();

                m_mediaConversionJobs.Remove(identifier);
            }
        }

		/// <summary>
		/// Create a job within a specific session
		/// </summary>
		/// <param name="sessionId"></param>
		/// <param name="mediaType"></param>
		/// <returns></returns>
        public IMediaConversionJob CreateJobInSession(Guid sessionId, MediaType mediaType)
        {
            IMediaConversionJob newJob = null;
            // Any other media type leaves newJob null, and reading newJob.Id below then throws
            // NullReferenceException.
            switch (mediaType)
            {
                case MediaType.Video:
                    newJob = new VideoConversionJob(m_videoComponentFactory.CreateVideoConverter(), sessionId);
                    break;
                case MediaType.Image:
                    newJob = new ImageConversionJob(m_videoComponentFactory.CreateImageConverter(), sessionId);
                    break;
                case MediaType.Audio:
                    newJob = new AudioConversionJob(m_videoComponentFactory.CreateAudioConverter(), sessionId);
                    break;
                default:
                    break;
            }
            // Add to the job collection
            lock (m_conversionJobLock)
            {
                m_mediaConversionJobs.Add(newJob.Id, newJob);
            }
            return newJob;
        }

		/// <summary>
		/// Gets all jobs in a session
		/// </summary>
		/// <param name="sessionId"></param>
		/// <returns></returns>
		public IConversionJobSession GetJobsInSession(Guid sessionId)
        {
            lock (m_conversionJobLock)
            {
                // Do not allow an empty guid
                if (sessionId == Guid.Empty)
                {
                    throw new ArgumentException("Invalid identifier (empty)");
                }

                // The result is a new list filled at call time. Jobs added or removed later do not
                // change it.
                ConversionJobSession session = new ConversionJobSession();
                foreach (KeyValuePair<Guid, IMediaConversionJob> pair in m_mediaConversionJobs)
                {
                    if (pair.Value != null && pair.Value.SessionId == sessionId)
                    {
                        session.Add(pair.Value);
                    }
                }
                return session;
            }
        }

		/// <summary>
		/// Remove all jobs of the specified session
		/// </summary>
		/// <param name="sessionIdentifier"></param>
		public void RemoveJobsOfSession(Guid sessionIdentifier)
        {
            lock (m_conversionJobLock)
            {
                // The loop runs over that separate list, so RemoveJob can change the dictionary
                // without breaking this enumeration.
                IConversionJobSession session = GetJobsInSession(sessionIdentifier);
                foreach (IMediaConversionJob job in session)
                {
                    RemoveJob(job.Id);
                }
            }
        }
		#endregion

		/// <summary>
		/// Instance pointer
		/// </summary>
		private static MediaConversionManager m_singleton;
		/// <summary>
		/// Video component factory to call in order to get the actual converter implementation
		/// </summary>
		private IVideoComponentFactory m_videoComponentFactory;
		/// <summary>
		/// Locker object for critical sections
		/// </summary>
		private object m_conversionJobLock = new object();
		/// <summary>
		/// Stores a collection of jobs they key is jobs id
		/// </summary>
		private Dictionary<Guid, IMediaConversionJob> m_mediaConversionJobs = new Dictionary<Guid, IMediaConversionJob>();
	}
}
