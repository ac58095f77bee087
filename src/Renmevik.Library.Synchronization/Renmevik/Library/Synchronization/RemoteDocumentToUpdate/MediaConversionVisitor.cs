using System;

using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;

namespace Renmevik.Library.Synchronization.RemoteDocumentToUpdate
{
	#region MediaConversionVisitor

	/// <summary>
	/// Conversion visitor for updating an existing remote document: it only schedules jobs for
	/// items that still have a local file and no remote counterpart yet, so media already uploaded
	/// is not converted again.
	/// </summary>
	public class MediaConversionVisitor : Renmevik.Library.Publishing.MediaConversionVisitor
	{
		#region Public Constructors

		public MediaConversionVisitor(
			Renmevik.Publishing.MediaConversionService.IMediaConversionManager conversionManager,
			Model.Session.IMediaManager mediaManager,
			Guid sessionId)
			: base(conversionManager, mediaManager, sessionId)
		{
		}

		#endregion

		#region Public Visitor methods

		public override void VisitAudioComment(AudioComment comment)
		{
			// Validate parameters
			IAudioComment audioComment = Guard.ArgumentNullOrWrongType<IAudioComment>("AudioComment", comment);

			// No media to handle?
			if (audioComment.AudioURL == null ||
				audioComment.AudioURLRemote != null)
			{
				// A null local URI means nothing to convert; a non-null remote URI means the audio
				// already exists remotely.
				return;
			}
			
			base.VisitAudioComment(comment);
		}

		public override void VisitDocument(Document document)
		{
			// Validate parameters
			IDocument librayDoc = Guard.ArgumentNullOrWrongType<IDocument>("Document", document);

			// No media to handle?
			if (string.IsNullOrEmpty(librayDoc.Thumbnail) ||
				!string.IsNullOrEmpty(librayDoc.ThumbnailRemote))
			{
				// The thumbnail is only handled when a local path exists and no remote path has
				// been recorded yet.
				return;
			}

			base.VisitDocument(document);
		}

		public override void VisitDrawing(Drawing drawing)
		{
			// Validate parameters
			IDrawing libraryDrw = Guard.ArgumentNullOrWrongType<IDrawing>("Drawing", drawing);

			// No media to handle?
			if (libraryDrw.ImageUri == null ||
				libraryDrw.ImageUriRemote != null)
			{
				return;
			}
			
			base.VisitDrawing(drawing);
		}

		public override void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
		{
			// Validate parameters
			IAttachedFile libraryFileDescItem = Guard.ArgumentNullOrWrongType<IAttachedFile>("FileDescriptionItem", fileDescItem);

			// No media to handle?
			if (string.IsNullOrEmpty(fileDescItem.DownloadURL) ||
				!string.IsNullOrEmpty(libraryFileDescItem.DownloadURLRemote))
			{
				return;
			}

			base.VisitFileDescriptionItem(fileDescItem);
		}

		public override void VisitMedia(Media media)
		{
			// Validate parameters
			IMedia libraryMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);

			// A media file with no remote counterpart yet goes through the base visitor, which
			// converts the video as well as the thumbnail.
			if (!string.IsNullOrEmpty(libraryMedia.LocalURL) &&
				string.IsNullOrEmpty(libraryMedia.LocalURLRemote))
			{
				base.VisitMedia(media);
				return;
			}

			// No media to handle?
			if (string.IsNullOrEmpty(libraryMedia.Thumbnail) ||
				!string.IsNullOrEmpty(libraryMedia.ThumbnailRemote))
			{
				// Same skip rule as the other visitors: no local thumbnail, or one already
				// uploaded.
				return;
			}

			// Perform various media objects
			if (ConvertThumbnails &&
				!this.IsJobScheduledFor(media.Thumbnail))
			{
				// Create thumbnail job
				var encodingProfile = this.GetEncodingProfileFor(media.GetType(), Renmevik.Publishing.MediaConversionService.MediaType.Image);
				// A missing JPG profile for this media type means no job is created, and the
				// thumbnail stays unconverted.
				if (encodingProfile != null)
				{
					// The media file is already remote, so only the thumbnail is scheduled.
					var job = this.CreateJobFor(media.Thumbnail, Renmevik.Publishing.MediaConversionService.MediaType.Image);
					job.EncodingProfile = encodingProfile;
				}

			}
		}

		/// <summary>
		/// Scenes carry no files, so nothing is scheduled for them.
		/// </summary>
		public override void VisitScene(Scene scene)
		{
			//do nothing, no files to convert
		}

		public override void VisitSegment(Segment segment)
		{
			// Validate parameters
			ISegment librarySegment = Guard.ArgumentNullOrWrongType<ISegment>("Segment", segment);

			// No media to handle?
			if (string.IsNullOrEmpty(librarySegment.Thumbnail) ||
				!string.IsNullOrEmpty(librarySegment.ThumbnailRemote))
			{
				return;
			}
			
			base.VisitSegment(segment);
		}

		public override void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
		{
			// Validate parameters
			IDeviceTrackProperty libraryDtp = Guard.ArgumentNullOrWrongType<IDeviceTrackProperty>("DeviceTrackProperty", dtp);

			// No media to handle?
			if (string.IsNullOrEmpty(libraryDtp.Thumbnail) ||
				!string.IsNullOrEmpty(libraryDtp.ThumbnailRemote))
			{
				// Segments whose thumbnail already has a remote path are left out of conversion.
				return;
			}
			
			base.VisitDeviceTrackProperty(dtp);
		}


		#endregion
	}

	#endregion
}
