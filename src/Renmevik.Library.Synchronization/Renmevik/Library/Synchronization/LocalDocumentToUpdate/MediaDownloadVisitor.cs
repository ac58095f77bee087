/*
 * Walks a document's items and, for each media reference that has a remote path but no local path
 * yet, asks the inherited CreateJobFor to queue a download. Each Visit method picks a MediaReferer
 * for its reference, and the protected ShouldCreateJobFor overloads screen out empty remote paths
 * and files already present before passing that referer on. A null job is normally just logged and
 * the walk goes on, while VisitDocument records MediaRootDir as state shared with later jobs.
 * Video media are the strict case: a missing or unsupported preview, or a preview job that cannot
 * be created, throws and ends the visit.
 */
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Publishing.BackgroundTransferService;
using Renmevik.Model.Session;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using System;

namespace Renmevik.Library.Synchronization.LocalDocumentToUpdate
{
	/// <summary>
	/// First pass over the updated document: queues one download job for each remote media that has
	/// no local path yet, within the allowed MediaSet.
	/// </summary>
	public class MediaDownloadVisitor : MediaDownloadVisitorBase
	{
		/// <summary>
		/// The managers and session id go straight to the base class; the only thing this
		/// constructor adds is MediaSet.
		/// </summary>
		public MediaDownloadVisitor(IBackgroundDownloadManager downloadManager, IMediaManager mediaManager, System.Guid sessionId)
			: base(downloadManager, mediaManager, sessionId)
		{
			// The five flags are OR-ed into one value. Thumbnail, Attachment, Segment,
			// DeviceMedia, DeviceVideo, ImageResource and DataSource, which other visits pass, are
			// not named in it.
			MediaSet = (MediaReferer.Audio | MediaReferer.PreviewPD | MediaReferer.Device | MediaReferer.DevicePreview | MediaReferer.Drawing);
		}

		#region IMediaInfoVisitor

		public override void VisitAudioComment(AudioComment comment)
		{
			// Guard returns the comment as IAudioComment, which exposes AudioURLRemote next to the
			// local AudioURL.
			var target = Guard.ArgumentNullOrWrongType<IAudioComment>("AudioComment", comment);

			if (ShouldCreateJobFor(target.AudioURLRemote, target.AudioURL, MediaReferer.Audio))
			{
				// A null job only produces an error log, so one missing audio file does not stop
				// the rest of the document from being visited.
				if (CreateJobFor(target.AudioURLRemote) == null)
				{
					var msg = $"Unable to create download job for audio comment ({target.AudioURLRemote})";
					LogHelper.LogError(Logger, msg);
				}
			}
		}

		public override void VisitDocument(Document document)
		{
			var target = Guard.ArgumentNullOrWrongType<IDocument>("Document", document);

			// The document's own thumbnail is checked against the Thumbnail referer.
			if (ShouldCreateJobFor(target.ThumbnailRemote, target.Thumbnail, MediaReferer.Thumbnail))
			{
				if (CreateJobFor(target.ThumbnailRemote) == null)
				{
					var msg = $"Unable to create download job for document thumbnail ({target.ThumbnailRemote})";
					LogHelper.LogError(Logger, msg);
				}
			}

			// The root directory is recorded so later jobs know where to save their files.
			MediaRootDir = document.MediaRootDir;
		}

		public override void VisitDrawing(Drawing drawing)
		{
			var target = Guard.ArgumentNullOrWrongType<IDrawing>("Drawing", drawing);

			if (ShouldCreateJobFor(target.ImageUriRemote, target.ImageUri, MediaReferer.Drawing))
			{
				if (CreateJobFor(target.ImageUriRemote) == null)
				{
					var msg = $"Unable to create download job for drawing ({target.ImageUriRemote})";
					LogHelper.LogError(Logger, msg);
				}
			}
		}

		public override void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
		{
			// The remote URL is read through the IAttachedFile view, while the local DownloadURL
			// is read straight from the item.
			var target = Guard.ArgumentNullOrWrongType<IAttachedFile>("FileDescriptionItem", fileDescItem);

			if (ShouldCreateJobFor(target.DownloadURLRemote, fileDescItem.DownloadURL, MediaReferer.Attachment))
			{
				if (CreateJobFor(target.DownloadURLRemote) == null)
				{
					var msg = $"Unable to create download job for file attachment ({target.DownloadURLRemote})";
					LogHelper.LogError(Logger, msg);
				}
			}
		}

