/*
 * Walks a session document and queues a media conversion job for each source that needs one. Each
 * Visit method skips empty paths and sources for which IsJobScheduledFor already reports a job. It
 * then asks GetEncodingProfileFor for a profile matching the element's type and media kind, and
 * when one is found it creates and labels a job through CreateJobFor. Images depend on
 * ConvertThumbnails and video on ConvertVideos, while audio comments are gated by neither flag.
 * For video media the visitor also rewrites the media's URLs and original filename to the chosen
 * upload source.
 */
using System;
using Renmevik.Publishing.MediaConversionService;
using Renmevik.Library.Base;
using Renmevik.Component.Media;
using Renmevik.Common;
using Renmevik.Model.Session;
using Renmevik.Component.ReporterLib;


namespace Renmevik.Library.Publishing
{
	public class MediaConversionVisitor : MediaConversionVisitorBase
	{
		#region Constructor
		public MediaConversionVisitor(IMediaConversionManager conversionManager, IMediaManager mediaManager, Guid sessionId)
			:
			base(conversionManager, mediaManager, sessionId)
		{
		}

		#endregion
    
		#region MediaInfoVisitor Overrides
		public override void VisitAudioComment(AudioComment comment)
		{
			Uri uri = comment.AudioURL;
			// Relative audio URIs are resolved through the media manager before the check, so the
			// scheduled-job lookup and the job both use the absolute form.
			if (!uri.IsAbsoluteUri)
				uri = m_mediaManager.GetAbsoluteUri(uri);

			if (!String.IsNullOrEmpty(uri.OriginalString) && !IsJobScheduledFor(uri))
			{
				IEncodingProfile encProfile = GetEncodingProfileFor(comment.GetType(), MediaType.Audio);
				// A missing audio profile is not an error here: no job is created and the visit
				// simply ends.
				if (encProfile != null)
				{
					IMediaConversionJob job = CreateJobFor(uri, MediaType.Audio);
					job.EncodingProfile = encProfile;
					job.DisplayName = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIACONV;
					job.Description = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIACONV;
				}
			}
		}
		
		public override void VisitDocument(Document document)
		{
			if (!string.IsNullOrEmpty(document.Thumbnail) && ConvertThumbnails && !IsJobScheduledFor(document.Thumbnail))
			{
				IEncodingProfile encProfile = GetEncodingProfileFor(document.GetType(), MediaType.Image);
				if (encProfile != null)
				{
					IMediaConversionJob job = CreateJobFor(document.Thumbnail, MediaType.Image);
					job.EncodingProfile = encProfile;
					job.DisplayName = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIACONV;
					job.Description = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIACONV;
				}
			}
		}
		
		public override void VisitDrawing(Drawing drawing)
		{
			try
			{
				// ImageUri is checked for null before OriginalString is read, since drawings store
				// a Uri rather than a string.
				if (drawing.ImageUri != null && ConvertThumbnails && !string.IsNullOrEmpty(drawing.ImageUri.OriginalString) && !IsJobScheduledFor(drawing.ImageUri))
				{
					IEncodingProfile encProfile = GetEncodingProfileFor(drawing.GetType(), MediaType.Image);
					if (encProfile != null)
					{
						IMediaConversionJob job = CreateJobFor(drawing.ImageUri, MediaType.Image);
						job.EncodingProfile = encProfile;
						job.DisplayName = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIACONV;
						job.Description = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIACONV;
					}
				}
			}
			catch (Exception fnfe)
			{
				// Only a missing image file is tolerated: it is logged and the drawing is skipped.
				// Any other exception is thrown on to the caller.
				if (fnfe is System.IO.FileNotFoundException)
				{
					LogHelper.LogException(Logger, "Drawing image will not be converted since reported missing", fnfe);
				}
				else
					throw fnfe;
			}
		}

		public override void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
		{
			// currently there are no media transforms for fileDescriptions
		}

