/*
 * Runs after uploads. Each visit asks the base class's Remap for a replacement of a resource
 * reference, and when Remap reports one it logs old and new values and writes the replacement
 * back. Audio comments, documents, drawings, file description items, media, segments and device
 * track properties are handled, while scenes and graphic data overlays have nothing to remap.
 * Media also gets a fallback that fills an empty preview URL from the local URL.
 */
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;
using System;
using System.IO;
using Renmevik.Component.ReporterLib;

namespace Renmevik.Model.RemotePresenter
{
	public class UploadRemapVisitor : UploadRemapVisitorBase
	{
		public UploadRemapVisitor(IBackgroundTransferManager transferManager, IMediaManager mediaManager, Guid sessionId) :
			base(transferManager, mediaManager, sessionId)
		{
		}

		public override void VisitAudioComment(AudioComment comment)
		{
			Uri remappedUri;
			Uri audioURL = comment.AudioURL;
			if (audioURL == null)
			{
				return;
			}
			// A relative audio URI is first made absolute through the media manager so Remap sees
			// the same form the upload job was keyed on. A missing AudioURL has nothing to remap.
			if (!audioURL.IsAbsoluteUri)
			{
				audioURL = m_mediaManager.GetAbsoluteUri(audioURL);
			}

			if (Remap(audioURL, out remappedUri))
			{
				// Logged before the assignment so the message still shows the value being
				// replaced.
				LogHelper.LogInfo(Logger, $"UploadRemapVisitor: Remapping Audio comment '{audioURL.OriginalString}' --> '{remappedUri.OriginalString}'");
				comment.AudioURL = remappedUri;
			}
		}

		public override void VisitDocument(Document document)
		{
			string remappedString;
			if (Remap(document.Thumbnail, out remappedString))
			{
				LogHelper.LogInfo(Logger, $"UploadRemapVisitor: Remapping Document thumbnail '{document.Thumbnail}' --> '{remappedString}'");
				document.Thumbnail = remappedString;
			}
		}

		public override void VisitDrawing(Renmevik.Library.Base.Drawing drawing)
		{
			Uri remappedUri;
			if (Remap(drawing.ImageUri, out remappedUri))
			{
				LogHelper.LogInfo(Logger, $"UploadRemapVisitor: Remapping Drawing '{drawing.ImageUri.OriginalString}' --> '{remappedUri.OriginalString}'");
				drawing.ImageUri = remappedUri;
			}
		}

		public override void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
		{
			string remappedString;
			if (Remap(fileDescItem.DownloadURL, out remappedString))
			{
				LogHelper.LogInfo(Logger, $"UploadRemapVisitor: Remapping File Description Item '{fileDescItem.DownloadURL}' --> '{remappedString}'");
				fileDescItem.DownloadURL = remappedString;
			}
		}

		public override void VisitMedia(Media media)
		{
			string remappedString;

			// Thumbnail, LocalURL and PreviewPDURL are remapped independently; remappedString is
			// safe to reuse since each out call overwrites it.
			if (Remap(media.Thumbnail, out remappedString))
			{
				LogHelper.LogInfo(Logger, $"UploadRemapVisitor: Remapping Media thumbnail '{media.Thumbnail}' --> '{remappedString}'");
				media.Thumbnail = remappedString;
			}

			if (Remap(media.LocalURL, out remappedString))
			{
				LogHelper.LogInfo(Logger, $"UploadRemapVisitor: Remapping Media LocalURL '{media.LocalURL}' --> '{remappedString}'");
				media.LocalURL = remappedString;
			}

			if (Remap(media.PreviewPDURL, out remappedString))
			{
				LogHelper.LogInfo(Logger, $"UploadRemapVisitor: Remapping Media PreviewPDURL '{media.PreviewPDURL}' --> '{remappedString}'");
				media.PreviewPDURL = remappedString;
			}

			// Runs after the remaps, so an empty preview URL receives the already remapped
			// LocalURL; if LocalURL was not remapped, its original value is copied.
			if (String.IsNullOrEmpty(media.PreviewPDURL))
			{
				media.PreviewPDURL = media.LocalURL;
			}
		}

		public override void VisitScene(Scene scene)
		{
			// We have no resources in a scene, Drawings are inside segments
		}

		public override void VisitSegment(Segment segment)
		{
			string remappedString;
			if (Remap(segment.Thumbnail, out remappedString))
			{
				LogHelper.LogInfo(Logger, $"UploadRemapVisitor: Remapping Segment Thumbnail '{segment.Thumbnail}' --> '{remappedString}'");
				segment.Thumbnail = remappedString;
			}
		}

		public override void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
		{
			string remappedString;
			if (Remap(dtp.Thumbnail, out remappedString))
			{
				LogHelper.LogInfo(Logger, $"UploadRemapVisitor: Remapping DeviceTrackProperty Thumbnail '{dtp.Thumbnail}' --> '{remappedString}'");
				dtp.Thumbnail = remappedString;
			}
		}

		public override void VisitGraphicDataOverlay(GraphicDataOverlay go)
		{
			// We have no resources in a GraphicDataOverlay
		}
	}
}
