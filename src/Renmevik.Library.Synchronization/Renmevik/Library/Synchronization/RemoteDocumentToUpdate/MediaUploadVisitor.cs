/*
 * Queues background uploads for local files that document items point to but that have no remote
 * copy yet. Each visit method checks the item's type with Guard, then tests every local path on
 * three conditions: the path is set, its Remote counterpart is empty, and no job is already
 * scheduled for it. Only then does it create a job with CreateJobFor and set the job's Description
 * to the path. The scheduled-job check means a path shared by several items is queued only once.
 * Scenes and graphic data overlays add no jobs.
 */
using System;

using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.Publishing.BackgroundTransferService;

namespace Renmevik.Library.Synchronization.RemoteDocumentToUpdate
{
	#region MediaUploadVisitor

	public class MediaUploadVisitor : Renmevik.Library.Publishing.MediaUploadVisitorBase
	{
		#region Public Constructors

		public MediaUploadVisitor(
			IBackgroundTransferManager transferManager,
			Model.Session.IMediaManager mediaManager,
			Guid sessionId)
			: base(transferManager, mediaManager, sessionId)
		{
		}

		/// <summary>
		/// AudioURL is a Uri, so it is tested against null rather than as an empty string, and the
		/// job description uses its OriginalString.
		/// </summary>
		public override void VisitAudioComment(AudioComment comment)
		{
			//Validate parameters
			IAudioComment audioComment = Guard.ArgumentNullOrWrongType<IAudioComment>("AudioComment", comment);
			
			// Check for data to upload
			if (audioComment.AudioURL != null &&
				audioComment.AudioURLRemote == null &&
				!IsJobScheduledFor(audioComment.AudioURL))
			{
				var manager = CreateJobFor(audioComment.AudioURL);
				manager.Description = audioComment.AudioURL.OriginalString;
			}
		}

		public override void VisitDocument(Document document)
		{
			// Validate parameters
			IDocument libraryDoc = Guard.ArgumentNullOrWrongType<IDocument>("Document", document);

			// Check for data to upload
			if (!string.IsNullOrEmpty(libraryDoc.Thumbnail) &&
				string.IsNullOrEmpty(libraryDoc.ThumbnailRemote) &&
				!IsJobScheduledFor(libraryDoc.Thumbnail))
			{
				var manager = CreateJobFor(libraryDoc.Thumbnail);
				manager.Description = libraryDoc.Thumbnail;
			}
		}

		public override void VisitDrawing(Drawing drawing)
		{
			// Validate parameters
			IDrawing libraryDrw = Guard.ArgumentNullOrWrongType<IDrawing>("Drawing", drawing);

			// The try covers both the checks and the job creation. A BackgroundTransferException
			// with code SourceFileError is logged and the drawing is skipped, so the traversal can
			// go on to other items. Any other exception still propagates to the caller.
			try
			{
				// Check for data to upload
				if (libraryDrw.ImageUri != null &&
					libraryDrw.ImageUriRemote == null &&
					!IsJobScheduledFor(libraryDrw.ImageUri))
				{
					var manager = CreateJobFor(libraryDrw.ImageUri);
					manager.Description = libraryDrw.ImageUri.OriginalString;
				}
			}
			catch (Exception ex)
			{
				// Report more gracefully
				if (ex is BackgroundTransferException &&
					((BackgroundTransferException)ex).Code == BackgroundTransferExceptionCode.SourceFileError)
				{
					// Tolerated since not part of merge
					Renmevik.Component.ReporterLib.LogHelper.LogException(Logger, "Drawing image will not be uploaded since reported missing", ex);

					// Not fatal...just proceed
					return;
				}

				// Rethrow
				throw ex;
			}
		}

		public override void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
		{
			// Validate parameters
			IAttachedFile libraryFileDescItem = Guard.ArgumentNullOrWrongType<IAttachedFile>("FileDescriptionItem", fileDescItem);

			// Check for data to upload
			if (!string.IsNullOrEmpty(libraryFileDescItem.DownloadURL) &&
				string.IsNullOrEmpty(libraryFileDescItem.DownloadURLRemote) &&
				!IsJobScheduledFor(libraryFileDescItem.DownloadURL))
			{
				var manager = CreateJobFor(libraryFileDescItem.DownloadURL);
				manager.Description = libraryFileDescItem.DownloadURL;
			}
		}

