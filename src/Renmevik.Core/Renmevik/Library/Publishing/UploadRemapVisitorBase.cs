using System;
using System.IO;

using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;

namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// Visitor that points the media references of a document at the files uploaded by the jobs
	/// of one upload session: a reference whose file was uploaded becomes the job's target,
	/// relative to the session's root folder (RemapRootDir).
	/// </summary>
	public abstract class UploadRemapVisitorBase : ILocalVisitor
	{
		public UploadRemapVisitorBase(IBackgroundTransferManager transferManager, IMediaManager mediaManager, Guid sessionId)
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
		/// False when the path is empty or no job of the session uploaded it.
		/// </summary>
		protected bool Remap(string source, out string target)
		{
			target = null;
			if (string.IsNullOrEmpty(source))
				return false;

			IBackgroundTransferJob job = FindJobWithSource(Path.IsPathRooted(source) ? source : m_mediaManager.GetFullPath(source));
			if (job == null)
				return false;

			target = job.Target;
			return true;
		}

		protected bool Remap(Uri source, out Uri target)
		{
			target = null;
			string remapped;
			if (source == null || !Remap((source.IsAbsoluteUri && source.IsFile) ? source.LocalPath : source.OriginalString, out remapped))
				return false;

			target = new Uri(remapped, UriKind.RelativeOrAbsolute);
			return true;
		}

		/// <summary>
		/// The root folder the session's files were uploaded to: the one the session was opened
		/// with, also when it has no job (a document without media); null when it is unknown.
		/// </summary>
		protected string RemapRootDir()
		{
			foreach (IBackgroundTransferJob job in m_transferManager.GetJobsInSession(m_sessionId))
			{
				if (job.Credentials != null)
					return job.Credentials.ValidatedRootFolder;
			}
			AmazonS3UploadManager s3 = m_transferManager as AmazonS3UploadManager;
			AmazonS3TransferCredentials credentials = s3 != null ? s3.GetCredentialsFor(m_sessionId) : null;
			return credentials != null ? credentials.ValidatedRootFolder : null;
		}

		private IBackgroundTransferJob FindJobWithSource(string source)
		{
			foreach (IBackgroundTransferJob job in m_transferManager.GetJobsInSession(m_sessionId))
			{
				if (job.Source == source)
					return job;
			}
			return null;
		}

		protected IBackgroundTransferManager m_transferManager;
		protected IMediaManager m_mediaManager;
		protected Guid m_sessionId;
	}
}