		public override void VisitMedia(Media media)
		{
			#region Convert Media to PDA friendly media

			// Only applies to video files
			if (media.VideoProperties != null && ConvertVideos)
			{
				string uploadUri;
				string inputMediaFilename;

				// Both PreviewPDURL & LocalURL may be missing for upgraded projects.
				// We need to check that either Media.PreviewPDURL or Media.LocalURL are
				// defined and point to a valid and supported media file.
				if (String.IsNullOrEmpty (media.PreviewPDURL) && String.IsNullOrEmpty (media.LocalURL))
				{
					// Neither source is set, so there is nothing to upload and the visit throws
					// instead of leaving the video unconverted.
					var msg = String.Format ("MediaConversionVisitor. The document you are attempting to upload is missing a mandatory media file (either PreviewPDURL or LocalURL must be defined)");
					LogHelper.LogError (Logger, msg);
				
					throw new Exception (msg);
				}
			
				// Attempt to find an uploadable media source
				if (!String.IsNullOrEmpty (media.PreviewPDURL) && IsMediaTypeSupported (media.PreviewPDURL))
				{
					// PreviewPDURL is preferred when it is set and IsMediaTypeSupported accepts
					// it, LocalURL is the fallback, and if neither qualifies the visit throws. For
					// example, a preview URL of an unsupported type alongside a supported LocalURL
					// selects LocalURL.
					var msg = String.Format ("MediaConversionVisitor. PDPreviewURL is defined and of supported type ({0})", media.PreviewPDURL);
					LogHelper.LogInfo (Logger, msg);
				
					uploadUri = media.PreviewPDURL;
				}
				else
				if (!String.IsNullOrEmpty (media.LocalURL) && IsMediaTypeSupported (media.LocalURL))
				{
					// In the upgraded case the PreviewPDURL will not have been defined. If it has, it will have an unsupported format (mpeg2)
					// that was converted to LocalURL the first and only time the document was transferred to publishApi.
					var msg = String.Format ("MediaConversionVisitor. PDPreviewURL is either not defined and of unsupported type ({0})", !String.IsNullOrEmpty (media.PreviewPDURL) ? media.PreviewPDURL : "null");
					LogHelper.LogWarning (Logger, msg);
				
					msg = String.Format ("MediaConversionVisitor. LocalURL is defined and of supported type ({0})", media.LocalURL);
					LogHelper.LogInfo (Logger, msg);
				
					uploadUri = media.LocalURL;
				}
				else
				{
					var msg = String.Format ("MediaConversionVisitor. Cannot find an uploadable media file in document");
					LogHelper.LogError (Logger, msg);
				
					var detail = String.Format ("MediaConversionVisitor. PDPreviewURL is either not defined and of unsupported type ({0})", !String.IsNullOrEmpty (media.PreviewPDURL) ? media.PreviewPDURL : "null");
					LogHelper.LogError (Logger, detail);
				
					detail = String.Format ("MediaConversionVisitor. LocalURL is either not defined and of unsupported type ({0})", !String.IsNullOrEmpty (media.LocalURL) ? media.LocalURL : "null");
					LogHelper.LogError (Logger, detail);
				
					throw new Exception (msg);
				}

				// Check if conversion scheduled
				if (!string.IsNullOrEmpty (uploadUri) && !IsJobScheduledFor (uploadUri))
				{
					// Unlike images and audio, a video with no encoding profile is treated as an
					// error and throws.
					IEncodingProfile encProfile = GetEncodingProfileFor (media.GetType (), MediaType.Video);
					if (encProfile != null)
					{
						IMediaConversionJob job = CreateJobFor (uploadUri, MediaType.Video);
                        job.EncodingProfile = encProfile;
                        job.DisplayName = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIACONV;
                        job.Description = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIACONV;
					}
					else
					{
						var msg = String.Format ("MediaConversionVisitor. Unable to find encoding profile for {0}", uploadUri);
						LogHelper.LogError (Logger, msg);
					
						throw new Exception (msg);
					}
				}

				// Save away uploaded media
				media.LocalURL = uploadUri;
				// Both URLs are set to the chosen source even when a job was already scheduled for
				// it, so the media afterwards carries a single upload path.
				media.PreviewPDURL = uploadUri;

				// Save away uploaded media filename
				inputMediaFilename = System.IO.Path.GetFileNameWithoutExtension (media.OriginalFilename);
				// The filename keeps the base name of OriginalFilename but takes the extension of
				// the chosen source: an original of clip.mpg with a source ending in .mp4 becomes
				// clip.mp4.
				inputMediaFilename += System.IO.Path.GetExtension (uploadUri);
				media.OriginalFilename = inputMediaFilename;
			}

			// Check if conversion required (ie. perimage thumbnails)
			if (!string.IsNullOrEmpty(media.Thumbnail) && ConvertThumbnails && !IsJobScheduledFor(media.Thumbnail))
			{
				// This thumbnail step runs for every media item, video or not, and does not depend
				// on the video block above.
				IEncodingProfile encProfile = GetEncodingProfileFor(media.GetType(), MediaType.Image);
				if (encProfile != null)
				{
					IMediaConversionJob job = CreateJobFor(media.Thumbnail, MediaType.Image);
					job.EncodingProfile = encProfile;
					job.DisplayName = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIACONV;
					job.Description = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIACONV;
				}
			}
			#endregion
		}

		public override void VisitScene(Scene scene)
		{
			if (!string.IsNullOrEmpty(scene.Thumbnail) && ConvertThumbnails && !IsJobScheduledFor(scene.Thumbnail))
			{
				// The profile lookup uses the scene's runtime type, so a subclass of Scene is
				// looked up as itself.
				IEncodingProfile encProfile = GetEncodingProfileFor(scene.GetType(), MediaType.Image);
				if (encProfile != null)
				{
					IMediaConversionJob job = CreateJobFor(scene.Thumbnail, MediaType.Image);
					job.EncodingProfile = encProfile;
					job.DisplayName = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIACONV;
					job.Description = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIACONV;
				}
			}
		}

		public override void VisitSegment(Segment segment)
		{
			try
			{
				// Segment thumbnails are handled like drawings: a FileNotFoundException from the
				// scheduling calls is logged and swallowed, and any other exception is rethrown.
				if (!string.IsNullOrEmpty(segment.Thumbnail) && ConvertThumbnails && !IsJobScheduledFor(segment.Thumbnail))
				{
					IEncodingProfile encProfile = GetEncodingProfileFor(segment.GetType(), MediaType.Image);
					if (encProfile != null)
					{
						IMediaConversionJob job = CreateJobFor(segment.Thumbnail, MediaType.Image);
						job.EncodingProfile = encProfile;
						job.DisplayName = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIACONV;
						job.Description = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIACONV;
					}
				}
			}
			catch (Exception fnfe)
			{
				if (fnfe is System.IO.FileNotFoundException)
				{
					LogHelper.LogException(Logger, "Thumbnail image will not be converted since reported missing", fnfe);
				}
				else
					throw fnfe;
			}
		}
		
		// Device properties cannot be converted
		// DeviceTrackPoint/ DeviceData cannot be converted
		public override void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
		{			
		}
	
		#endregion
	}
}