		/// <summary>
		/// The thumbnail, local media file and preview are tested separately, so one visit can
		/// queue zero to three jobs.
		/// </summary>
		public override void VisitMedia(Media media)
		{
			// Validate parameters
			IMedia libraryMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);

			// Check for data to upload
			if (!string.IsNullOrEmpty(libraryMedia.Thumbnail) &&
				string.IsNullOrEmpty(libraryMedia.ThumbnailRemote) &&
				!IsJobScheduledFor(libraryMedia.Thumbnail))
			{
				var manager = CreateJobFor(libraryMedia.Thumbnail);
				manager.Description = libraryMedia.Thumbnail;
			}
			// For example, if ThumbnailRemote is already set but LocalURLRemote is empty, only the
			// LocalURL upload is scheduled here.
			if (!string.IsNullOrEmpty(libraryMedia.LocalURL) &&
				string.IsNullOrEmpty(libraryMedia.LocalURLRemote) &&
				!IsJobScheduledFor(libraryMedia.LocalURL))
			{
				var manager = CreateJobFor(libraryMedia.LocalURL);
				manager.Description = libraryMedia.LocalURL;
			}
			if (!string.IsNullOrEmpty(libraryMedia.PreviewPDURL) &&
				string.IsNullOrEmpty(libraryMedia.PreviewPDURLRemote) &&
				!IsJobScheduledFor(libraryMedia.PreviewPDURL))
			{
				var manager = CreateJobFor(media.PreviewPDURL);
				manager.Description = libraryMedia.PreviewPDURL;
			}
		}

		public override void VisitScene(Scene scene)
		{
			//do nothing, no files to convert
		}

		public override void VisitSegment(Segment segment)
		{
			// Validate parameters
			ISegment librarySegment = Guard.ArgumentNullOrWrongType<ISegment>("Segment", segment);
			// A missing thumbnail source (SourceFileError) is logged and the segment is skipped
			// without failing the visit; other exceptions propagate.
			try
			{
				// Check for data to upload
				if (!string.IsNullOrEmpty(librarySegment.Thumbnail) &&
					string.IsNullOrEmpty(librarySegment.ThumbnailRemote) &&
					!IsJobScheduledFor(librarySegment.Thumbnail))
				{
					var manager = CreateJobFor(librarySegment.Thumbnail);
					manager.Description = librarySegment.Thumbnail;
				}
			}
			catch (Exception ex)
			{
				// Report more gracefully
				if (ex is BackgroundTransferException &&
					((BackgroundTransferException)ex).Code == BackgroundTransferExceptionCode.SourceFileError)
				{
					// Tolerated since not part of merge
					Renmevik.Component.ReporterLib.LogHelper.LogException(Logger, "Thumbnail image will not be uploaded since reported missing", ex);

					// Not fatal...just proceed
					return;
				}

				// Rethrow
				throw ex;
			}
		}

		/// <summary>
		/// Unlike the other visit methods in this class, this one also requires IsPathLocal. A
		/// thumbnail that is set and lacks a remote value, but is not a local path, gets no job.
		/// </summary>
		public override void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
		{
			// Validate parameters
			IDeviceTrackProperty libraryDtp = Guard.ArgumentNullOrWrongType<IDeviceTrackProperty>("DeviceTrackProperty", dtp);
			
			// Check for data to upload
			if (!string.IsNullOrEmpty(libraryDtp.Thumbnail) && 
				string.IsNullOrEmpty(libraryDtp.ThumbnailRemote) && 
				IsPathLocal(libraryDtp.Thumbnail) &&
				!IsJobScheduledFor(libraryDtp.Thumbnail))
			{
				var manager = CreateJobFor(libraryDtp.Thumbnail);
				manager.Description = libraryDtp.Thumbnail;
			}
		}

		/// <summary>
		/// The empty override means overlays never get upload jobs from this visitor.
		/// </summary>
		public override void VisitGraphicDataOverlay(GraphicDataOverlay go)
		{
		}

		#endregion
	}

	#endregion
}
