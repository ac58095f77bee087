using System;
using System.IO;

using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Publishing.MediaConversionService;

namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// Visitor that points the media references of a document at the files written by the
	/// completed jobs of one conversion session.
	/// </summary>
	public abstract class ConversionRemapVisitorBase : ILocalVisitor
	{
		public ConversionRemapVisitorBase(IMediaConversionManager conversionManager, IMediaManager mediaManager, Guid sessionId)
		{
			m_conversionManager = conversionManager;
			m_mediaManager = mediaManager;
			m_sessionId = sessionId;
		}

		public IComponentLogger Logger { get; set; }

		#region ILocalVisitor Members
		public abstract void VisitAudioComment(AudioComment comment);
		public abstract void VisitDocument(Document document);
		public abstract void VisitDrawing(Drawing drawing);
		public abstract void VisitFileDescriptionItem(FileDescriptionItem fileDescItem);
		public abstract void VisitMedia(Media media);
		public abstract void VisitScene(Scene scene);
		public abstract void VisitSegment(Segment segment);
		public abstract void VisitDeviceTrackProperty(DeviceTrackProperty dtp);

		public virtual void VisitMarker(Marker marker)
		{
		}

		public virtual void VisitGraphicDataOverlay(GraphicDataOverlay go)
		{
		}
		#endregion

		/// <summary>
		/// False when the path is empty or no completed job converted it; the converted path is
		/// relative to the media root when the file lies under it.
		/// </summary>
		protected bool RemapPath(string path, out string convertedPath)
		{
			convertedPath = null;
			IMediaConversionJob job = FindCompletedJobFor(path);
			if (job == null)
				return false;

			convertedPath = m_mediaManager.GetRelativePath(job.Target.LocalPath);
			return true;
		}

		protected bool RemapPath(Uri path, out Uri convertedPath)
		{
			convertedPath = null;
			string converted;
			if (path == null || !RemapPath(path.IsAbsoluteUri ? path.LocalPath : path.OriginalString, out converted))
				return false;

			convertedPath = new Uri(converted, UriKind.RelativeOrAbsolute);
			return true;
		}

		/// <summary>
		/// As RemapPath, with the properties of the converted video (null for other media).
		/// </summary>
		protected bool RemapPathAndProperties(string path, out string convertedPath, out MediaProperties properties)
		{
			properties = null;
			if (!RemapPath(path, out convertedPath))
				return false;

			IVideoConversionJob videoJob = FindCompletedJobFor(path) as IVideoConversionJob;
			if (videoJob != null)
				properties = videoJob.VideoProperties;
			return true;
		}

		/// <summary>
		/// Bytes the converted files weigh more than their sources, over the completed jobs of the
		/// session (negative when the conversion shrinks the media).
		/// </summary>
		protected long MediaSizeDifferential()
		{
			long differential = 0;
			foreach (IMediaConversionJob job in m_conversionManager.GetJobsInSession(m_sessionId))
			{
				if (job.State != ConversionJobState.Completed)
					continue;
				differential += m_mediaManager.GetFileSizeInBytes(job.Target) - m_mediaManager.GetFileSizeInBytes(job.Source);
			}
			return differential;
		}

		private IMediaConversionJob FindCompletedJobFor(string path)
		{
			if (string.IsNullOrEmpty(path))
				return null;

			string fullPath = Path.IsPathRooted(path) ? path : m_mediaManager.GetFullPath(path);
			foreach (IMediaConversionJob job in m_conversionManager.GetJobsInSession(m_sessionId))
			{
				if (job.State == ConversionJobState.Completed && job.Source.LocalPath == fullPath)
					return job;
			}
			return null;
		}

		protected IMediaConversionManager m_conversionManager;
		protected IMediaManager m_mediaManager;
		protected Guid m_sessionId;
	}
}
