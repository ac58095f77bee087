/*
 * Restricts the publishing conversion visitor to media that is still on the device. Each override
 * checks the item's path or URI with IsPathLocal and returns before the base visit when it is
 * missing or starts with http: or https:. Scenes are never visited, and for media only a thumbnail
 * job can be created.
 */
using System;
using System.IO;
using Renmevik.Component.Media;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.Model.Session;
using Renmevik.Publishing.MediaConversionService;

namespace Renmevik.Model.RemotePresenter
{
	public class MediaConversionVisitor : Renmevik.Library.Publishing.MediaConversionVisitor
	{
		public MediaConversionVisitor (IMediaConversionManager conversionManager, IMediaManager mediaManager, Guid sessionId) : 
			base(conversionManager, mediaManager, sessionId)
		{
		}

		/// <summary>
		/// Case 7783: Neither scene nor audio comments can be remapped.
		/// </summary>
		public override void VisitAudioComment (AudioComment comment)
		{
			if ((comment.AudioURL == null) || (!IsPathLocal(comment.AudioURL)))
				return;
			base.VisitAudioComment (comment);
		}
		
		public override void VisitDocument (Document document)
		{
			// A document with an empty or remote thumbnail gets no base visit at all.
			if (string.IsNullOrEmpty(document.Thumbnail) || !IsPathLocal(document.Thumbnail))
				return;
			base.VisitDocument (document);
		}

		public override void VisitDrawing (Renmevik.Library.Base.Drawing drawing)
		{
			if ((drawing.ImageUri == null) || (!IsPathLocal(drawing.ImageUri)))
				return;
			base.VisitDrawing (drawing);
		}

		public override void VisitFileDescriptionItem (FileDescriptionItem fileDescItem)
		{
			if (string.IsNullOrEmpty(fileDescItem.DownloadURL) || !IsPathLocal(fileDescItem.DownloadURL))
				return;
			base.VisitFileDescriptionItem (fileDescItem);
		}

		public override void VisitMedia (Media media)
		{
			// Unlike the other overrides, this one never calls the base visit. Its only possible
			// job is an image job for the thumbnail, and only when ConvertThumbnails is set, which
			// DocumentUpdateJob turns off for its converter.
			if (string.IsNullOrEmpty(media.Thumbnail) || !IsPathLocal(media.Thumbnail))
				return;
			// IsJobScheduledFor prevents a second job for a thumbnail path that is already queued,
			// and a null profile for this media type means no job is created.
			if (ConvertThumbnails && !IsJobScheduledFor(media.Thumbnail)) {
				var profiles = GetEncodingProfileFor (media.GetType(), MediaType.Image);
				if (profiles != null) {
					var job = CreateJobFor (media.Thumbnail, MediaType.Image);
					job.EncodingProfile = profiles;
				}
			}
		}

		/// <summary>
		/// Scenes add no conversion jobs.
		/// </summary>
		public override void VisitScene (Scene scene)
		{
		}

		public override void VisitSegment (Segment segment)
		{
			if (string.IsNullOrEmpty(segment.Thumbnail) || !IsPathLocal(segment.Thumbnail))
				return;
			base.VisitSegment (segment);
		}

		public override void VisitDeviceTrackProperty (DeviceTrackProperty dtp)
		{
			if (string.IsNullOrEmpty(dtp.Thumbnail) || !IsPathLocal(dtp.Thumbnail))
				return;
			base.VisitDeviceTrackProperty (dtp);
		}
		
		bool IsPathLocal(string path)
		{
			// Relative paths are resolved through the media manager first, so a path such as
			// media/a.jpg is checked in its full form.
			if (!System.IO.Path.IsPathRooted(path))
				path = m_mediaManager.GetFullPath(path);
			return !(path.StartsWith("http:") || path.StartsWith("https:")); 
		}

		bool IsPathLocal(Uri uri)
		{
			// Relative URIs are made absolute the same way, and then checked by their original
			// string.
			if (!uri.IsAbsoluteUri)
				uri = m_mediaManager.GetAbsoluteUri(uri);
			return IsPathLocal(uri.OriginalString); 
		}
	}
}
