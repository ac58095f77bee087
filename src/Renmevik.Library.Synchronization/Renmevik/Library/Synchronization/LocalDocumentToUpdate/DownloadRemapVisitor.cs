/*
 * Rewrites a document's media references to local files once downloads have finished. Each visit
 * casts the element to its interface with Guard.ArgumentNullOrWrongType and passes every remote
 * address to the base Remap. Only when Remap returns true is the matching local field overwritten
 * and the change logged. Audio comments and drawings use the Uri overload of Remap, and the other
 * visited elements use the string overload. Scenes and graphic data overlays are left as they are.
 */
using System;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Publishing.BackgroundTransferService;
using Renmevik.Model.Session;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;

namespace Renmevik.Library.Synchronization.LocalDocumentToUpdate
{
	public class DownloadRemapVisitor : DownloadRemapVisitorBase
	{
		public DownloadRemapVisitor(IBackgroundDownloadManager downloadManager, IMediaManager mediaManager, Guid sessionId)
			: base(downloadManager, mediaManager, sessionId)
		{
		}

		/// <summary>
		/// The local AudioURL is set from AudioURLRemote, so the remote address stays available for
		/// later use.
		/// </summary>
		public override void VisitAudioComment(AudioComment comment)
		{
			var target = Guard.ArgumentNullOrWrongType<IAudioComment>("AudioComment", comment);
			Uri local;
			if (Remap(target.AudioURLRemote, out local))
			{
				LogHelper.LogInfo(Logger, $"DownloadRemapVisitor: Remapping Audio comment {target.AudioURLRemote.OriginalString} --> {local.OriginalString}");
				target.AudioURL = local;
			}
		}

		/// <summary>
		/// Only the document thumbnail is remapped at this level; the document's child elements get
		/// their own visits.
		/// </summary>
		public override void VisitDocument(Document document)
		{
			var target = Guard.ArgumentNullOrWrongType<IDocument>("Document", document);

			string local;
			if (Remap(target.ThumbnailRemote, out local))
			{
				LogHelper.LogInfo(Logger, $"DownloadRemapVisitor: Remapping Document thumbnail {target.ThumbnailRemote} --> {local}");
				target.Thumbnail = local;
			}
		}

		public override void VisitDrawing(Drawing drawing)
		{
			var target = Guard.ArgumentNullOrWrongType<IDrawing>("Drawing", drawing);

			Uri local;
			if (Remap(target.ImageUriRemote, out local))
			{
				LogHelper.LogInfo(Logger, $"DownloadRemapVisitor: Remapping Drawing {target.ImageUriRemote.OriginalString} --> {local.OriginalString}");
				target.ImageUri = local;
			}
		}

		/// <summary>
		/// The guard checks that the item is an IAttachedFile, but the new path is written through
		/// the FileDescriptionItem itself.
		/// </summary>
		public override void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
		{
			var target = Guard.ArgumentNullOrWrongType<IAttachedFile>("FileDescriptionItem", fileDescItem);

			string local;
			if (Remap(target.DownloadURLRemote, out local))
			{
				LogHelper.LogInfo(Logger, $"DownloadRemapVisitor: Remapping File Description Item {target.DownloadURLRemote} --> {local}");
				fileDescItem.DownloadURL = local;
			}
		}

		/// <summary>
		/// Thumbnail, LocalURL and PreviewPDURL are checked independently, so any subset of them
		/// can be remapped. Reusing local is fine because each out call assigns it again.
		/// </summary>
		public override void VisitMedia(Media media)
		{
			var target = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);

			string local;
			if (Remap(target.ThumbnailRemote, out local))
			{
				LogHelper.LogInfo(Logger, $"DownloadRemapVisitor: Remapping Media thumbnail {target.ThumbnailRemote} --> {local}");
				target.Thumbnail = local;
			}

			if (Remap(target.LocalURLRemote, out local))
			{
				LogHelper.LogInfo(Logger, $"DownloadRemapVisitor: Remapping Media LocalURL {target.LocalURLRemote} --> {local}");
				target.LocalURL = local;
			}

			if (Remap(target.PreviewPDURLRemote, out local))
			{
				LogHelper.LogInfo(Logger, $"DownloadRemapVisitor: Remapping Media PreviewPDURL {target.PreviewPDURLRemote} --> {local}");
				target.PreviewPDURL = local;
			}
		}

		/// <summary>
		/// Scenes have no media field to remap here.
		/// </summary>
		public override void VisitScene(Scene scene)
		{
		}

		public override void VisitSegment(Segment segment)
		{
			var target = Guard.ArgumentNullOrWrongType<ISegment>("Segment", segment);

			string local;
			if (Remap(target.ThumbnailRemote, out local))
			{
				LogHelper.LogInfo(Logger, $"DownloadRemapVisitor: Remapping Scene Thumbnail {target.ThumbnailRemote} --> {local}");
				target.Thumbnail = local;
			}
		}

		public override void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
		{
			var target = Guard.ArgumentNullOrWrongType<IDeviceTrackProperty>("DeviceTrackProperty", dtp);

			string local;
			if (Remap(target.ThumbnailRemote, out local))
			{
				LogHelper.LogInfo(Logger, $"DownloadRemapVisitor: Remapping DeviceTrackProperty Thumbnail {target.ThumbnailRemote} --> {local}");
				target.Thumbnail = local;
			}
		}

		/// <summary>
		/// Graphic data overlays are left untouched.
		/// </summary>
		public override void VisitGraphicDataOverlay(GraphicDataOverlay go)
		{
		}
	}
}
