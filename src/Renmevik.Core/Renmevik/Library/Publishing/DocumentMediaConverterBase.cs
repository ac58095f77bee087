using System;
using System.Collections.Generic;
using System.IO;

using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing.Resources;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Session;
using Renmevik.Publishing.MediaConversionService;

namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// Converts the media of a document in one session of a conversion manager: the derived class
	/// queues the conversion jobs (QueueConversionJobs) and subscribes this job to them, the jobs
	/// run one after the other, then the derived class points the document at the converted files
	/// (RemapMediaPaths). Unless the job is the end of the chain, the converted files are deleted
	/// when it is cleared after the chain has used them.
	/// </summary>
	public abstract class DocumentMediaConverterBase : PublishingJobImp, IDocumentMediaConverter
	{
		protected Document m_sourceDocument;
		protected IMediaManager m_mediaManager;
		protected IMediaConversionManager m_mediaConversionManager;
		protected Guid m_conversionJobSessionId = Guid.NewGuid();
		protected EncodingProfiles m_encodingProfiles;
		protected ThumbnailSettings m_thumbnailSettings;

		/// <summary>
		/// Without a conversion manager, the application's one is used.
		/// </summary>
		public DocumentMediaConverterBase(IMediaManager mediaManager, IMediaConversionManager mediaConversionManager)
		{
			m_mediaManager = mediaManager;
			m_mediaConversionManager = mediaConversionManager ?? MediaConversionManager.Instance;
			Name = LibraryPublishingStrings.IDS_JOBNAME_MEDIACONV;
			Description = Name;
		}

		#region IDocumentMediaConverter Members
		public bool ConvertThumbnails { get; set; }

		public bool ConvertVideos { get; set; }

		public EncodingProfiles EncodingProfiles
		{
			set { m_encodingProfiles = value; }
		}

		public ThumbnailSettings ThumbnailSettings
		{
			set { m_thumbnailSettings = value; }
		}

		public string DestinationFolder { get; set; }
		#endregion

		/// <summary>
		/// When set, the profile videos are converted with, instead of the library's one.
		/// </summary>
		public IVideoAudioEncodingProfile VideoAudioEncodingProfile { get; set; }

		/// <summary>
		/// Share of the session's conversion jobs that have completed.
		/// </summary>
		public override double Progress
		{
			get
			{
				if (State == BackgroundWorkerState.Completed)
					return 1.0;

				IConversionJobSession jobs = m_mediaConversionManager.GetJobsInSession(m_conversionJobSessionId);
				if (jobs.Count == 0)
					return 0.0;

				int completed = 0;
				foreach (IMediaConversionJob job in jobs)
				{
					if (job.State == ConversionJobState.Completed)
						completed++;
				}
				return (double)completed / jobs.Count;
			}
		}

		/// <summary>
		/// Creates the session's conversion jobs and subscribes to their events.
		/// </summary>
		protected abstract void QueueConversionJobs();

		/// <summary>
		/// Points the media references at the converted files, once every conversion has completed.
		/// </summary>
		protected abstract void RemapMediaPaths();

		protected override void DoWorkInternal()
		{
			QueueConversionJobs();
			CheckUserRequest();

			foreach (IMediaConversionJob job in new List<IMediaConversionJob>(m_mediaConversionManager.GetJobsInSession(m_conversionJobSessionId)))
			{
				ResetAsyncCallResponse();
				job.Resume();
				// Returns when the job completes, throws its error when it fails
				WaitAsyncCallResponse(true);
				CheckUserRequest();
			}

			RemapMediaPaths();
		}

		/// <summary>
		/// Keeps the converted files for the jobs that follow in the chain.
		/// </summary>
		protected override void ConcludeWork()
		{
			base.Clear(false);
			State = BackgroundWorkerState.Completed;
			NotifyBackgroundWorkCompleted();
		}

		public override void Clear(bool nuke)
		{
			base.Clear(nuke);
			if (!IsEndOfChain || nuke)
			{
				ClearFiles();
			}
			m_mediaConversionManager.RemoveJobsOfSession(m_conversionJobSessionId);
		}

		/// <summary>
		/// Deletes the files the session's jobs have written.
		/// </summary>
		public virtual void ClearFiles()
		{
			foreach (IMediaConversionJob job in m_mediaConversionManager.GetJobsInSession(m_conversionJobSessionId))
			{
				if (job.Target != null && File.Exists(job.Target.LocalPath))
				{
					LogInfo(string.Format("DocumentMediaConverter: deleting converted file {0}", job.Target.LocalPath));
					File.Delete(job.Target.LocalPath);
				}
			}
		}

		#region Conversion job events
		protected virtual void OnConversionJobModified(IMediaConversionJob job, string propertyName)
		{
			if (propertyName == "Progress" || propertyName == "State")
				NotifyBackgroundWorkModified("Progress");
		}

		protected virtual void OnConversionJobFailed(IMediaConversionJob job)
		{
			Error = job.Error ?? new Exception(string.Format("DocumentMediaConverter: conversion of {0} has failed", job.Source));
			AcknowledgeAsyncCallResponse();
		}

		protected virtual void OnConversionJobCompleted(IMediaConversionJob job)
		{
			AcknowledgeAsyncCallResponse();
		}
		#endregion
	}
}