		public override void VisitMedia(Media media)
		{
			var target = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
			// The thumbnail is handled first, with the Device referer, whether or not the media
			// turns out to be a video.
			if (ShouldCreateJobFor(target.ThumbnailRemote, target.Thumbnail, MediaReferer.Device))
			{
				if (CreateJobFor(target.ThumbnailRemote) == null)
				{
					var msg = $"Unable to create download job for media thumbnail ({target.ThumbnailRemote})";
					LogHelper.LogError(Logger, msg);
				}
			}

			// A media item counts as video when VideoProperties is set; only its low-resolution
			// PreviewPD copy is stored.
			var referer = media.VideoProperties == null ? MediaReferer.DeviceMedia : MediaReferer.DeviceVideo;
			// For video, LocalURLRemote (the full-size file) is never queued; only the preview is
			// downloaded.
			if (referer == MediaReferer.DeviceVideo)
			{
				//Store low resolution vod only
				if (string.IsNullOrEmpty(target.PreviewPDURLRemote))
				{
					// Unlike the thumbnail checks, these failures throw, so the visit of the whole
					// document stops here.
					var msg = $"The document you are attempting to download misses a mandatory media file (PreviewPD)";
					LogHelper.LogError(Logger, msg);
					throw new Exception(msg);
				}
				else if (!IsMediaTypeSupported(target.PreviewPDURLRemote))
				{
					var msg = $"The document you are attempting to download contains PDPreview media file whose format is not supported by your device";
					LogHelper.LogError(Logger, msg);
					LogHelper.LogError(Logger, $"PreviewPDURL is {target.PreviewPDURLRemote}");
					throw new Exception(msg);
				}
				// When this check fails, no job is made, but LocalURL is still cleared and the
				// file name is still rebuilt below.
				if (ShouldCreateJobFor(target.PreviewPDURLRemote, target.PreviewPDURL, MediaReferer.DeviceVideo))
				{
					if (CreateJobFor(target.PreviewPDURLRemote) == null)
					{
						var msg = $"Unable to create download job for media PreviewPDURL ({target.PreviewPDURLRemote})";
						LogHelper.LogError(Logger, msg);
						throw new Exception(msg);
					}
				}

				// Null this prop so that validity is ensured when opening later on
				media.LocalURL = null;
				//Rebuild original file name to include local low res extension
				var originalFilename = System.IO.Path.GetFileNameWithoutExtension(media.OriginalFilename);
				// This reads the current PreviewPDURL, or the remote one while it is still empty.
				// Example: "clip.mov" with preview "x.mp4"
				// becomes "clip.mp4".
				originalFilename += System.IO.Path.GetExtension(string.IsNullOrEmpty(media.PreviewPDURL) ? target.PreviewPDURLRemote : media.PreviewPDURL);
				media.OriginalFilename = originalFilename;
			}
			else
			{
				// Non-video media queue both the main file and the preview under the same
				// DeviceMedia referer, and a failed job here is only logged.
				if (ShouldCreateJobFor(target.LocalURLRemote, target.LocalURL, referer))
				{
					if (CreateJobFor(target.LocalURLRemote) == null)
					{
						var msg = $"Unable to create download job for media local URL ({target.LocalURLRemote})";
						LogHelper.LogError(Logger, msg);
					}
				}
				if (ShouldCreateJobFor(target.PreviewPDURLRemote, target.PreviewPDURL, referer))
				{
					if (CreateJobFor(target.PreviewPDURLRemote) == null)
					{
						var msg = $"Unable to create download job for media preview PD URL ({target.PreviewPDURLRemote})";
						LogHelper.LogError(Logger, msg);
					}
				}
			}
		}

		/// <summary>
		/// Scenes queue no downloads.
		/// </summary>
		public override void VisitScene(Scene scene)
		{
		}

		public override void VisitSegment(Segment segment)
		{
			var target = Guard.ArgumentNullOrWrongType<ISegment>("Segment", segment);

			if (ShouldCreateJobFor(target.ThumbnailRemote, target.Thumbnail, MediaReferer.Segment))
			{
				if (CreateJobFor(target.ThumbnailRemote) == null)
				{
					var msg = $"Unable to create download job for segment thumbnail ({target.ThumbnailRemote})";
					LogHelper.LogError(Logger, msg);
				}
			}
		}

		public override void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
		{
			var target = Guard.ArgumentNullOrWrongType<IDeviceTrackProperty>("DeviceTrackProperty", dtp);

			// ImageResource if the nearest enclosing DeviceTrack is an image-resource track.
			// DataSource for any other track, or when no DeviceTrack is found up the parent chain.
			var referer = RefererHelper.GetThumbnailReferer(dtp);
			if (ShouldCreateJobFor(target.ThumbnailRemote, target.Thumbnail, referer))
			{
				if (CreateJobFor(target.ThumbnailRemote) == null)
				{
					var msg = $"Unable to create download job for DeviceTrackProperty thumbnail ({target.ThumbnailRemote})";
					LogHelper.LogError(Logger, msg);
				}
			}
		}

		/// <summary>
		/// Overlays queue no downloads.
		/// </summary>
		public override void VisitGraphicDataOverlay(GraphicDataOverlay go)
		{
		}

		#endregion IMediaInfoVisitor


		#region Protected Methods

		protected bool ShouldCreateJobFor(string remotePath, string localPath, MediaReferer referer)
		{
			// A null or empty remote path means there is nothing to fetch, so the local path is
			// never looked at.
			if (string.IsNullOrEmpty(remotePath))
			{
				return false;
			}
			// A job is queued only when a remote path exists and no local path is set yet, so
			// media already present are not downloaded again.
			return (string.IsNullOrEmpty(localPath) && ShouldCreateJobFor(remotePath, referer));
		}

		/// <summary>
		/// This is the Uri variant of the same rule: only null is tested for either value.
		/// </summary>
		protected bool ShouldCreateJobFor(Uri remotePath, Uri localPath, MediaReferer referer)
		{
			if (remotePath == null)
			{
				return false;
			}
			// A non-null local Uri means the file is already there.
			if (localPath != null)
			{
				return false;
			}
			return ShouldCreateJobFor(remotePath, referer);
		}

		#endregion Protected Methods
	}
}
