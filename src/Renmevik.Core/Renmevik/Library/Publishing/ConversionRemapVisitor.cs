/*
 * Rewrites media references in a session document after conversion. Each Visit method asks the
 * base class's RemapPath or RemapPathAndProperties whether a path has a converted replacement.
 * Only when one is reported does it log the change and store the new path on the element. The
 * visitor is built from the same conversion manager, media manager and session id used when jobs
 * were queued, so lookups are scoped to that session. Video media may also receive new video
 * properties, and the document's stored media size is adjusted by the base class's size
 * differential.
 */
using System;
using Renmevik.Component.Media;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Publishing.MediaConversionService;


namespace Renmevik.Library.Publishing
{
	using Renmevik.Component.ReporterLib;

	public class ConversionRemapVisitor : ConversionRemapVisitorBase
	{
		#region Constructor
		public ConversionRemapVisitor(IMediaConversionManager conversionManager, IMediaManager mediaManager, Guid sessionId)
			:
			base(conversionManager, mediaManager, sessionId)
		{
		}
		#endregion

		/// <summary>
		/// Audio comments hold a Uri rather than a string, so the Uri form of RemapPath is used and
		/// the log prints OriginalString.
		/// </summary>
		public override void VisitAudioComment(AudioComment comment)
		{
			// audio
			Uri convertedUri;
			if (RemapPath(comment.AudioURL, out convertedUri))
			{
				LogHelper.LogInfo(Logger, String.Format("ConversionRemapVisitor: Remapping Audio URL {0} --> {1}", comment.AudioURL.OriginalString, convertedUri.OriginalString));
				comment.AudioURL = convertedUri;
			}
		}

		public override void VisitDocument(Document document)
		{
			// The whole body is guarded so that an exception from remapping or from
			// MediaSizeDifferential is logged along with the thumbnail and is not thrown out of
			// this visit.
			try {
				// thumbnail
				string newUri;
				if (RemapPath(document.Thumbnail, out newUri))
				{
					LogHelper.LogInfo(Logger, String.Format("ConversionRemapVisitor: Remapping Document thumbnail {0} --> {1}", document.Thumbnail, newUri));
					document.Thumbnail = newUri;
				}

				// document also contains calculated size
				long total = MediaSizeDifferential();
				// The differential from the base class is added to the existing
				// OveralMediaSizeInBytes, so the stored value moves by whatever sign
				// MediaSizeDifferential returns.
				document.OveralMediaSizeInBytes += total;
				LogHelper.LogInfo(Logger, String.Format("ConversionRemapVisitor: Reducing document media size by {0} bytes", total));
			}
			catch (Exception ex)
			{
				LogHelper.LogException(Logger, "Exception caught in ConversionRemapVisitor.VisitDocument " + document.Thumbnail, ex);
			}
		}

		public override void VisitDrawing(Drawing drawing)
		{
			// drawing
			Uri convertedUri;
			if (RemapPath(drawing.ImageUri, out convertedUri))
			{
				LogHelper.LogInfo(Logger, String.Format("ConversionRemapVisitor: Remapping Drawing {0} --> {1}", drawing.ImageUri.OriginalString, convertedUri.OriginalString));
				drawing.ImageUri = convertedUri;
			}
		}

		public override void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
		{
			//downloadurl
			string convertedUri;
			if (RemapPath(fileDescItem.DownloadURL, out convertedUri))
			{
				LogHelper.LogInfo(Logger, String.Format("ConversionRemapVisitor: Remapping File description {0} --> {1}", fileDescItem.DownloadURL, convertedUri));
				fileDescItem.DownloadURL = convertedUri;
			}
		}

		public override void VisitMedia(Media media)
		{
			// Media
			// thumbnail
			string convertedUri;
			if (RemapPath(media.Thumbnail, out convertedUri))
			{
				LogHelper.LogInfo(Logger, String.Format("ConversionRemapVisitor: Remapping Media thumbnail {0} --> {1}", media.Thumbnail, convertedUri));
				media.Thumbnail = convertedUri;
			}

			// only for video maybe have to look at preview-pd
			if (media.VideoProperties == null)
				return;

			// local uri
			MediaProperties newProp = null;
			// Media without VideoProperties returned above, so only video media reach these two
			// remaps. When a remap also yields properties that differ from the current ones, they
			// replace VideoProperties.
			if (RemapPathAndProperties(media.LocalURL, out convertedUri, out newProp))
			{
				LogHelper.LogInfo(Logger, String.Format("ConversionRemapVisitor: Remapping Media local url {0} --> {1}", media.LocalURL, convertedUri));
				media.LocalURL = convertedUri;

				// new properties generated
				if (newProp != null && media.VideoProperties != newProp)
				{
					// The returned properties are deep-copied into a new instance, so the media
					// does not share the object handed back by RemapPathAndProperties.
					MediaProperties newMP = new MediaProperties();
					newProp.DeepCopyTo(newMP);
					media.VideoProperties = newMP;
				}
			}

			// preview-pd uri
			newProp = null;
			// Preview-PD is remapped after the local URL, so when both yield new properties the
			// preview-PD ones are left on the media. Here the returned object is assigned
			// directly, without a copy.
			if (RemapPathAndProperties(media.PreviewPDURL, out convertedUri, out newProp))
			{
				LogHelper.LogInfo(Logger, String.Format("ConversionRemapVisitor: Remapping Media previewPD url {0} --> {1}", media.PreviewPDURL, convertedUri));
				media.PreviewPDURL = convertedUri;

				// new properties generated
				if (newProp != null && media.VideoProperties != newProp)
				{
					media.VideoProperties = newProp;
				}
			}
		}

		public override void VisitScene(Scene scene)
		{
			// scene
			string convertedUri;
			if (RemapPath(scene.Thumbnail, out convertedUri))
			{
				LogHelper.LogInfo(Logger, String.Format("ConversionRemapVisitor: Remapping Scene thumbnail {0} --> {1}", scene.Thumbnail, convertedUri));
				scene.Thumbnail = convertedUri;
			}
		}

		public override void VisitSegment(Segment segment)
		{
			string convertedUri;
			if (RemapPath(segment.Thumbnail, out convertedUri))
			{
				LogHelper.LogInfo(Logger, String.Format("ConversionRemapVisitor: Remapping Segment thumbnail {0} --> {1}", segment.Thumbnail, convertedUri));
				segment.Thumbnail = convertedUri;
			}
		}
		
		// Device properties cannot be converted
		// DeviceTrackPoint/ DeviceData cannot be converted
		public override void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
		{			
		}
	}
}
