/*
 * Gathers the file names of every media item that the visited document nodes reference, adding
 * them to MediaList in the order the nodes are visited. Duplicates are kept, and the list is never
 * cleared, so reusing a visitor adds to its earlier results. Relative references are first
 * resolved through the media manager, and only the final file name is stored.
 */
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using System.Collections.Generic;
using System.IO;

namespace Renmevik.Library.Synchronization.LocalDocumentToUpdate
{
	public class MediaListerVisitor : ILocalVisitor
	{
		public MediaListerVisitor(IMediaManager mediaManager)
		{
			MediaList = new List<string>();
			m_mediaManager = mediaManager;
		}

		#region ILocalVisitor implementation
		public virtual void VisitAudioComment(AudioComment comment)
		{
			if (comment.AudioURL != null)
			{
				AddToMediaList(comment.AudioURL);
			}
		}

		public virtual void VisitDocument(Document document)
		{
			if (document.Thumbnail != null)
			{
				AddToMediaList(document.Thumbnail);
			}
		}

		public virtual void VisitDrawing(Drawing drawing)
		{
			if (drawing.ImageUri != null)
			{
				AddToMediaList(drawing.ImageUri);
			}
		}

		public virtual void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
		{
			// String references are skipped when null or empty, while Uri references above are
			// skipped only when null.
			if (!string.IsNullOrEmpty(fileDescItem.DownloadURL))
			{
				AddToMediaList(fileDescItem.DownloadURL);
			}
		}

		public virtual void VisitMedia(Media media)
		{
			if (media.Thumbnail != null)
			{
				AddToMediaList(media.Thumbnail);
			}

			if (media.PreviewPDURL != null)
			{
				AddToMediaList(media.PreviewPDURL);
			}

			if (media.LocalURL != null)
			{
				AddToMediaList(media.LocalURL);
			}
		}

		/// <summary>
		/// Scenes, markers and graphic data overlays add nothing to the list.
		/// </summary>
		public virtual void VisitScene(Scene scene) { }

		public virtual void VisitSegment(Segment segment)
		{
			if (!string.IsNullOrEmpty(segment.Thumbnail))
			{
				AddToMediaList(segment.Thumbnail);
			}
		}

		public virtual void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
		{
			if (!string.IsNullOrEmpty(dtp.Thumbnail))
			{
				AddToMediaList(dtp.Thumbnail);
			}
		}

		public virtual void VisitMarker(Marker marker) { }
		public virtual void VisitGraphicDataOverlay(GraphicDataOverlay go) { }
		#endregion


		#region Private methods

		protected void AddToMediaList(string media)
		{
			string sourcePath = media;

			// A relative path is expanded with GetFullPath before its name is taken. For example,
			// "clips/a.mp4" becomes "a.mp4".
			if (!Path.IsPathRooted(media))
			{
				sourcePath = m_mediaManager.GetFullPath(media);
			}

			var mediaName = Path.GetFileName(sourcePath);
			MediaList.Add(mediaName);

		}

		protected void AddToMediaList(System.Uri mediaUri)
		{
			System.Uri sourceUri = mediaUri;

			if (!mediaUri.IsAbsoluteUri)
			{
				sourceUri = m_mediaManager.GetAbsoluteUri(mediaUri);
			}

			var mediaName = Path.GetFileName(sourceUri.AbsolutePath);
			MediaList.Add(mediaName);
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Created once in the constructor; the private setter means callers can only read or
		/// change its contents, never replace the list.
		/// </summary>
		public IList<string> MediaList { get; private set; }
		#endregion

		#region Private members
		private IMediaManager m_mediaManager;
		#endregion
	}
}
