/*
 * A document visitor that rewrites media references after their downloads. For each node kind it
 * reads a property ending in Remote and passes it to the base class's Remap. When Remap returns
 * true, it writes the new value into the matching property without the Remote suffix and logs the
 * change. Uri-typed references (audio comments, drawings) use the Uri overload of Remap, and the
 * rest use the string overload. Scene and GraphicDataOverlay nodes are left unchanged. The node is
 * passed through Guard.ArgumentNullOrWrongType first, and the interface it returns is what gets
 * read and written.
 */
using System;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;

namespace Renmevik.Library.Synchronization.LocalDocumentToCreate
{
	/// <summary>
	/// Remaps all media references: local path (absolute or relative to document root dir) to remote URIs.
	/// </summary>
	public class DownloadRemapVisitor : DownloadRemapVisitorBase
	{
		public DownloadRemapVisitor(IBackgroundDownloadManager downloadManager, IMediaManager mediaManager, Guid sessionId)
			: base(downloadManager, mediaManager, sessionId) { }

		#region IStorageVisitor implementation
		public override void VisitAudioComment(AudioComment comment)
		{
			var audioComment = Guard.ArgumentNullOrWrongType<IAudioComment>("AudioComment", comment);

			System.Uri newPath;
			// The local AudioURL is overwritten only when Remap succeeds; otherwise it keeps its
			// current value.
			if (Remap(audioComment.AudioURLRemote, out newPath))
			{
				LogHelper.LogInfo(Logger, string.Format("DownloadRemapVisitor: Remapping Audio comment {0} --> {1}", audioComment.AudioURLRemote.OriginalString, newPath.OriginalString));
				audioComment.AudioURL = newPath;
			}
		}

		public override void VisitDocument(Document document)
		{
			var doc = Guard.ArgumentNullOrWrongType<IDocument>("Document", document);

			string newPath;
			// Only the document thumbnail is remapped at this level; the document's other media
			// are reached through their own nodes.
			if (Remap(doc.ThumbnailRemote, out newPath))
			{
				LogHelper.LogInfo(Logger, string.Format("DownloadRemapVisitor: Remapping Document thumbnail {0} --> {1}", doc.ThumbnailRemote, newPath));
				doc.Thumbnail = newPath;
			}
		}

		public override void VisitDrawing(Library.Base.Drawing drawing)
		{
			var dwg = Guard.ArgumentNullOrWrongType<IDrawing>("Drawing", drawing);
			System.Uri newPath;
			if (Remap(dwg.ImageUriRemote, out newPath))
			{
				LogHelper.LogInfo(Logger, string.Format("DownloadRemapVisitor: Remapping Drawing {0} --> {1}", dwg.ImageUriRemote.OriginalString, newPath.OriginalString));
				dwg.ImageUri = newPath;
			}
		}

		public override void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
		{
			var dwg = Guard.ArgumentNullOrWrongType<IAttachedFile>("FileDescriptionItem", fileDescItem);
			string newPath;
			// The remote URL is read through the IAttachedFile view, but the new value is written
			// onto the FileDescriptionItem itself.
			if (Remap(dwg.DownloadURLRemote, out newPath))
			{
				LogHelper.LogInfo(Logger, string.Format("DownloadRemapVisitor: Remapping File Description Item {0} --> {1}", dwg.DownloadURLRemote, newPath));
				fileDescItem.DownloadURL = newPath;
			}
		}

		public override void VisitMedia(Media media)
		{
			var libMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
			// The three media references are remapped independently and newPath is reused. A
			// failed Remap on one reference does not stop the others, and each assignment uses
			// only the value from its own call.
			string newPath;
			if (Remap(libMedia.ThumbnailRemote, out newPath))
			{
				LogHelper.LogInfo(Logger, string.Format("DownloadRemapVisitor: Remapping Media thumbnail {0} --> {1}", libMedia.ThumbnailRemote, newPath));
				libMedia.Thumbnail = newPath;
			}
			if (Remap(libMedia.LocalURLRemote, out newPath))
			{
				LogHelper.LogInfo(Logger, string.Format("DownloadRemapVisitor: Remapping Media LocalURL {0} --> {1}", libMedia.LocalURLRemote, newPath));
				libMedia.LocalURL = newPath;
			}
			if (Remap(libMedia.PreviewPDURLRemote, out newPath))
			{
				LogHelper.LogInfo(Logger, string.Format("DownloadRemapVisitor: Remapping Media PreviewPDURL {0} --> {1}", libMedia.PreviewPDURLRemote, newPath));
				libMedia.PreviewPDURL = newPath;
			}
		}

		/// <summary>
		/// Scenes carry no reference remapped here, even though the media set in
		/// DocumentMediaDownloader includes Scene.
		/// </summary>
		public override void VisitScene(Scene scene) { }

		public override void VisitSegment(Segment segment)
		{
			var lmSegment = Guard.ArgumentNullOrWrongType<ISegment>("Segment", segment);
			string newPath;
			if (Remap(lmSegment.ThumbnailRemote, out newPath))
			{
				LogHelper.LogInfo(Logger, string.Format("DownloadRemapVisitor: Remapping Scene Thumbnail {0} --> {1}", lmSegment.ThumbnailRemote, newPath));
				lmSegment.Thumbnail = newPath;
			}
		}

		public override void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
		{
			var lmDtp = Guard.ArgumentNullOrWrongType<IDeviceTrackProperty>("DeviceTrackProperty", dtp);
			string newPath;
			if (Remap(lmDtp.ThumbnailRemote, out newPath))
			{
				LogHelper.LogInfo(Logger, string.Format("DownloadRemapVisitor: Remapping DeviceTrackProperty Thumbnail {0} --> {1}", lmDtp.ThumbnailRemote, newPath));
				lmDtp.Thumbnail = newPath;
			}
		}

		/// <summary>
		/// Graphic data overlays have no media reference to remap.
		/// </summary>
		public override void VisitGraphicDataOverlay(GraphicDataOverlay go) {}
		#endregion
	}
}
