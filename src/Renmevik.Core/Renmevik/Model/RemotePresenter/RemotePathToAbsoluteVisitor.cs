/*
 * Visitor that rewrites relative resource references in a library document into absolute URIs. It
 * resolves them against a base URI built from the remote media root. String fields are rewritten
 * when Path.IsPathRooted reports them as not rooted, and Uri fields when they are not absolute.
 * Scenes and graphic data overlays are left unchanged.
 */
using Renmevik.Library.Base;
using System;
using System.IO;

namespace Renmevik.Model.RemotePresenter
{
	public class RemotePathToAbsoluteVisitor : ILocalVisitor
	{
		private Uri m_baseUri;

		/// <summary>
		/// The Uri constructor throws UriFormatException when the prefix is not an absolute URI.
		/// </summary>
		public RemotePathToAbsoluteVisitor(string remoteMediaPathPrefix)
		{
			m_baseUri = new Uri(remoteMediaPathPrefix, UriKind.Absolute); // MediaPathPrefix = Remote MediaRootDir
		}

		public virtual void VisitAudioComment(AudioComment comment)
		{
			if (comment.AudioURL != null && !comment.AudioURL.IsAbsoluteUri)
				comment.AudioURL = RemapLink(comment.AudioURL);
		}

		public virtual void VisitDocument(Document document)
		{
			if (!Path.IsPathRooted(document.Thumbnail))
			{
				document.Thumbnail = RemapLink(document.Thumbnail);
			}
		}

		public virtual void VisitDrawing(Renmevik.Library.Base.Drawing drawing)
		{
			if (drawing.ImageUri != null && !drawing.ImageUri.IsAbsoluteUri)
				drawing.ImageUri = RemapLink(drawing.ImageUri);
		}

		public virtual void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
		{
			if (!Path.IsPathRooted(fileDescItem.DownloadURL))
			{
				fileDescItem.DownloadURL = RemapLink(fileDescItem.DownloadURL);
			}
		}

		public virtual void VisitMedia(Media media)
		{
			if (!Path.IsPathRooted(media.Thumbnail))
				media.Thumbnail = RemapLink(media.Thumbnail);

			if (!Path.IsPathRooted(media.LocalURL))
				media.LocalURL = RemapLink(media.LocalURL);

			if (!Path.IsPathRooted(media.PreviewPDURL))
				media.PreviewPDURL = RemapLink(media.PreviewPDURL);
		}

		public virtual void VisitScene(Scene scene)
		{
		}

		public virtual void VisitSegment(Segment segment)
		{
			if (!Path.IsPathRooted(segment.Thumbnail))
				segment.Thumbnail = RemapLink(segment.Thumbnail);
		}

		public virtual void VisitMarker(Marker marker)
		{
			if (!Path.IsPathRooted(marker.Thumbnail))
				marker.Thumbnail = RemapLink(marker.Thumbnail);
		}

		public virtual void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
		{
			if (!Path.IsPathRooted(dtp.Thumbnail))
				dtp.Thumbnail = RemapLink(dtp.Thumbnail);
		}

		public virtual void VisitGraphicDataOverlay(GraphicDataOverlay go)
		{
		}

		/// <summary>
		/// Null or empty input comes back unchanged. A base ending in "media/" with "img/a.png"
		/// gives ".../media/img/a.png", while a base ending in "media" without a slash drops that
		/// segment. An already absolute string, such as an http URL, fails IsPathRooted but
		/// resolves to itself.
		/// </summary>
		private string RemapLink(string relativeOrAbsoluteUriToRemap)
		{
			if (string.IsNullOrEmpty(relativeOrAbsoluteUriToRemap))
				return relativeOrAbsoluteUriToRemap;

			Uri remapped = new Uri(m_baseUri, relativeOrAbsoluteUriToRemap);
			return remapped.AbsoluteUri;
		}

		/// <summary>
		/// Overload for Uri fields, which callers pass only when the value is relative.
		/// </summary>
		private Uri RemapLink(Uri relativeUriToRemap)
		{
			if (relativeUriToRemap == null)
				return relativeUriToRemap;

			Uri remapped = new Uri(m_baseUri, relativeUriToRemap);
			return remapped;
		}
	}
}
