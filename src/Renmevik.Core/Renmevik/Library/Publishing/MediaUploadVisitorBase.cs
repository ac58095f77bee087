using System;
using System.IO;

using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;

namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// Visitor that creates, in one session of a transfer manager, an upload job for each media
	/// file the document refers to. Derived classes decide, in VisitXXX, which references are
	/// uploaded.
	/// </summary>
	public abstract class MediaUploadVisitorBase : ILocalVisitor
	{
		public MediaUploadVisitorBase(IBackgroundTransferManager transferManager, IMediaManager mediaManager, Guid sessionId)
		{
			m_transferManager = transferManager;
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
		/// Creates the upload job of a media file; the file keeps its name (and extension) on the
		/// server side. A missing file makes the job's Assign throw a BackgroundTransferException.
		/// </summary>
		protected IBackgroundTransferJob CreateJobFor(string source)
		{
			string localPath = ToLocalPath(source);
			IBackgroundTransferJob job = m_transferManager.CreateJobInSession(m_sessionId);
			job.Assign(localPath, Path.GetFileName(localPath));
			return job;
		}

		protected IBackgroundTransferJob CreateJobFor(Uri source)
		{
			return CreateJobFor(ToPath(source));
		}

		protected bool IsJobScheduledFor(string source)
		{
			string localPath = ToLocalPath(source);
			foreach (IBackgroundTransferJob job in m_transferManager.GetJobsInSession(m_sessionId))
			{
				if (job.Source == localPath)
					return true;
			}
			return false;
		}

		protected bool IsJobScheduledFor(Uri source)
		{
			return IsJobScheduledFor(ToPath(source));
		}

		/// <summary>
		/// Media paths are kept relative to the media root; rooted paths (converted files) are used
		/// as they are.
		/// </summary>
		protected string ToLocalPath(string path)
		{
			if (Path.IsPathRooted(path))
				return path;
			return m_mediaManager.GetFullPath(path);
		}

		/// <summary>
		/// False for media that are already on a server (http or https).
		/// </summary>
		protected bool IsPathLocal(string path)
		{
			if (!Path.IsPathRooted(path))
				path = m_mediaManager.GetFullPath(path);
			return !(path.StartsWith("http:") || path.StartsWith("https:"));
		}

		protected bool IsPathLocal(Uri uri)
		{
			if (!uri.IsAbsoluteUri)
				uri = m_mediaManager.GetAbsoluteUri(uri);
			return IsPathLocal(uri.OriginalString);
		}

		/// <summary>
		/// A file URI gives its local path, any other URI its text.
		/// </summary>
		protected static string ToPath(Uri uri)
		{
			return (uri.IsAbsoluteUri && uri.IsFile) ? uri.LocalPath : uri.OriginalString;
		}

		protected IBackgroundTransferManager m_transferManager;
		protected IMediaManager m_mediaManager;
		protected Guid m_sessionId;
	}
}
