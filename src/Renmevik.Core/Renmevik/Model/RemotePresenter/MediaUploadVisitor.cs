using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;
using System;

namespace Renmevik.Model.RemotePresenter
{
	/// <summary>
	/// Schedules one background upload job per local media path found while visiting a document;
	/// paths that are remote or already have a job are skipped, so a path shared by several items
	/// is uploaded once.
	/// </summary>
	public class MediaUploadVisitor : MediaUploadVisitorBase
	{
		public MediaUploadVisitor(IBackgroundTransferManager transferManager, IMediaManager mediaManager, Guid sessionId) :
			base(transferManager, mediaManager, sessionId)
		{
		}

		public override void VisitAudioComment(AudioComment comment)
		{
			// The job description is set to the original path so the job can be matched back to
			// the item that referenced it.
			if (comment.AudioURL != null && IsPathLocal(comment.AudioURL) && !IsJobScheduledFor(comment.AudioURL))
			{
				var job = CreateJobFor(comment.AudioURL);
				job.Description = comment.AudioURL.OriginalString;
			}
		}

		public override void VisitDocument(Document document)
		{
			if (!string.IsNullOrEmpty(document.Thumbnail) && IsPathLocal(document.Thumbnail) && !IsJobScheduledFor(document.Thumbnail))
			{
				var job = CreateJobFor(document.Thumbnail);
				job.Description = document.Thumbnail;
			}
		}

		public override void VisitDrawing(Renmevik.Library.Base.Drawing drawing)
		{
			// A drawing image that the transfer service reports as missing is logged and skipped
			// so the rest of the document can still be visited; any other failure is rethrown.
			try
			{
				if (drawing.ImageUri != null && IsPathLocal(drawing.ImageUri) && !IsJobScheduledFor(drawing.ImageUri))
				{
					var job = CreateJobFor(drawing.ImageUri);
					job.Description = drawing.ImageUri.OriginalString;
				}
			}
			catch (Exception exception)
			{
				// There are cases when we dont have the needed permissions to access the file, this situation should not be critical, the logging is enough
				if (exception is BackgroundTransferException && (exception as BackgroundTransferException).Code == BackgroundTransferExceptionCode.SourceFileError)
				{
					Renmevik.Component.ReporterLib.LogHelper.LogException(Logger, "Drawing image will not be uploaded since reported missing", exception);
				}
				else
				{
					// Rethrowing with "throw exception" resets the stack trace to this method.
					throw exception;
				}
			}
		}

		public override void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
		{
			if (!string.IsNullOrEmpty(fileDescItem.DownloadURL) && IsPathLocal(fileDescItem.DownloadURL) && !IsJobScheduledFor(fileDescItem.DownloadURL))
			{
				var job = CreateJobFor(fileDescItem.DownloadURL);
				job.Description = fileDescItem.DownloadURL;
			}
		}

		public override void VisitMedia(Media media)
		{
			// Thumbnail
			if (!string.IsNullOrEmpty(media.Thumbnail) && IsPathLocal(media.Thumbnail) && !IsJobScheduledFor(media.Thumbnail))
			{
				var job = CreateJobFor(media.Thumbnail);
				job.Description = media.Thumbnail;
			}

			// In the XML the LocalURL could be a remote URL , but the data does not contain it at the start
			// So use the check IsPathLocal in order to exclude external URLs

			if (!string.IsNullOrEmpty(media.LocalURL) && IsPathLocal(media.LocalURL) && !IsJobScheduledFor(media.LocalURL))
			{
				var job = CreateJobFor(media.LocalURL);
				job.Description = media.LocalURL;
			}

			// Media PreviewPDURL
			if (!string.IsNullOrEmpty(media.PreviewPDURL) && IsPathLocal(media.PreviewPDURL) && !IsJobScheduledFor(media.PreviewPDURL))
			{
				var job = CreateJobFor(media.PreviewPDURL);
				job.Description = media.PreviewPDURL;
			}
		}

		public override void VisitScene(Scene scene)
		{
			// We have no resources in a scene, Drawings are inside segments
		}

		public override void VisitSegment(Segment segment)
		{
			// Same rule as drawings: a missing thumbnail is logged, other transfer errors
			// propagate.
			try
			{
				if (!string.IsNullOrEmpty(segment.Thumbnail) && IsPathLocal(segment.Thumbnail) && !IsJobScheduledFor(segment.Thumbnail))
				{
					var job = CreateJobFor(segment.Thumbnail);
					job.Description = segment.Thumbnail;
				}
			}
			catch (Exception exception)
			{
				// There are cases when we dont have the needed permissions to access the file, this situation should not be critical, the logging is enough
				if (exception is BackgroundTransferException && (exception as BackgroundTransferException).Code == BackgroundTransferExceptionCode.SourceFileError)
				{
					Renmevik.Component.ReporterLib.LogHelper.LogException(Logger, "Thumbnail image will not be uploaded since reported missing", exception);
				}
				else
				{
					throw exception;
				}
			}
		}

		public override void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
		{
			if (!string.IsNullOrEmpty(dtp.Thumbnail) && IsPathLocal(dtp.Thumbnail) && !IsJobScheduledFor(dtp.Thumbnail))
			{
				var job = CreateJobFor(dtp.Thumbnail);
				job.Description = dtp.Thumbnail;
			}
		}

		public override void VisitGraphicDataOverlay(GraphicDataOverlay go)
		{
			// There are no resources in a GraphicDataOverlay
		}
	}
}
